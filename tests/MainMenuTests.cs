// Main menu (scene 0): jobs 1-9 through the example's scene, then RankXPLevel, a short purchase and the mission button states.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives scene 0 through one Play per test: it presses buttons by sending messages to named
/// objects, then reads back which panels are active, label texts, PlayerPrefs values and the lines
/// the engine printed. The static helpers turn that state into short strings, so each assertion
/// compares a single line. Tests that relaunch keep the same Play, so PlayerPrefs written at one
/// launch carry into the next. RankXPLevel's static methods are checked directly, with no scene
/// loaded.
/// </summary>
public class MainMenuTests
{
	/// <summary>
	/// Shown reports panels in this order, so a panel missing from this list never appears in its
	/// result, even when it is active.
	/// </summary>
	static readonly string[] panels = { "MainMenu", "MissionMenu", "LoadingScreen", "SettingMenu", "StorePanel", "RateUsPanel" };
	/// <summary>
	/// Joins the names of the active panels with commas, so "MainMenu" means that panel is the only
	/// one of the six that is up.
	/// </summary>
	static string Shown(Play p) { return string.Join(",", panels.Where(n => p[n].activeSelf)); }
	static bool On(Play p, params string[] names) { return names.All(n => p[n].activeSelf); }
	static bool Off(Play p, params string[] names) { return names.All(n => !p[n].activeSelf); }
	/// <summary>
	/// Writes the launch counter, then reloads scene 0 inside the same Play and its prefs file; the
	/// single frame runs the new scene's start.
	/// </summary>
	static void Relaunch(int launches) { PlayerPrefs.SetInt("number", launches); Engine.Load(0); Engine.Frame(); }
	/// <summary>
	/// Packs a mission button's state as "interactable numberShown sprite animatorOn", for example
	/// "True True MissionCurrent True".
	/// </summary>
	static string Mission(Play p, int i)
	{
		var b = p["Mission" + i];
		return b.GetComponent<Button>().interactable + " " + p["Mission" + i + "Number"].activeSelf + " "
			+ b.GetComponent<Image>().sprite.name + " " + b.GetComponent<Animator>().enabled;
	}

	[Fact]
	public void Job1_OpeningSetsDefaultsAndShowsSavedState()
	{
		// Starts from the system setting, so the last check proves that the launch itself switched
		// it to NeverSleep.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		using (var p = new Play(0))
		{
			// The -1 default tells a key that the launch never wrote apart from one that it wrote
			// as zero.
			foreach (var k in new[] { ("Coins", 0), ("XPLevel", 0), ("Volume", 75), ("AimXSensitivity", 75), ("AimYSensitivity", 75), ("number", 1), ("notRated", 1) })
				Assert.Equal(k.Item2, PlayerPrefs.GetInt(k.Item1, -1));
			Assert.Equal("0 $", p.Text("cashText"));
			Assert.Equal("1", p.Text("Rank"));
			// Prices run Grenade 1-3, then Medic 1-3, then Magazine 1-3; the purchase tests spend
			// amounts from this table.
			Assert.Equal(new[] { "100$", "190$", "270$", "150$", "280$", "400$", "50$", "95$", "135$" },
				new[] { "Grenade", "Medic", "Magazine" }.SelectMany(n => new[] { 1, 2, 3 }.Select(i => p.Text(n + "Price" + i))));
			Assert.Equal("MainMenu", Shown(p));
			Assert.Contains("sound: MainMenuBg", p.Output);
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		}
		// 1200 XP falls in rank 2, whose bounds 500 and 1500 become the slider's min and max.
		using (var p = new Play(0, ("Coins", 1234), ("XPLevel", 1200), ("Volume", 40)))
		{
			var xp = p.Get<Slider>("XP");
			Assert.Equal("1234 $ 2 500 1500 1200", p.Text("cashText") + " " + p.Text("Rank") + " " + xp.minValue + " " + xp.maxValue + " " + xp.value);
			Assert.Equal(40, PlayerPrefs.GetInt("Volume"));
			// A stored volume of 40 gives a listener volume of 0.4, the stored value over 100.
			Assert.Equal(0.4f, AudioListener.volume, 3);
		}
	}

