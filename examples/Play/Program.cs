// Plays the game from typed commands, doing the engine's part: loads the Main scene, turns each line
// of standard input into one tap, runs frames until nothing moves, then prints every Text on screen
// whose content changed (and the sounds and ads the tap brought). The save lives in
// PERSISTENT_DATA_PATH.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
	/// <summary>
	/// Holds the last text printed for each Text component. Settle uses it to print only changes,
	/// and a Text it has not seen yet counts as empty.
	/// </summary>
	static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
	/// <summary>
	/// These three counters hold the sound and ad state at the last Settle, and anything past them
	/// is new since then.
	/// </summary>
	static int soundsHeard;
	static bool bannerShown;
	static int interstitialsShown;

	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Tap(line);
		}
	}

	public static void Start()
	{
		// Clearing the map makes the first Settle print every visible non-empty text.
		shown.Clear();
		soundsHeard = 0;
		// Snapshots the ad state before loading, so Settle reports only what the scene and later
		// taps change.
		bannerShown = GoogleAdsScript.bannerShown;
		interstitialsShown = GoogleAdsScript.interstitialsShown;
		Scenes.Register();
		SceneManager.LoadScene("Main");
		Settle();
	}

	public static void Tap(string line)
	{
		// Splits only at the first space. "name Taro Yamada" gives command "name" and arg "Taro
		// Yamada", and a bare command gets an empty arg.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : "";
		// Both managers are looked up again on every tap. Either is null when no object of that
		// name is found.
		var main = GameObject.Find("MainManager")?.GetComponent<MainManager>();
		var staging = GameObject.Find("StagingManager")?.GetComponent<StagingManager>();
		switch (words[0])
		{
			case "balloon": Press("BalloonCanvas", () => main.BalloonMethodWithCallBack(null, true)); break;
			case "start": Press("StartButton", main.PushRotateMainCameraWrap); break;
			case "name":
				Press("NameOKButton", () =>
				{
					GameObject.Find("NameInputField").GetComponent<InputField>().text = arg;
					main.PushNameButton();
				});
				break;
			// The arg names both the button ("Status_" + arg) and the key passed to
			// PushStatusButton.
			case "pick": Press("Status_" + arg, () => GameObject.Find("SelectCanvas").GetComponent<SelectCanvasManager>().PushStatusButton(arg)); break;
			case "decide": Press("DecideButton", main.PushNewLifeButton); break;
			case "next": Press("NextButton", () => staging.PushButton()); break;
			case "confident": Press("ConfidentButton", () => staging.PushRestartButton()); break;
			case "unsure": Press("UnsureButton", () => staging.PushFaildRestartButton()); break;
			case "ok": Press("ResultOKButton", main.PushCloseResultUi); break;
			case "share": Press("ShareButton", main.PushShareButton); break;
			case "record": Press("RecordButton", () => main.GetComponent<RecordManager>().PushOpenRecordView()); break;
			default:
				// An unknown command returns before Settle, so no frames run and nothing is
				// reported.
				Console.WriteLine("unknown command; one of: balloon, start, name <text>, pick <Status>, decide, next, confident, unsure, ok, share, record");
				return;
		}
		Settle();
	}

	static void Press(string objectName, Action handler)
	{
		// GameObject.Find sees only active objects, so a button that is hidden counts as off
		// screen and its handler never runs.
		if (GameObject.Find(objectName) == null)
		{
			Console.WriteLine("(" + objectName + " is not on screen)");
			return;
		}
		handler();
	}

	static void Settle()
	{
		EngineLoop.RunUntilIdle();
		foreach (var go in EngineLoop.Objects.Where(g => g.activeInHierarchy))
		{
			var text = go.GetComponent<Text>();
			if (text == null) continue;
			// Line breaks and trailing spaces are removed so each Text prints on one line. For
			// example, "A\nB " prints as "AB", and a change in wrapping alone is not reported.
			string now = text.text.Replace("\n", "").Replace("\r", "").TrimEnd();
			shown.TryGetValue(text, out string before);
			// A Text seen for the first time is printed only when it is non-empty.
			if (now != (before ?? "")) Console.WriteLine(go.name + ": " + now);
			shown[text] = now;
		}
		var audio = GameObject.Find("AudioSource").GetComponent<AudioSource>();
		// oneShots grows with each PlayOneShot. Only clips after the last count are listed, and
		// each name appears once per Settle even if it played more than once.
		if (audio.oneShots.Count > soundsHeard)
			Console.WriteLine("Sound: " + string.Join(", ", audio.oneShots.Skip(soundsHeard).Select(c => c.name).Distinct()));
		soundsHeard = audio.oneShots.Count;
		if (GoogleAdsScript.bannerShown != bannerShown)
			Console.WriteLine("Ad banner: " + (GoogleAdsScript.bannerShown ? "shown" : "hidden"));
		bannerShown = GoogleAdsScript.bannerShown;
		// Prints one line per new interstitial, so two in one tap give two lines. The banner, by
		// contrast, is reported only when its state differs from the last Settle.
		for (; interstitialsShown < GoogleAdsScript.interstitialsShown; interstitialsShown++)
			Console.WriteLine("Ad: interstitial shown");
	}
}
