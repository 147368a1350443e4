using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as examples/Play does, on a save of its own, with the static state set back.
public abstract class GameTest : IDisposable
{
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter console = Console.Out;
	protected StringWriter output;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveDir);
		Launch();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(saveDir, true);
	}

	// A launch of the app on the save: the process's static state is new, the save is not.
	protected string Launch()
	{
		EngineLoop.Reset();
		foreach (var f in typeof(CurrentState).GetFields())
			f.SetValue(null, Copy(FirstState[f.Name]));
		foreach (var f in typeof(DataManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
			f.SetValue(null, null);
		MainManager.created = false;
		GoogleAdsScript.bannerShown = false;
		GoogleAdsScript.interstitialsShown = 0;
		Console.SetOut(output = new StringWriter());
		Play.Start();
		return output.ToString();
	}

	protected string Do(params string[] taps)
	{
		Console.SetOut(output = new StringWriter());
		foreach (var tap in taps) Play.Tap(tap);
		return output.ToString();
	}

	static readonly System.Collections.Generic.Dictionary<string, object> FirstState =
		typeof(CurrentState).GetFields().ToDictionary(f => f.Name, f => Copy(f.GetValue(null)));

	static object Copy(object value) { return value is Array a ? a.Clone() : value; }

	protected static SaveData Save { get { return DataManager.LoadData; } }

	protected static string Shown(string objectName) { return GameObject.Find(objectName)?.GetComponent<Text>().text; }

	protected static T Component<T>(string objectName) { return GameObject.Find(objectName).GetComponent<T>(); }

	protected static readonly string[] NewGame = { "balloon", "balloon", "balloon" };

	protected static string[] Life(string name, string challenge)
	{
		return new[] { "start", "balloon", "name " + name, "balloon",
			"pick Pedigree", "pick Music", "pick Law", "pick Food", "pick Fantasy", "decide", "balloon",
			"next", "next", challenge, "next", "next", "next" }.Where(t => t != null).ToArray();
	}

	protected static object Call(object target, string method, params object[] args)
	{
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
	}
}