	[Fact]
	public void Job2_RatePromptEveryFourthLaunchUntilRated()
	{
		// The counter is preset before the launch; Job1 shows a fresh launch storing 1, so this
		// launch counts 4 and brings up the prompt.
		using (var p = new Play(0, ("number", 3), ("notRated", 1)))
		{
			Assert.True(On(p, "RateUsPanel"));
			p.Call("Canvas", "Later");
			Assert.True(Off(p, "RateUsPanel"));
			// This launch counts 5, so no prompt; Relaunch(7) then counts 8 and prompts again.
			Relaunch(4);
			Assert.True(Off(p, "RateUsPanel"));
			Relaunch(7);
			Assert.True(On(p, "RateUsPanel"));
			Assert.DoesNotContain("url:", p.Output);
			p.Call("Canvas", "RateUs");
			Assert.True(Off(p, "RateUsPanel"));
			Assert.Contains("url: market://details?id=com.example.shooter", p.Output);
			// This launch counts 12, a fourth launch, yet no prompt appears because RateUs set
			// notRated to 0.
			Relaunch(11);
			Assert.True(Off(p, "RateUsPanel"));
			Assert.Equal(0, PlayerPrefs.GetInt("notRated"));
		}
	}

	[Fact]
	public void Job3_NavigationReturnsToTheOpeningPanel()
	{
		using (var p = new Play(0))
		{
			// Back from settings or the store returns to whichever panel opened it, the main menu
			// or the mission menu.
			var steps = new[] { ("MainMenuSettingButton", "SettingMenu"), ("SettingMenuBackButton", "MainMenu"), ("MainMenuStoreButton", "StorePanel"),
				("StorePanelBackButton", "MainMenu"), ("MainMenuMissionButton", "MissionMenu"), ("MainMenuSettingButton", "SettingMenu"),
				("SettingMenuBackButton", "MissionMenu"), ("MainMenuStoreButton", "StorePanel"), ("StorePanelBackButton", "MissionMenu"),
				("MissionMenuBackButton", "MainMenu") };
			foreach (var s in steps)
			{
				p.Call("Canvas", s.Item1);
				// Prefixing the button name makes a failing step name itself in the assertion
				// message.
				Assert.Equal(s.Item1 + " " + s.Item2, s.Item1 + " " + Shown(p));
			}
			// Each press plays exactly one click, so the count equals the ten steps.
			Assert.Equal(steps.Length, p.Count("sound: ButtonClickSound"));
		}
	}

	[Fact]
	public void Job4_SettingsReloadAndSave()
	{
		using (var p = new Play(0, ("Volume", 20), ("AimXSensitivity", 30), ("AimYSensitivity", 40)))
		{
			Slider v = p.Get<Slider>("VolumeSlider"), x = p.Get<Slider>("AimXSlider"), y = p.Get<Slider>("AimYSlider");
			p.Call("Canvas", "MainMenuSettingButton");
			// The sliders are filled from PlayerPrefs only after the settings open and a short
			// wait.
			p.Wait(0.02f);
			Assert.Equal(new[] { 20f, 30f, 40f }, new[] { v.value, x.value, y.value });
			v.value = 60; x.value = 70; y.value = 80;
			// Moving a slider alone saves nothing; these calls write each slider's value to
			// PlayerPrefs.
			p.Call("Canvas", "VolumeChanged");
			p.Call("Canvas", "AimXChanged");
			p.Call("Canvas", "AimYChanged");
			Assert.Equal(new[] { 60, 70, 80 }, new[] { "Volume", "AimXSensitivity", "AimYSensitivity" }.Select(k => PlayerPrefs.GetInt(k)));
			Assert.Equal(0.6f, AudioListener.volume, 3);
			// This value is set without calling VolumeChanged, so reopening the settings reloads
			// the saved 60 over it.
			v.value = 5;
			p.Call("Canvas", "SettingMenuBackButton");
			p.Call("Canvas", "MainMenuSettingButton");
			p.Wait(0.02f);
			Assert.Equal(60, v.value);
		}
	}

