using Xunit;
public class SmokeTests
{
	[Fact]
	public void MenuOpens()
	{
		using (var p = new Play(0)) Assert.Equal("0 $", p.Text("cashText"));
	}
}
