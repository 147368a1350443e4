/*
 * Checks the rules the job tests rest on: money text, rank bands, money from Lv, the first
 * sentence, status staging steps, job-log steps, ad timing, rare odds, baby draws, the name hash,
 * special names and the save round trip. Where a rule has a game path, the test goes through it.
 * Private methods are reached with Call, or with reflection on components found in the scene or
 * added to new GameObjects. Tests set static data in CurrentState, Save and DataManager.LoadData2
 * before the call that reads it.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The rules the jobs rest on, reached through the game's own paths where they reach them.
public class RuleTests : GameTest
{
	/// <summary>
	/// Money splits into groups of four digits, and each non-zero group gets its unit. For example,
	/// 123456789012 becomes 1234億, 5678万 and 9012円, while zero groups such as those in 1京 are left
	/// out.
	/// </summary>
	[Theory]
	[InlineData(9999, "9999円")]
	[InlineData(10000, "1万円")]
	[InlineData(10001, "1万1円")]
	[InlineData(100000000, "1億円")]
	[InlineData(123456789012, "1234億5678万9012円")]
	[InlineData(1000000000000, "1兆円")]
	[InlineData(10000000000000000, "1京円")]
	public void ConvertPopulationTextNamesEachNonZeroPart(long money, string text)
	{
		Assert.Equal(text, ResultManager.ConvertPopulationText(money));
	}

	/// <summary>
	/// Only the largest unit is kept, truncated rather than rounded, so 99,999 gives 9万円.
	/// </summary>
	[Theory]
	[InlineData(7, "7円")]
	[InlineData(99999, "9万円")]
	[InlineData(123456789, "1億円")]
	[InlineData(1234567890123, "1兆円")]
	[InlineData(12345678901234567, "1京円")]
	public void ConvertPopulationText2KeepsOnlyTheLargestUnit(long money, string text)
	{
		Assert.Equal(text, ResultManager.ConvertPopulationText2(money));
	}

	[Fact]
	public void RankBandsGoFromJToSSS()
	{
		var result = Component<ResultManager>("MainManager");
		// Each band is checked at its top and one past it, so 10 is J and 11 is I, up to
		// 1,000,000,001, which is SSS.
		var bands = new[] { 10L, 11, 20, 21, 30, 31, 100, 101, 1000, 1001, 10000, 10001, 100000, 100001,
			1000000, 1000001, 10000000, 10000001, 100000000, 100000001, 1000000000, 1000000001 };
		Assert.Equal(new[] { "J", "I", "I", "H", "H", "G", "G", "E", "E", "D", "D", "C", "C", "B",
			"B", "A", "A", "S", "S", "SS", "SS", "SSS" }, bands.Select(s => (string)Call(result, "DecideRank", s)));
	}

	[Fact]
	public void MoneyGrowsWithTheSquareOfTheLvTimesItsBand()
	{
		var main = Component<MainManager>("MainManager");
		CurrentState.statusHash = "10000000000000000000000000000000";	// band column 0, middle 1
		long Money(int lv) { CurrentState.currentLv = lv; return (long)Call(main, "DecidePopulation"); }
		// The expected money is Lv squared times the band factor, rounded as Mathf.Round does.
		long Band(int lv, float band) { return (long)Mathf.Round(lv * lv * band); }
		Assert.Equal(Band(1001, 10001), Money(1001));
		Assert.Equal(Band(501, 1001), Money(501));
		Assert.Equal(Band(301, 401), Money(301));
		Assert.Equal(Band(201, 101), Money(201));
		Assert.Equal(Band(101, 41), Money(101));
		// Below Lv 101 the smaller factors show: 2500 is exactly 50², and 162 is half of 18².
		Assert.Equal(2500L, Money(50));
		Assert.Equal(162L, Money(18));
		Assert.Equal(7L, Money(12));
		Assert.Equal(0L, Money(9));
		CurrentState.statusHash = "10000000001300000000000000000000";	// band column 1
		// The second band column lets Lv 9 earn 1 where the first gave 0, and at Lv 1001 its
		// factor is 5001 instead of 10001.
		Assert.Equal(1L, Money(9));
		Assert.Equal(Band(1001, 5001), Money(1001));
	}

	[Theory]
	[InlineData("0000", "で 生まれました ", "startPlaceNamePanel")]
	[InlineData("0011", "の 子供として この世に 生を受けました ", "startParentNamePanel")]
	[InlineData("0022", "の 兄弟として この世に 生を受けました ", "startParentNamePanel")]
	public void TheHashChoosesTheFirstSentencePattern(string head, string ending, string panel)
	{
		// The hash's first four digits choose the pattern: 0000 gives a place, 0011 a parent and
		// 0022 a sibling. Road is loaded directly with the name and hash already set.
		CurrentState.name = "テスト";
		CurrentState.statusHash = head + "1234567890123456789012345678";
		SceneManager.LoadScene("Road");
		EngineLoop.RunUntilIdle();
		Assert.StartsWith("テストは まず ", Shown("SubtitleText"));
		Assert.EndsWith(ending, Shown("SubtitleText"));
		Assert.NotNull(GameObject.Find(panel));
	}

	/// <summary>
	/// Sets the lightweight count, then calls DecideStatusStaging on a fresh SentenceManager with a
	/// zero hash and two statuses at 1. Each returned row is a status, a value and a step.
	/// </summary>
	static string[][] Steps(int countMax)
	{
		DataManager.LoadData2.CountMaxOfviewStatusText = countMax;
		var sentence = new GameObject("Sentence").AddComponent<SentenceManager>();
		sentence.statusBaseCount = 100f;
		var origin = new[] { new[] { "Music", "1" }, new[] { "Law", "1" } };
		return (string[][])Call(sentence, "DecideStatusStaging", new string('0', 32), origin, 30, 10, 120, 0);
	}

	[Fact]
	public void StatusStagingStepsFollowTheOverPointsOrTheLightweightCount()
	{
		var normal = Steps(0);
		// Normally, 300 points come in 110 steps of 1 to 5, all under the value limit and spread
		// over both statuses.
		Assert.Equal(300, normal.Sum(s => int.Parse(s[2])));
		Assert.Equal(110, normal.Length);
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, normal.Select(s => s[2]).Distinct().OrderBy(v => v));
		Assert.Equal("10", normal[0][1]);
		Assert.True(normal.All(s => int.Parse(s[1]) < 120));
		Assert.Equal(new[] { "Law", "Music" }, normal.Select(s => s[0]).Distinct().OrderBy(v => v));

		var light = Steps(10);
		// With CountMaxOfviewStatusText at 10, there are only eight steps: one of 20 and seven of
		// 40, still 300 in all.
		Assert.Equal(new[] { "20", "40", "40", "40", "40", "40", "40", "40" }, light.Select(s => s[2]).OrderBy(int.Parse));
	}

	// pre-job pattern 0 offers bad/normal, 1 normal/good, 2 bad/good; "S" takes the better one.
	[Theory]
	[InlineData(0, 0, "F", 1)]
	[InlineData(0, 0, "S", 2)]
	[InlineData(0, 1, "S", 4)]
	[InlineData(1, 1, "F", 3)]
	[InlineData(1, 2, "S", 5)]
	[InlineData(2, 2, "F", 3)]
	[InlineData(2, 1, "S", 6)]
	[InlineData(3, 2, "S", 7)]
	[InlineData(4, 2, "F", 5)]
	[InlineData(4, 0, "S", 6)]
	[InlineData(5, 1, "F", 7)]
	[InlineData(6, 0, "F", 7)]
	[InlineData(2, 0, "S", 2)]
	[InlineData(7, 0, "F", 7)]
	public void TheJobLogStepsThroughBadNormalAndGood(int before, int pattern, string outcome, int after)
	{
		var sentence = new GameObject("Sentence").AddComponent<SentenceManager>();
		var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		// JobId and decidePreJobPattern are private, so they are set by reflection, and
		// writeJobIdToData then changes only entry 12.
		typeof(SentenceManager).GetField("JobId", flags).SetValue(sentence, 12);
		typeof(SentenceManager).GetField("decidePreJobPattern", flags).SetValue(sentence, pattern);
		Save.AlreadyJobLog[12] = before;
		// For example, 0 on pattern 0 becomes 1 on a failure and 2 on a success, while 7 stays 7.
		sentence.writeJobIdToData(outcome);
		Assert.Equal(after, Save.AlreadyJobLog[12]);
	}

	[Fact]
	public void InterstitialsComeOnTheSecondAndFourthResultOfEveryFive()
	{
		var result = Component<ResultManager>("MainManager");
		var shownAt = new System.Collections.Generic.List<int>();
		for (int i = 1; i <= 10; i++)
		{
			int before = GoogleAdsScript.interstitialsShown;
			// Ten results are run through the coroutine. Interstitials come at 2, 4, 7 and 9: the
			// second and fourth of each five.
			result.StartCoroutine(result.ViewUiButtonCoroutine());
			EngineLoop.RunUntilIdle();
			if (GoogleAdsScript.interstitialsShown > before) shownAt.Add(i);
		}
		Assert.Equal(new[] { 2, 4, 7, 9 }, shownAt);
	}

	[Fact]
	public void RareOddsCountersResetOnAHitAndRiseOnAMiss()
	{
		Do(NewGame);
		Save.GameSection = 5;
		DataManager.SaveCurrentData();
		Launch();
		var expected = new System.Collections.Generic.Dictionary<string, int[]> {
			{ "SSSRare", new[] { 200, 0, 0, 0 } }, { "SSRare", new[] { 199, 50, 0, 0 } }, { "SRare", new[] { 199, 49, 12, 0 } },
			{ "Rare", new[] { 199, 49, 11, 4 } }, { "Normal", new[] { 199, 49, 11, 3 } } };
		// Whichever kind this launch draws, the four counters must match that kind's row.
		Assert.Equal(expected[CurrentState.spirit], new[] { Save.SSSRareProbability, Save.SSRareProbability, Save.SRareProbability, Save.RareProbability });

		Save.GameSection = 1;
		Save.RareProbability = 1;
		DataManager.SaveCurrentData();
		Launch();
		// In section 1, even a preset rare counter still gives a normal baby.
		Assert.Equal("Normal", CurrentState.spirit);
	}

	// every baby of the drawn kind may be the one to name: normal 0-8, rare 9-11, S-rare 12-13
	[Theory]
	[InlineData(1, "Normal", 0, 9)]
	[InlineData(2, "Rare", 9, 3)]
	[InlineData(3, "SRare", 12, 2)]
	public void EachBabyOfTheDrawnKindCanBeTheOneToName(int section, string kind, int first, int count)
	{
		var main = Component<MainManager>("MainManager");
		var drawn = new System.Collections.Generic.HashSet<int>();
		for (int i = 0; i < 200; i++)
		{
			// Both counters are reset before every one of the 200 draws, since each draw moves
			// them, so every draw is of the section's kind.
			Save.RareProbability = Save.SRareProbability = 1;
			Call(main, "CreateBabyObjects", section);
			Assert.Equal(kind, CurrentState.spirit);
			drawn.Add(int.Parse(CurrentState.spiritNo));
		}
		Assert.Equal(Enumerable.Range(first, count), drawn.OrderBy(n => n));
	}

	[Fact]
	public void TheNameHashIsTheMd5BytesInDecimal()
	{
		Do(NewGame);
		Do("start", "balloon", "name 太郎");
		// Each MD5 byte is written in decimal without padding and the results are joined, so the
		// hash's length varies with the bytes.
		string digits = string.Concat(MD5.HashData(Encoding.UTF8.GetBytes("太郎")).Select(b => b.ToString()));
		Assert.Equal(digits, CurrentState.statusHash);
	}

	[Theory]
	[InlineData("Yusha", true, 7, 1)]
	[InlineData("D'ARTAGNAN", true, 7, 1)]
	[InlineData("nobunaga", true, 12, 2)]
	[InlineData("tarou", false, 0, 0)]
	[InlineData("o'hara", false, 0, 0)]
	public void SpecialNamesAreFoundInAnyCaseAndWithAQuote(string name, bool special, int job, int pattern)
	{
		// Matching ignores case and allows a quote, as in D'ARTAGNAN, yet o'hara is still not
		// special.
		Do(NewGame);
		Do("start", "balloon", "name " + name);
		Assert.Equal(special, CurrentState.specialName);
		Assert.Equal(job, CurrentState.specialJobId);
		Assert.Equal(pattern, CurrentState.specialSentencePattern);
	}

	[Fact]
	public void SaveAndLoadKeepTheData()
	{
		Do(NewGame);
		// A value past int range, Japanese text, a high job-log index and a setting all have to
		// survive a save and relaunch.
		Save.TotalWorldPlus = 1234567890123;
		Save.LogInfo2[1] = "花子";
		Save.AlreadyJobLog[523] = 5;
		DataManager.LoadData2.CountMaxOfviewStatusText = 3;
		DataManager.SaveCurrentData();
		Launch();
		Assert.Equal(1234567890123, Save.TotalWorldPlus);
		Assert.Equal("花子", Save.LogInfo2[1]);
		Assert.Equal(5, Save.AlreadyJobLog[523]);
		// After the load, the trophy box holds -1, int.MaxValue, -1 and long.MaxValue.
		Assert.Equal(new[] { -1L, int.MaxValue, -1L, long.MaxValue }, Save.TrophyConfirmationBox);
		Assert.Equal(3, DataManager.LoadData2.CountMaxOfviewStatusText);
	}
}