	[Fact]
	public void Job5_StoreBrowsing()
	{
		using (var p = new Play(0, ("MedicAmount", 2), ("GrenadeAmount", 5)))
		{
			p.Call("Canvas", "MainMenuStoreButton");
			// Each store button takes the target panel's transform; choosing guns hides the item
			// type list.
			p.Call("Canvas", "ItemTypeSelectingButtonStorePanel", p["GunsPanel"].transform);
			Assert.True(On(p, "GunsPanel") && Off(p, "itemTypePanel", "gunStorePanel"));
			p.Call("Canvas", "StoreItemGunSelectionButton", p["StoreGun2"]);
			Assert.True(On(p, "gunStorePanel", "StoreGun2", "StoreGun2Description"));
			Assert.True(Off(p, "StoreGun1", "StoreGun1Description", "StoreGun3", "StoreGun4Description", "grenade", "MedicKit"));
			// The first back goes from a gun's page to the gun list, and the second goes to the
			// item type list.
			p.Call("Canvas", "ItemTypeSelectionBackButton", p["GunsPanel"].transform);
			Assert.True(On(p, "GunsPanel") && Off(p, "gunStorePanel", "itemTypePanel"));
			p.Call("Canvas", "ItemTypeSelectionBackButton", p["GunsPanel"].transform);
			Assert.True(On(p, "itemTypePanel") && Off(p, "GunsPanel"));
			p.Call("Canvas", "ItemTypeSelectingButtonStorePanel", p["medicStorePanel"].transform);
			// Item counts are read from PlayerPrefs after the wait, giving the preset 2 medics
			// here and 5 grenades below.
			p.Wait(0.02f);
			Assert.True(On(p, "MedicKit", "MedicKitDescription") && Off(p, "StoreGun2", "grenade"));
			Assert.Equal("2", p.Text("Medic"));
			p.Call("Canvas", "ItemTypeSelectionBackButton", p["medicStorePanel"].transform);
			p.Call("Canvas", "ItemTypeSelectingButtonStorePanel", p["grenadeStorePanel"].transform);
			p.Wait(0.02f);
			Assert.True(On(p, "grenade", "grenadeDescription") && Off(p, "MedicKit", "medicStorePanel"));
			Assert.Equal("5", p.Text("Grenade"));
		}
	}

	[Fact]
	public void Job6_BuyingSpendsPriceAndAddsItems()
	{
		using (var p = new Play(0, ("Coins", 1000), ("GrenadeAmount", 1)))
		{
			// Tier 2 grenades cost 190 and add 2: 1000 - 190 = 810 coins, and 1 + 2 = 3 grenades.
			p.Call("Canvas", "BuyGrenades", 2);
			Assert.Equal("810$", p.Text("cashText"));
			p.Call("Canvas", "BuyMedics", 1);
			// One medic at 150 and three magazines at 135: 810 - 150 - 135 = 525.
			p.Call("Canvas", "BuyMagazines", 3);
			Assert.Equal("525$", p.Text("cashText"));
			Assert.Equal(new[] { 525, 3, 1, 3 }, new[] { "Coins", "GrenadeAmount", "MedicAmount", "MagzineAmount" }.Select(k => PlayerPrefs.GetInt(k)));
		}
	}

	[Fact]
	public void Job7_MissionsLoadTheirScene()
	{
		using (var p = new Play(0))
		{
			p.Call("Canvas", "MainMenuMissionButton");
			p.Wait(0.02f);
			// Opening the missions with no saved progress stores one unlocked level.
			Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked"));
			Assert.Equal("True True MissionCurrent True", Mission(p, 1));
			Assert.Equal("False False MissionLocked False", Mission(p, 2));
			// Loading scene 0 through this object ends the output with a quit line.
			p.Call("TestMainMenu", "LoadScene", 0);
			Assert.EndsWith("quit\n", p.Output.Replace("\r", ""));
			// The loading screen replaces the mission panel at once; the scene itself loads only
			// after the wait, as Level3 at index 3.
			p.Call("Canvas", "MissionLoad", 3);
			Assert.Equal("LoadingScreen", Shown(p));
			p.Wait(0.02f);
			Assert.Contains("scene: Level3 (3)", p.Output);
		}
	}

