/*
 * Plays the game end to end, one test per job: each test starts a new game, drives it with named
 * taps and typed input through Do, then checks the shown text, scene objects, in-memory state and
 * the XML files written into saveDir. Life yields the taps of a whole life for a name and an
 * answer. Take stops it part way, so the remaining frames can be driven by hand, and Skip drops
 * taps already made. Where a test presets Save fields, it does so before the taps that read them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, played through the scenes with the example's taps.
public class JobTests : GameTest
{
	// the kinds of baby on the table
	static int Babies() { return EngineLoop.Objects.Where(g => g.name.StartsWith("Baby") && g.name.EndsWith("(Clone)")).Select(g => g.name).Distinct().Count(); }

	[Fact]
	public void FirstLaunchTalksThroughTheNewGameAndBeginsSectionOne()
	{
		// On a first launch, the new-game talk is showing and there is no start button, so a life
		// cannot begin until that talk has been played through.
		Assert.Equal(ConstBalloon.NewGameTalk.Talk[0], Shown("BalloonText"));
		Assert.Null(GameObject.Find("StartButton"));
		Do(NewGame);
		Assert.Equal("次の目標\u00A020万円\u00A0(0%)", Shown("AchievementText"));
		Assert.Equal(ConstBalloon.StartDisplayTalk.InitialTalk, Shown("BalloonText"));
		Assert.Equal(5, Babies());
		// Both files exist once the new-game talk ends. The save data holds section 1 and the
		// settings hold the initial-talk flag.
		Assert.Contains("<GameSection>1</GameSection>", File.ReadAllText(Path.Combine(saveDir, "SaveData.xml")));
		Assert.Contains("<InitialTalkFlag>true</InitialTalkFlag>", File.ReadAllText(Path.Combine(saveDir, "SettingData.xml")));
	}

	[Fact]
	public void LaterLaunchGoesStraightToTheMainScreenWithAnUnlockedTalk()
	{
		Do(NewGame);
		// Launch returns the screen text. It lacks the new-game talk, which shows that a second
		// launch skips it.
		string screen = Launch();
		Assert.DoesNotContain(ConstBalloon.NewGameTalk.Talk[0], screen);
		// Only the first 14 start-display talks may show while still in section one.
		Assert.Contains(Shown("BalloonText"), ConstBalloon.StartDisplayTalk.Talk.Take(14));
		Assert.NotNull(GameObject.Find("StartButton"));
		Assert.Equal(5, Babies());
	}

	[Fact]
	public void StartingALifeShowsTheBabysTalkThenTheNameField()
	{
		Do(NewGame);
		Do("start");
		// Any normal talk set's first line may appear, since the set is drawn at random.
		Assert.Contains(Shown("BalloonText"), ConstBalloon.BabyTalk.NORMAL.Select(set => set[0][0]));
		Assert.Null(GameObject.Find("NameInputField"));
		// The name field appears only after the balloon is tapped past the baby's talk.
		Do("balloon");
		Assert.NotNull(GameObject.Find("NameInputField"));
		Assert.NotNull(GameObject.Find("NameOKButton"));
	}

	[Fact]
	public void NamingRefusesAnEmptyNameAndTakesAGivenOne()
	{
		Do(NewGame);
		Do("start", "balloon");
		// With nothing typed after "name", the bad sound plays and the OK button stays, so naming
		// is still open.
		Assert.Contains("Sound: bad", Do("name "));
		Assert.NotNull(GameObject.Find("NameOKButton"));
		Do("name Hanako", "balloon");
		Assert.Equal("Hanako", CurrentState.name);
		Assert.Null(GameObject.Find("NameOKButton"));
		// After naming, the status pickers appear.
		Assert.Equal("家柄", Shown("Status_Pedigree"));
	}

	[Fact]
	public void FiveChosenStatusesAndDecideOpenTheRoad()
	{
		Do(NewGame);
		Do("start", "balloon", "name Hanako", "balloon", "pick Pedigree", "pick Music", "pick Law", "pick Food");
		// Decide stays hidden with four picks; the fifth brings it.
		Assert.Null(GameObject.Find("DecideButton"));
		Do("pick Fantasy", "decide");
		// addStatus keeps the picking order. A picked status starts at 1 and an unpicked one such
		// as Sports stays 0.
		Assert.Equal(new[] { "Pedigree", "Music", "Law", "Food", "Fantasy" }, CurrentState.addStatus);
		Assert.Equal(1, CurrentState.Pedigree);
		Assert.Equal(0, CurrentState.Sports);
		Do("balloon");
		Assert.Equal("Hanako", Shown("NameText"));
		Assert.StartsWith("Hanakoは まず ", Shown("SubtitleText"));
	}

	[Fact]
	public void TheStoryShowsEachLineACharacterAtATimeWithItsStaging()
	{
		Do(NewGame);
		// Take(11) stops the life just before the staging button, so the reveal can be driven
		// frame by frame.
		Do(Life("Hanako", null).Take(11).ToArray());
		Assert.NotEqual("Lv0", Shown("LvText"));
		Component<StagingManager>("StagingManager").PushButton();
		Assert.Null(GameObject.Find("NextButton"));
		for (int i = 0; i < 35; i++) EngineLoop.RunFrame();
		string partial = Shown("SubtitleText");
		// The partial subtitle still holds a full-width space that the finished line below does
		// not, so the text is shown only part way after 35 frames.
		Assert.Contains("　", partial);
		EngineLoop.RunUntilIdle();
		Assert.Equal("小さい頃は いたずらっ子 だったようです ", Shown("SubtitleText"));
		// The panel may wrap its text, so line breaks are removed before comparing.
		Assert.Equal("いたずらっ子", Shown("middle1SelfNamePanel").Replace("\n", ""));
		Assert.NotNull(GameObject.Find("NextButton"));
	}

	/// <summary>
	/// Each row gives the answer tapped, a word its outcome line holds, the prefix the job gets,
	/// and a frame rate. For Hanako, "confident" fails and "unsure" succeeds.
	/// </summary>
	[Theory]
	[InlineData("confident", "失敗", "売れない", 30)]
	[InlineData("unsure", "成功", "世界的な", 30)]
	[InlineData("confident", "失敗", "売れない", 8)]	// slow frames: more than a character a frame
	public void TheChallengeGivesTheSuccessOrFailureLineAndItsPreJob(string button, string outcome, string preJob, int frameRate)
	{
		Do(NewGame);
		Do(Life("Hanako", null).Take(13).ToArray());
		// The union equals Fight.TEXT only if both button labels are already in that list.
		Assert.Equal(ConstBalloon.Fight.TEXT, ConstBalloon.Fight.TEXT.Union(new[] { Shown("ConfidentButton"), Shown("UnsureButton") }));
		// The rate is set just before the tap, so only the outcome and what follows run at it.
		Application.targetFrameRate = frameRate;
		Do(button);
		Assert.Contains(outcome, Shown("SubtitleText"));
		// Three nexts pass the outcome to the point where the job is set: the prefix joined to 芸人.
		Do("next", "next", "next");
		Assert.Equal(preJob + "芸人", CurrentState.currentJob);
	}

	[Fact]
	public void TheResultCountsTheMoneyUpAndRecordsTheLife()
	{
		Do(NewGame);
		// Take(16) stops before the last staging tap, so the count-up can be watched.
		Do(Life("Hanako", "unsure").Take(16).ToArray());
		Component<StagingManager>("StagingManager").PushButton();
		var scores = new List<string>();
		var moving = new HashSet<string>();
		// This runs one frame at a time until idle, recording each total shown and each text on a
		// moving-score clone.
		do
		{
			EngineLoop.RunFrame();
			if (GameObject.Find("TotalScore") != null) scores.Add(Shown("TotalScore"));
			foreach (var g in EngineLoop.Objects.Where(g => g.name == "MovingScore(Clone)")) moving.Add(Shown(g.name));
		} while (!EngineLoop.Idle);

		long score = Save.TotalWorldPlus;
		Assert.Equal(ResultManager.ConvertPopulationText(score), Shown("TotalScore"));
		// More than ten distinct totals on the way show that the money counts up rather than
		// jumping to the end.
		Assert.True(scores.Distinct().Count() > 10);
		Assert.Equal("Hanakoの人生", Shown("ResultNameText"));
		Assert.Contains("世界的な芸人", Shown("ResultMainText"));
		// 693,120 yen falls in the 100,001 to 1,000,000 band, which RankBandsGoFromJToSSS maps to
		// B.
		Assert.Equal("69万3120円", Shown("TotalScore"));
		Assert.Equal("Lv152", Save.LogInfo1[7]);
		Assert.Equal("B", Shown("RankText"));
		Assert.Contains("総合" + Save.LogInfo1[7], moving);
		Assert.Contains("世界的な芸人", moving);
		Assert.Contains("伝説の 晩年", moving);
		// From index 1, LogInfo1 holds the name, then the five statuses in picking order; index 7
		// holds the Lv text.
		Assert.Equal(new[] { "Hanako", "Pedigree", "Music", "Law", "Food", "Fantasy" }, Save.LogInfo1.Skip(1).Take(6));
		// After this first life, all four trophy slots hold the same log as LogInfo1.
		Assert.All(new[] { Save.TrophyInfo1, Save.TrophyInfo2, Save.TrophyInfo3, Save.TrophyInfo4 }, t => Assert.Equal(Save.LogInfo1, t));
		// Only one job's entry changed, and it reached 4: the value a success from 0 gives under
		// pre-job pattern 1 in TheJobLogStepsThroughBadNormalAndGood.
		Assert.Equal(4, Save.AlreadyJobLog.Single(v => v != 0));
		Assert.Contains("<string>Hanako</string>", File.ReadAllText(Path.Combine(saveDir, "SaveData.xml")));
	}

	[Fact]
	public void OkOnTheResultReturnsToTheMainScreenWithNewBabies()
	{
		Do(NewGame);
		Do(Life("Hanako", "confident"));
		Do("ok");
		Assert.NotNull(GameObject.Find("StartButton"));
		// OK rebuilds the table with five babies again.
		Assert.Equal(5, Babies());
		Assert.Contains(Shown("BalloonText"), ConstBalloon.StartDisplayTalk.Talk);
	}

	[Fact]
	public void OkPastTheGoalTalksAndOpensTheNextSection()
	{
		Do(NewGame);
		// 199,999 is one yen short of the 200,000 goal, so any money this life earns passes it.
		Save.TotalWorldPlus = 199999;
		Do(Life("Hanako", "unsure"));
		Do("ok");
		// The next-game talk comes first. Section 2 and the 10-million goal are set only after the
		// balloon tap.
		Assert.Equal(ConstBalloon.NextGameTalk.Talk[0][0], Shown("BalloonText"));
		Do("balloon");
		Assert.Equal(2, Save.GameSection);
		Assert.StartsWith("次の目標\u00A01000万円", Shown("AchievementText"));
	}

	[Fact]
	public void ShareLogsTheShareTextAndWritesTheScreenshot()
	{
		Do(NewGame);
		Do(Life("Hanako", "unsure"));
		// Do returns what was logged, which includes the share text built from the name, the
		// baby's phrase, the job and the late life.
		string shared = Do("share");
		Assert.Contains("赤ちゃんに'Hanako'って名前付けたら「努力は裏切らない」とか言い出して世界的な芸人になった結果伝説の晩年を送った #赤ちゃんの人生", shared);
		Assert.True(File.Exists(Path.Combine(saveDir, "ScreenShot.png")));
		Assert.NotNull(GameObject.Find("ShareButton"));
	}

	[Fact]
	public void RecordOpensThePanelWithTheMoneyAndClosesAgain()
	{
		Do(NewGame);
		// 50,000 of the 200,000 goal gives 25%. 12,345 shows as 1万円 because only its largest unit
		// is kept, as in ConvertPopulationText2.
		Save.TotalWorldPlus = 50000;
		Save.PedigreeWorld = 12345;
		Do("record");
		Assert.Equal("次の目標金額(Lv1)\u00A020万円", Shown("TitleText"));
		Assert.Equal("今まで稼いだお金\u00A05万円", Shown("TotalWorld"));
		Assert.Equal("達成度\u00A025%", Shown("TotalWorldPlus"));
		Assert.Equal("1万円", Shown("PedigreeWorld"));
		// A second record tap closes the panel.
		Do("record");
		Assert.Null(GameObject.Find("RecordPanel"));
	}

	[Fact]
	public void AdsHideTheBannerInALifeAndOnTheRecordAndShowAnInterstitialOnTheSecondResult()
	{
		Do(NewGame);
		// A new game shows the banner. The record panel and starting a life hide it, and OK on the
		// result brings it back.
		Assert.True(GoogleAdsScript.bannerShown);
		Do("record");
		Assert.False(GoogleAdsScript.bannerShown);
		Do("record", "start");
		Assert.False(GoogleAdsScript.bannerShown);
		// With the counter preset to 1, the coming result is the second one, on which an
		// interstitial shows.
		Save.AdsInterstitialCount = 1;
		// Skip(1) drops Life's start tap, which was already made above.
		Do(Life("Hanako", "confident").Skip(1).ToArray());
		Assert.Equal(1, GoogleAdsScript.interstitialsShown);
		Do("ok");
		Assert.True(GoogleAdsScript.bannerShown);
	}

	[Fact]
	public void RareBabiesComeFromSectionTwoWithTheirOwnTalk()
	{
		Do(NewGame);
		// The section and rare counter are saved before the relaunch, which reads them to draw a
		// rare baby.
		Save.GameSection = 2;
		Save.RareProbability = 1;
		DataManager.SaveCurrentData();
		Launch();
		Assert.Equal("Rare", CurrentState.spirit);
		Do("start");
		Assert.Contains(Shown("BalloonText"), ConstBalloon.BabyTalk.Rare.Select(set => set[0][0]));
	}

	[Fact]
	public void ASpecialNameGivesItsJobAndItsEndTalkOnce()
	{
		Do(NewGame);
		Do(Life("YUSHA", null));
		Assert.Equal("勇者", CurrentState.currentJob);
		Assert.Contains("そして いつか 勇者に なることを 夢見て……", Shown("ResultMainText"));
		Do("ok");
		Assert.Equal("勇者の 伝説は 今も 語り継がれている", Shown("BalloonText"));
		// The special end talk is cleared after it is shown, so a later return to the main screen
		// does not repeat it.
		Assert.Equal("", CurrentState.specialNameTalk);
	}
}
