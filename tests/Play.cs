// The tests' one helper: a fresh launch of the example's scene (its own PlayerPrefs file, the game's statics as at
// start), the engine stand-in's frames, and what the stand-in printed.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out, log = Console.Error;
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	/// <summary>Loads the scene and runs its first frame; keys are PlayerPrefs set before the launch.</summary>
	public Play(int scene, params (string key, int value)[] saved)
	{
		Engine.Reset();
		PlayerPrefs.FilePath = prefs;
		foreach (var p in saved) PlayerPrefs.SetInt(p.key, p.value);
		AdsCaller.showInterstitial = AdsCaller.watch = AdsCaller.watched = AdsCaller.availibleVideo = false;
		InGameCanvasMenuManager.gameOver = InGameCanvasMenuManager.action = false;
		Scenes.Register();
		Console.SetOut(output);
		Console.SetError(TextWriter.Null);
		Engine.Load(scene);
		Engine.Frame();
	}

	public string Output { get { return output.ToString(); } }
	/// <summary>How many times the stand-in printed that text.</summary>
	public int Count(string text) { return Regex.Matches(Output, Regex.Escape(text)).Count; }
	public GameObject this[string name] { get { return Engine.FindAny(name); } }
	public T Get<T>(string name) { return Engine.FindAny(name).GetComponent<T>(); }
	public string Text(string name) { return Get<Text>(name).text; }
	public void Call(string name, string method, object arg = null) { Engine.FindAny(name).SendMessage(method, arg); }
	public void Move(string name, float x, float y, float z) { Engine.FindAny(name).transform.position = new Vector3(x, y, z); }
	public void Wait(float seconds) { Engine.Wait(seconds); }

	public void Dispose()
	{
		Console.SetOut(console);
		Console.SetError(log);
		File.Delete(prefs);
		Assert.Empty(Engine.Errors);
	}
}