	[Fact]
	public void Job8_LinksShareAndExit()
	{
		using (var p = new Play(0))
		{
			foreach (var m in new[] { "BmxCombats", "Kungfu", "MonsterBeast" }) p.Call("Gamelinks", m);
			foreach (var m in new[] { "MoreButton", "share", "Exit" }) p.Call("Canvas", m);
			// Drops click sounds and everything before the first url line, leaving the links, the
			// share intent and quit; the final empty entry comes from the trailing newline.
			var lines = p.Output.Replace("\r", "").Split('\n').Where(l => !l.StartsWith("sound:")).SkipWhile(l => !l.StartsWith("url:")).ToArray();
			Assert.Equal(new[] { "url: market://details?id=com.example.app1", "url: market://details?id=com.example.app2",
				"url: market://details?id=com.example.app3", "url: market://search?q=pub:ExampleStudio",
				"activity: Intent { act=android.intent.action.CHOOSER extras={android.intent.extra.INTENT=Intent { act=android.intent.action.SEND type=text/plain"
				+ " extras={android.intent.extra.SUBJECT=Share App, android.intent.extra.TEXT=https://play.google.com/store/apps/details?id=com.example.shooter} },"
				+ " android.intent.extra.TITLE=Share Via} }", "quit", "" }, lines);
		}
	}

	[Fact]
	public void Job9_MenuPlayerShowsSelectedGun()
	{
		// GunSelected counts from zero while the MenuGun names count from one, so 2 shows
		// MenuGun3.
		using (var p = new Play(0, ("GunSelected", 2)))
		{
			Assert.True(On(p, "MenuGun3") && Off(p, "MenuGun1", "MenuGun2", "MenuGun4"));
			var anim = p.Get<Animator>("MenuPlayer");
			Assert.False(anim.GetTrigger("change"));
			// The animation's end event sets the "change" trigger.
			p.Call("MenuPlayer", "EndAnim");
			Assert.True(anim.GetTrigger("change"));
		}
	}

	/// <summary>
	/// Rank 1 covers everything below 500 XP, negative XP included; 500 opens rank 2 with bounds
	/// 500 to 1500; at 100000 the top rank, 20, has both bounds equal.
	/// </summary>
	[Theory]
	[InlineData(-1, 1, 0, 500)]
	[InlineData(499, 1, 0, 500)]
	[InlineData(500, 2, 500, 1500)]
	[InlineData(100000, 20, 100000, 100000)]
	public void RankXPLevelRanksAndBounds(int xp, int rank, int prev, int max)
	{
		Assert.Equal(new[] { rank, prev, max }, new[] { RankXPLevel.RankLevel(xp), RankXPLevel.prevMaxRankXP(xp), RankXPLevel.currentMaxRankXP(xp) });
	}

	[Fact]
	public void PurchaseWithTooFewCoinsChangesNothing()
	{
		// 99 coins is below every price used here: 100 for one grenade, 150 for one medic and 135
		// for three magazines.
		using (var p = new Play(0, ("Coins", 99)))
		{
			p.Call("Canvas", "BuyGrenades", 1);
			p.Call("Canvas", "BuyMedics", 1);
			p.Call("Canvas", "BuyMagazines", 3);
			Assert.Equal("99 $", p.Text("cashText"));
			Assert.Equal(99, PlayerPrefs.GetInt("Coins"));
			// The amount keys are never created, not even with a value of zero.
			Assert.DoesNotContain(new[] { "GrenadeAmount", "MedicAmount", "MagzineAmount" }, PlayerPrefs.HasKey);
		}
	}

	[Fact]
	public void MissionButtonsLockedUnlockedOrCurrent()
	{
		// With five unlocked, missions below 5 are playable but not animated, mission 5 is current
		// and animated, and mission 6 is locked with its number hidden.
		using (var p = new Play(0, ("LevelsUnlocked", 5)))
		{
			p.Call("Canvas", "MainMenuMissionButton");
			p.Wait(0.02f);
			Assert.Equal("True True MissionUnlocked False", Mission(p, 4));
			Assert.Equal("True True MissionCurrent True", Mission(p, 5));
			Assert.Equal("False False MissionLocked False", Mission(p, 6));
		}
	}
}
