/*
 * Turns the digit string CurrentState.statusHash into a short life story with staging data for it.
 * Start runs the steps in a fixed order. A rate multiplier is chosen first, then 25 trait points
 * are added to CurrentState, and a job is picked from the SQLite StatusList rows whose thresholds
 * those traits meet. Sentence patterns are chosen next, and they set how many phrases each
 * category needs. Phrases and their trait lists are fetched through a shared queue of twelve IDs,
 * then seven text slots and timed effect lists are assembled and handed to StagingManager. Each
 * step reads fields that the step before it filled, and writeJobIdToData later records the outcome
 * shown for the job.
 */
using System;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Unity component whose Start builds all of the story and staging data at once. Nearly every
/// private field is filled by one step and read by a later one, so the steps are not independent.
/// </summary>
public class SentenceManager : MonoBehaviour {

	/// <summary>
	/// Shown as the first words of the opening sentence and passed to StagingManager. Start
	/// overwrites this default whenever CurrentState.name is non-empty.
	/// </summary>
	public string Name = "太郎";
	/// <summary>
	/// Category counters. DecideSentencePattern counts how many phrases of each category the chosen
	/// patterns will use. GetSentenceDataFromDB sizes the matching phrase and staging arrays from
	/// these counts, and InsertSentence walks them with its own cursors. If a counter and its
	/// pattern disagree, an index runs past the end.
	/// </summary>
	private int enemy = 0;
	private int power = 0;
	private int challenge = 0;
	private int middlePosition = 0;
	private int comprehension = 0;
	private int job = 0;
	private int life = 0;
	private int place = 0;

	/// <summary>
	/// Slots 0 to 4 pick the opening, two middle sentences, the later-life sentence and the ending.
	/// Slot 5 picks the failure sentence, and 0 in slot 5 means none is built. The slot order
	/// differs from the sentenceBox order.
	/// </summary>
	private int[] sentencePattern = new int[6];
	/// <summary>
	/// One phrase per needed occurrence of the category, read by name from the table of the same
	/// name in the order the IDs come off useIDBox.
	/// </summary>
	private String[] enemySentence;
	private String[] powerSentence;
	private string[] challengeSentence;
	private String[] middlePositionSentence;
	private string[] comprehensionSentence;
	private String[] jobSentence;
	private string[] lifeSentence;
	private String[] placeSentence;
	/// <summary>
	/// Two prefixes for the job in the ending. Index 0 is the weaker one, used in the failure
	/// ending, and index 1 is the stronger one, used in the success ending. It stays null for
	/// special names, whose endings never read it.
	/// </summary>
	private String[] preJobSentence;
	/// <summary>
	/// Fragment arrays for each sentence. InsertSentence may replace one with a shorter or longer
	/// array when a pattern has fewer or more parts, and the final concatenation joins whatever
	/// elements it ends up with.
	/// </summary>
	private string[] sentenceStart = new string[3];
	private string[] sentenceMiddle1 = new string[3];
	private string[] sentenceMiddle2 = new string[5];
	private string[] sentenceMiddle3 = new string[3];
	private string[] sentenceEnd = new string[7];
	/// <summary>
	/// Failure variants: sentenceFailed is the alternate to the middle2 success sentence, and
	/// sentenceEndFailed repeats the chosen ending with the weaker job prefix.
	/// </summary>
	private string[] sentenceFailed = new string[5];
	private string[] sentenceEndFailed = new string[7];
	/// <summary>
	/// Seven text slots: 0 opening, 1 middle1, 2 middle2 success, 3 later life, 4 ending success, 5
	/// challenge failure, 6 ending failure. Each starts as an empty string because InsertSentence
	/// appends fragments to it.
	/// </summary>
	private string[] sentenceBox = new string[]{"", "", "", "", "", "", ""};
	/// <summary>
	/// For each phrase of a category, the list of [trait key, "1"] entries built by statusPattern
	/// from that phrase's StatusList row. DecideStatusStaging draws trait names from these lists.
	/// </summary>
	private string[][][] enemyStatusStaging;
	private string[][][] powerStatusStaging;
	private string[][][] challengeStatusStaging;
	private string[][][] middlePositionStatusStaging;
	private string[][][] comprehensionStatusStaging;
	private string[][][] jobStatusStaging;
	private string[][][] lifeStatusStaging;
	private string[][][] placeStatusStaging;
	/// <summary>
	/// For each of the seven slots, a list of effect cues. Each cue is [character offset in the
	/// slot's text, effect key, text shown], sometimes with a second text.
	/// </summary>
	private string[][][] stagingInfoBox = new string[7][][];
	/// <summary>
	/// For each of the seven slots, a list of [trait key, character offset as time, amount] entries
	/// built by DecideStatusStaging.
	/// </summary>
	private string[][][] stagingStatusBox = new string[7][][];
	public int Pedigree;
	public int Sports;
	public int Music;
	public int Illust;
	public int Literature;
	public int Machine;
	public int Communication;
	public int Education;
	public int Medicine;
	public int Entertainment;
	public int Nature;
	public int Craftsman;
	public int Physical;
	public int Servant;
	public int Brain;
	public int Food;
	public int Creator;
	public int ForeignCo;
	public int Aesthetics;
	public int Business;
	public int Mathematics;
	public int Law;
	public int Individual;
	public int Curiosity;
	public int Fantasy;

	/// <summary>
	/// Multiplier for how many trait popups a scene shows. DecideBaseStatusCount always overwrites
	/// it, so the 1.0 default is never what DecideStatusStaging reads.
	/// </summary>
	public float statusBaseCount = 1.0f;
	/// <summary>
	/// Replaces statusBaseCount for scenes 2 and later when it is above 1. DecideBaseStatusCount
	/// only raises it to one of 2.9, 4.2 or 5.5, and otherwise leaves the current value.
	/// </summary>
	public float statusBaseBonusCount = 1.0f;
	/// <summary>
	/// Copied from CurrentState in Start. When true, the job, patterns and ID queue come from
	/// CurrentState's special settings instead of the hash, and the life and pre-job lookups are
	/// skipped.
	/// </summary>
	private bool specialName;


	/// <summary>
	/// Exclusive upper bound for job IDs in the StatusList query, and the modulus for the free IDs
	/// drawn into useIDBox, so those fall in 0 to 523.
	/// </summary>
	private int DBMaxId = 524;
	/// <summary>
	/// ID of the job the ending names. The last job phrase, the pre-job prefixes and the
	/// AlreadyJobLog index all use it.
	/// </summary>
	private int JobId;
	/// <summary>
	/// Queue of twelve IDs consumed in order by GetSentenceDataFromDB across all categories. At
	/// most ten are read: the counters add up to eleven at most, and the last job phrase uses JobId
	/// instead of a slot.
	/// </summary>
	private int[] useIDBox = new int[12];
	/// <summary>
	/// Records which pair of pre-job columns was loaded: 0 bad/normal, 1 normal/good, 2 bad/good.
	/// writeJobIdToData reads it to map a result back to a column.
	/// </summary>
	private int decidePreJobPattern = 0;
	/// <summary>
	/// Holds the full popup total of the current DecideStatusStaging call. OverPointOfLightweight
	/// reads it so that its chunk size depends on the original total as well as on what remains.
	/// </summary>
	private int MaxCountForOverPointOfLightweight;


	/// <summary>
	/// The order of the calls below matters. DecideStatus must add traits before DecideJob queries
	/// with them. For special names, DecideJob fills sentencePattern before DecideSentencePattern
	/// reads it. The counters must be set before phrases are fetched, and InsertSentence must fill
	/// the boxes before they are sent.
	/// </summary>
	void Start(){

		// An empty CurrentState.name keeps the default Name.
		if (CurrentState.name.Length != 0) {
			Name = CurrentState.name;
		}

		specialName = CurrentState.specialName;

		// Every step slices fixed positions of this string and parses them with int.Parse, so it
		// must be all decimal digits. It must also be long enough: DecideStatus alone can read up
		// to position 29, so at least 30 characters.
		string statusHash = CurrentState.statusHash;

		//基礎パラメータ量の算定
		DecideBaseStatusCount (statusHash);
		//status量の算定
		DecideStatus (statusHash);
		//status結果から職業の算定
		DecideJob (statusHash);
		//参照する文章パターンの算定
		DecideSentencePattern (statusHash);
		//DBから文章を抽出
		GetSentenceDataFromDB (statusHash);
		//文章の組み合わせ
		InsertSentence (statusHash);
		//演出に文章情報を渡す
		this.SendScenariosToStagingManager (statusHash);

		// Only slots 0 to 4, the success version of the story, go into resultText. The failure
		// slots 5 and 6 reach only StagingManager.
		CurrentState.resultText = sentenceBox [0] + sentenceBox [1] + sentenceBox [2] + sentenceBox [3] + sentenceBox [4];
	}

	//基礎パラメータレート決定
	private void DecideBaseStatusCount (string statusHash)
	{
		
		//statusの素点合計を算出
		int totalStatus =
			CurrentState.Pedigree * 1 +
			CurrentState.Sports * 2 +
			CurrentState.Music * 3 +
			CurrentState.Illust * 4 +
			CurrentState.Literature * 5 +
			CurrentState.Machine * 6 +
			CurrentState.Communication * 7 +
			CurrentState.Education * 8 +
			CurrentState.Medicine * 9 +
			CurrentState.Entertainment * 10 +
			CurrentState.Nature * 11 +
			CurrentState.Craftsman * 12 +
			CurrentState.Physical * 13 +
			CurrentState.Servant * 14 +
			CurrentState.Brain * 15 +
			CurrentState.Food * 16 +
			CurrentState.Creator * 17 +
			CurrentState.ForeignCo * 18 +
			CurrentState.Aesthetics * 19 +
			CurrentState.Business * 20 +
			CurrentState.Mathematics * 21 +
			CurrentState.Law * 22 +
			CurrentState.Individual * 23 +
			CurrentState.Curiosity * 24 +
			CurrentState.Fantasy * 25;

		// Picks the base rate. The traits already in CurrentState, taken before DecideStatus adds
		// this run's points, form a weighted sum with weights 1 to 25 in trait order, which is
		// multiplied by digits 5 to 7 of the hash and reduced modulo 31 into 0 to 30. Example:
		// digits 123 and a sum of 50 give 6150 % 31 = 12, which falls in the under-15 band and
		// yields 0.7.
		int decideseed = int.Parse (statusHash.Substring(5,3)) * totalStatus % 31;

		//レアリティの考慮
		switch (CurrentState.spirit) {
		// Rarity shifts the seed up by 1, 3, 6 or 10, so the seed can reach 40 and the higher
		// bands from 31 up are reachable only with a rarity. In the example above, "SRare" turns
		// 12 into 15, which yields 1.0.
		case "Rare":
			decideseed++;
			break;
		case "SRare":
			decideseed = decideseed + 3;
			break;
		case "SSRare":
			decideseed = decideseed + 6;
			break;
		case "SSSRare":
			decideseed = decideseed + 10;
			break;
		default:
			break;
		}

		// 0.02 is the fallback, and it covers seed 0 when the second roll is not 0.
		statusBaseCount = 0.02f;
		// Seed 0 gets a one-in-seven style second roll from digits 8 and 9 that can jump straight
		// to 13. If no traits are set yet and there is no rarity, the sum is 0, so both the seed
		// and the roll are 0 and the rate becomes 13.
		if(decideseed == 0){
			int r = int.Parse (statusHash.Substring(8,2)) * totalStatus % 7;
			if(r == 0){
				statusBaseCount = 13f;
			}
		}else if(decideseed < 2){
			statusBaseCount = 0.02f;
		}else if(decideseed < 6){
			statusBaseCount = 0.25f;
		}else if(decideseed < 15){
			statusBaseCount = 0.7f;
		}else if(decideseed < 24){
			statusBaseCount = 1.0f;
		}else if(decideseed < 28){
			statusBaseCount = 1.4f;
		}else if(decideseed < 30){
			statusBaseCount = 2.5f;
		}else if(decideseed < 31){
			statusBaseCount = 7f;
		}else if(decideseed < 32){
			statusBaseCount = 8f;
		}else if(decideseed < 34){
			statusBaseCount = 9f;
		}else if(decideseed < 37){
			statusBaseCount = 10f;
		}else if(decideseed < 41){
			statusBaseCount = 12f;
		}

		// The bonus roll uses digits 4 to 6 modulo 27 and applies only when the seed is below 10,
		// so it lifts later scenes for low base rates. Results 0, 1 to 2 and 3 to 6 give 5.5, 4.2
		// and 2.9, and any other result leaves the bonus unchanged.
		int bonusSeed = int.Parse (statusHash.Substring(4,3)) * totalStatus % 27;
		if (bonusSeed < 1 && decideseed < 10) {
			statusBaseBonusCount = 5.5f;
		} else if (bonusSeed < 3  && decideseed < 10) {
			statusBaseBonusCount = 4.2f;
		} else if (bonusSeed < 7  && decideseed < 10) {
			statusBaseBonusCount = 2.9f;
		}
	}


	//文章生成をStagingManagerに引き渡す命令
	private void SendScenariosToStagingManager(string statusHash)
	{
		// The parity of hash digit 1 chooses the text alignment: even means left.
		int i = int.Parse (statusHash.Substring(1,1)) % 2;

		bool isLeftAlignment;
		if (i == 0) {
			isLeftAlignment = true;
		} else {
			isLeftAlignment = false;
		}

		// Passes the arrays themselves, not copies, so anything that changes them afterwards is
		// seen by StagingManager. The component must sit on the same GameObject.
		this.GetComponent<StagingManager> ().InitializeScenarios (
			this.sentenceBox
			, this.stagingInfoBox
			, this.stagingStatusBox
			, Name,
			isLeftAlignment
		);
	}


	//ステータス決定
	private void DecideStatus(string statusHash)
	{
		// Adds exactly 25 trait points to CurrentState. i walks the roll digits and j walks the
		// target digits, and both advance by one per read, so the two-digit windows overlap. Roll
		// t reads digits t and t+1, and the target reads begin at digit 4.
		int i = 0;
		int j = 4;

		for (int t = 0; t < 5; t++) {

			int aa = int.Parse (statusHash.Substring (i, 2));
			i++;


			int decideSpark;

			// Every outcome adds 5 points: five targets get 1 each, three targets get 2, 2 and 1,
			// or one target gets 5. The roll only changes how concentrated the points are.
			// Example: roll 73 gives the 2, 2, 1 split.
			if (aa < 50) {
				decideSpark = 0; //当たり０
			} else if (aa < 90) {
				decideSpark = 1; //あたり１
			} else {
				decideSpark = 2; //特大当たり
			}

			switch (decideSpark) {
			case 0:
				for (int y = 0; y < 5; y++) {
					// Each target is two hash digits modulo 25, an index in PlusStatus order.
					// Example: "37" gives 12, which is Physical.
					PlusStatus (int.Parse (statusHash.Substring (j, 2)) % 25, 1);
					j++;
				}
				break;
			case 1:
				PlusStatus (int.Parse (statusHash.Substring (j, 2)) % 25, 2);
				j++;
				PlusStatus (int.Parse (statusHash.Substring (j, 2)) % 25, 2);
				j++;
				PlusStatus (int.Parse (statusHash.Substring (j, 2)) % 25, 1);
				j++;
				break;
			case 2:
				PlusStatus (int.Parse (statusHash.Substring (j, 2)) % 25, 5);
				j++;
				break;
			}
		}
	}

	/// <summary>
	/// Adds val to the CurrentState trait at index No, using the same 0 to 24 order as
	/// SwitchStatusText and the weights in DecideBaseStatusCount. Any other index changes nothing.
	/// </summary>
	public static void PlusStatus(int No, int val) {
		switch(No) {
		case 0:
			CurrentState.Pedigree = CurrentState.Pedigree + val;
			break;
		case 1:
			CurrentState.Sports = CurrentState.Sports + val;
			break;		
		case 2:
			CurrentState.Music = CurrentState.Music + val;
			break;
		case 3:
			CurrentState.Illust = CurrentState.Illust + val;
			break;
		case 4:
			CurrentState.Literature = CurrentState.Literature + val;
			break;
		case 5:
			CurrentState.Machine = CurrentState.Machine + val;
			break;
		case 6:
			CurrentState.Communication = CurrentState.Communication + val;
			break;
		case 7:
			CurrentState.Education = CurrentState.Education + val;
			break;
		case 8:
			CurrentState.Medicine = CurrentState.Medicine + val;
			break;
		case 9:
			CurrentState.Entertainment = CurrentState.Entertainment + val;
			break;
		case 10:
			CurrentState.Nature = CurrentState.Nature + val;
			break;
		case 11:
			CurrentState.Craftsman = CurrentState.Craftsman + val;
			break;
		case 12:
			CurrentState.Physical = CurrentState.Physical + val;
			break;
		case 13:
			CurrentState.Servant = CurrentState.Servant + val;
			break;
		case 14:
			CurrentState.Brain = CurrentState.Brain + val;
			break;
		case 15:
			CurrentState.Food = CurrentState.Food + val;
			break;
		case 16:
			CurrentState.Creator = CurrentState.Creator + val;
			break;
		case 17:
			CurrentState.ForeignCo = CurrentState.ForeignCo + val;
			break;
		case 18:
			CurrentState.Aesthetics = CurrentState.Aesthetics + val;
			break;
		case 19:
			CurrentState.Business = CurrentState.Business + val;
			break;
		case 20:
			CurrentState.Mathematics = CurrentState.Mathematics + val;
			break;
		case 21:
			CurrentState.Law = CurrentState.Law + val;
			break;
		case 22:
			CurrentState.Individual = CurrentState.Individual + val;
			break;
		case 23:
			CurrentState.Curiosity = CurrentState.Curiosity + val;
			break;
		case 24:
			CurrentState.Fantasy = CurrentState.Fantasy + val;
			break;
		}
	}


	//Status値から職業決定
	private void DecideJob(string statusHash)
	{
		// Picks JobId and fills useIDBox. The special-name path takes both from CurrentState and
		// skips the query entirely.
		SqliteDatabase database = new SqliteDatabase("GameFour.db");


		if (specialName) {
			//特別な名前の際の専用職業決定
			DecideJobForspecialName ();
			return;
		}

		// Returns the IDs of every StatusList row whose 25 thresholds are all at or below the
		// current trait values, with IDs under DBMaxId. A job becomes eligible once each trait it
		// requires is high enough.
		string valueStrSearchingId =
			string.Format ("SELECT ID FROM StatusList WHERE "
				+ "Pedigree <= {0} "
				+ "AND Sports <= {1} "
				+ "AND Music <= {2} "
				+ "AND Illust <= {3} "
				+ "AND Literature <= {4} "
				+ "AND Machine <= {5} "
				+ "AND Communication <= {6} "
				+ "AND Education <= {7} "
				+ "AND Medicine <= {8} "
				+ "AND Entertainment <= {9} "
				+ "AND Nature <= {10} "
				+ "AND Craftsman <= {11} "
				+ "AND Physical <= {12} "
				+ "AND Servant <= {13} "
				+ "AND Brain <= {14} "
				+ "AND Food <= {15} "
				+ "AND Creator <= {16} "
				+ "AND ForeignCo <= {17} "
				+ "AND Aesthetics <= {18} "
				+ "AND Business <= {19} "
				+ "AND Mathematics <= {20} "
				+ "AND Law <= {21} "
				+ "AND Individual <= {22} "
				+ "AND Curiosity <= {23} "
				+ "AND Fantasy <= {24}"
				+ " AND ID < {25};",
				CurrentState.Pedigree,
				CurrentState.Sports, 
				CurrentState.Music,
				CurrentState.Illust,
				CurrentState.Literature,
				CurrentState.Machine,
				CurrentState.Communication,
				CurrentState.Education,
				CurrentState.Medicine,
				CurrentState.Entertainment,
				CurrentState.Nature,
				CurrentState.Craftsman,
				CurrentState.Physical,
				CurrentState.Servant,
				CurrentState.Brain,
				CurrentState.Food,
				CurrentState.Creator,
				CurrentState.ForeignCo,
				CurrentState.Aesthetics,
				CurrentState.Business,
				CurrentState.Mathematics,
				CurrentState.Law,
				CurrentState.Individual,
				CurrentState.Curiosity,
				CurrentState.Fantasy,
				DBMaxId
			);

		DataTable dataTable = database.ExecuteQuery (valueStrSearchingId);

		int rowCount = dataTable.Rows.Count;
		// At least one row must match, because the row count is used as a modulus. The first five
		// digits pick the row: 12345 with 7 matching rows selects row 12345 % 7 = 4.
		int decideRow = int.Parse(statusHash.Substring(0,5)) % rowCount;
		JobId = (int)dataTable.Rows [decideRow] ["ID"];

		// Each of the twelve slots reads its own four-digit window starting at digit j + 1. That
		// window divided by 3, modulo 10, picks the source: 0 repeats JobId, 1 or 2 takes a free
		// ID, and 3 to 9 takes another matching row.
		useIDBox = new int[12];
		for (int j = 0; j < useIDBox.Length; j++) {
			int v = int.Parse (statusHash.Substring (j + 1, 4)) / 3 % 10;
			if (v < 1) {
				//1職業固定
				useIDBox [j] = JobId;
			} else if (v < 3) {
				// A free ID is not checked against the thresholds and can be any value from 0 to
				// 523. Example: window 1234 gives 1234 / 3 = 411, which ends in 1, so this branch
				// runs and yields 1234 / 7 = 176.
				useIDBox [j] = int.Parse (statusHash.Substring (j + 1, 4)) / 7 % DBMaxId;
			} else {
				// This uses a five-digit window, one digit longer than the selector window, as the
				// row index for another eligible job.
				decideRow = int.Parse (statusHash.Substring (j + 1, 5)) % rowCount;
				useIDBox [j] = (int)dataTable.Rows [decideRow] ["ID"];
			}
		}
	}


	/// <summary>
	/// Forces every queued ID to the special job. It also presets the sentence patterns, because
	/// DecideSentencePattern skips its hash rolls for special names and only counts what it finds.
	/// </summary>
	private void DecideJobForspecialName()
	{
		JobId = CurrentState.specialJobId;

		this.useIDBox = new int[12];
		for (int j = 0; j < useIDBox.Length; j++) {
			//強制職業固定
			useIDBox [j] = JobId;
		}


		// Pattern 1 yields place, comprehension, power, enemy and an ending of pattern 5. Pattern
		// 2 yields place, comprehension, power, no middle3 part and an ending of pattern 6. Slot 5
		// is never set here, so it stays 0 and no failure sentence is built. Any other value
		// leaves sentencePattern unchanged.
		switch (CurrentState.specialSentencePattern) {
		case 1:
			this.sentencePattern [0] = 1;
			this.sentencePattern [1] = 2;
			this.sentencePattern [2] = 3;
			this.sentencePattern [3] = 1;
			this.sentencePattern [4] = 5;
			break;
		case 2:
			this.sentencePattern [0] = 1;
			this.sentencePattern [1] = 2;
			this.sentencePattern [2] = 4;
			this.sentencePattern [3] = 5;
			this.sentencePattern [4] = 6;
			break;
		}
	}

	//採用する文章パターンの決定
	private void DecideSentencePattern(string statusHash)
	{
		// Each slot is set from a hash window divided by 11, reduced to the slot's number of
		// choices, plus 1. Then the category counters are increased for what that pattern will
		// consume. Example: window 1234 gives 112 % 3 = 1, so pattern 2, the parent-job opening,
		// which adds one job phrase.
		if (!specialName) {
			this.sentencePattern [0] = int.Parse (statusHash.Substring (0, 4)) / 11 % 3 + 1;
		}

		switch(this.sentencePattern[0]){
		case 1:
			this.place++;
			break;
		case 2:
			this.job++;
			break;
		case 3:
			this.middlePosition++;
			break;
		}

		if (!specialName) {
			this.sentencePattern [1] = int.Parse (statusHash.Substring (1, 4)) / 11 % 4 + 1;
		}

		switch(this.sentencePattern[1]){
		case 1:
			this.middlePosition++;
			break;
		case 2:
			this.comprehension++;
			break;
		case 3:
			this.place++;
			break;
		case 4:
			this.enemy++;
			break;
		}

		if (!specialName) {
			// From the hash this slot is only 1 or 2. Cases 3 and 4, which use a power phrase, are
			// reached only through the special patterns.
			this.sentencePattern [2] = int.Parse (statusHash.Substring (2, 3)) / 11 % 2 + 1;
		}

		switch(this.sentencePattern[2]){
		case 1:
			this.comprehension++;
			break;
		case 2:
			this.power++;
			break;
		case 3:
			this.power++;
			break;
		case 4:
			this.power++;
			break;
		}


		if (!specialName) {
			// Slot 5, the failure sentence, is rolled here before slot 3. In both of its cases it
			// uses the same challenge as slot 2 plus either a comprehension or an enemy phrase.
			this.sentencePattern [5] = int.Parse (statusHash.Substring (3, 3)) / 11 % 2 + 1;
		}

		switch (this.sentencePattern [5]) {
		case 1:
			this.comprehension++;
			break;
		case 2:
			this.enemy++;
			break;
		}

		if (!specialName) {
			// From the hash, slots 3 and 4 range over 1 to 4. Slot 3 case 5 and slot 4 cases 5 and
			// 6 come only from the special patterns.
			this.sentencePattern [3] = int.Parse (statusHash.Substring (3, 4)) / 11 % 4 + 1;
		}

		switch(this.sentencePattern[3]){
		case 1:
			this.enemy++;
			break;
		case 2:
			this.place++;
			break;
		// The walking pattern needs both a place and a comprehension phrase.
		case 3:
			this.place++;
			this.comprehension++;
			break;
		case 4:
			this.power++;
			break;
		case 5:
			break;
		}

		if (!specialName) {
			this.sentencePattern [4] = int.Parse (statusHash.Substring (4, 4)) / 11 % 4 + 1;
		}

		switch(this.sentencePattern[4]){
		case 1:
			this.power++;
			break;
		case 2:
			this.place++;
			break;
		// This ending needs both an enemy to overcome and a power phrase.
		case 3:
			this.enemy++;
			this.power++;
			break;
		case 4:
			this.enemy++;
			break;
		case 5:
			//終わり
			break;
		case 6:
			//終わり
			break;
		}
		// Every story has exactly one challenge, shared by the success and failure sentences, and
		// one life phrase. It also always has the final job phrase, which is why the job count is
		// 1 or 2.
		this.challenge++;
		this.life++;
		this.job++;
	}

	//内容の決定
	private void GetSentenceDataFromDB(string statusHash)
	{
		// Fetches phrases category by category in a fixed order: enemy, power, challenge,
		// middlePosition, comprehension, job, life, place. Each category allocates arrays of its
		// counter's size.
		SqliteDatabase database = new SqliteDatabase("GameFour.db");
		// j is the shared position in useIDBox, so the category order above decides which queued
		// ID each phrase gets. Reordering the blocks changes the story that a given hash produces.
		int j = 0;

		//enemy取得
		if(this.enemy > 0){
			enemySentence = new string[enemy];
			enemyStatusStaging = new string[enemy][][];
			for(int i = 0; i < enemy; i++){
				// Each lookup must find a row for the queued ID, because the first row is read
				// without a check. The same ID is then used for the StatusList row that feeds
				// statusPattern.
				string valueStrSearchingId = string.Format("SELECT name FROM Enemy WHERE id = {0} LIMIT 1;", useIDBox[j]);
				DataTable dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.enemySentence[i] = (string)dataTable.Rows[0]["name"];

				valueStrSearchingId = string.Format("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", useIDBox[j]);
				dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.enemyStatusStaging[i] = this.statusPattern (dataTable.Rows, statusHash);

				j++;
			}
		}

		//power取得
		if(this.power > 0){
			powerSentence = new string[power];
			powerStatusStaging = new string[power][][];
			for(int i = 0; i < power; i++){
				string valueStrSearchingId = string.Format("SELECT name FROM Power WHERE id = {0} LIMIT 1;", useIDBox[j]);
				DataTable dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.powerSentence[i] = (string)dataTable.Rows[0]["name"];

				valueStrSearchingId = string.Format("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", useIDBox[j]);
				dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.powerStatusStaging[i] = this.statusPattern (dataTable.Rows, statusHash);
				j++;
			}
		}


		//challenge取得
		if(this.challenge > 0){
			challengeSentence = new string[challenge];
			challengeStatusStaging = new string[challenge][][];
			for(int i = 0; i < challenge; i++){
				string valueStrSearchingId = string.Format("SELECT name FROM Challenge WHERE id = {0} LIMIT 1;", useIDBox[j]);
				DataTable dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.challengeSentence[i] = (string)dataTable.Rows[0]["name"];

				valueStrSearchingId = string.Format("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", useIDBox[j]);
				dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.challengeStatusStaging[i] = this.statusPattern (dataTable.Rows, statusHash);
				j++;
			}
		}

		//middlePosition取得
		if(this.middlePosition > 0){
			middlePositionSentence = new string[middlePosition];
			middlePositionStatusStaging = new string[middlePosition][][];
			for(int i = 0; i < middlePosition; i++){
				string valueStrSearchingId = string.Format("SELECT name FROM MiddlePosition WHERE id = {0} LIMIT 1;", useIDBox[j]);
				DataTable dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.middlePositionSentence[i] = (string)dataTable.Rows[0]["name"];

				valueStrSearchingId = string.Format("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", useIDBox[j]);
				dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.middlePositionStatusStaging[i] = this.statusPattern (dataTable.Rows, statusHash);
				j++;
			}
		}

		//comprehension取得
		if(this.comprehension > 0){
			comprehensionSentence = new string[comprehension];
			comprehensionStatusStaging = new string[comprehension][][];
			for(int i = 0; i < comprehension; i++){
				string valueStrSearchingId = string.Format("SELECT name FROM Comprehension WHERE id = {0} LIMIT 1;", useIDBox[j]);
				DataTable dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.comprehensionSentence[i] = (string)dataTable.Rows[0]["name"];
				// The last comprehension phrase fetched is the one left in currentSatori when
				// there are two.
				CurrentState.currentSatori = (string)dataTable.Rows[0]["name"];

				valueStrSearchingId = string.Format("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", useIDBox[j]);
				dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.comprehensionStatusStaging[i] = this.statusPattern (dataTable.Rows, statusHash);
				j++;
			}
		}
			
		//job取得
		if(this.job > 0){
			jobSentence = new string[job];
			jobStatusStaging = new string[job][][];
			for(int i = 0; i < job; i++){
				// The final job entry always names JobId and does not take a queue slot.
				// InsertSentence reads this entry in every ending, so the ending always shows the
				// chosen job.
				if (i + 1 == this.job) {//最終行のテキストは、抽選のもと決定されたJobIdにより取得。
					string valueStrSearchingId = string.Format ("SELECT name FROM Job WHERE id = {0} LIMIT 1;", JobId);
					DataTable dataTable = database.ExecuteQuery (valueStrSearchingId);
					this.jobSentence [i] = (string)dataTable.Rows [0] ["name"];

					valueStrSearchingId = string.Format ("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", JobId);
					dataTable = database.ExecuteQuery (valueStrSearchingId);
					this.jobStatusStaging [i] = this.statusPattern (dataTable.Rows, statusHash);
				} else {//それ以外はいつもどおり
					string valueStrSearchingId = string.Format ("SELECT name FROM Job WHERE id = {0} LIMIT 1;", useIDBox[j]);
					DataTable dataTable = database.ExecuteQuery (valueStrSearchingId);
					this.jobSentence [i] = (string)dataTable.Rows [0] ["name"];

					valueStrSearchingId = string.Format ("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", useIDBox[j]);
					dataTable = database.ExecuteQuery (valueStrSearchingId);
					this.jobStatusStaging [i] = this.statusPattern (dataTable.Rows, statusHash);
					j++;
				}
			}
		}

		//life取得
		if(this.life > 0 && !specialName){
			lifeSentence = new string[life];
			lifeStatusStaging = new string[life][][];
			for(int i = 0; i < life; i++){
				string valueStrSearchingId = string.Format("SELECT name FROM Life WHERE id = {0} LIMIT 1;", useIDBox[j]);
				DataTable dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.lifeSentence[i] = (string)dataTable.Rows[0]["name"];

				valueStrSearchingId = string.Format("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", useIDBox[j]);
				dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.lifeStatusStaging[i] = this.statusPattern (dataTable.Rows, statusHash);
				j++;
			}
		}

		//place取得
		if(this.place > 0){
			placeSentence = new string[place];
			placeStatusStaging = new string[place][][];
			for(int i = 0; i < place; i++){
				string valueStrSearchingId = string.Format("SELECT name FROM Place WHERE id = {0} LIMIT 1;", useIDBox[j]);
				DataTable dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.placeSentence[i] = (string)dataTable.Rows[0]["name"];

				valueStrSearchingId = string.Format("SELECT * FROM StatusList WHERE id = {0} LIMIT 1;", useIDBox[j]);
				dataTable = database.ExecuteQuery(valueStrSearchingId);
				this.placeStatusStaging[i] = this.statusPattern (dataTable.Rows, statusHash);
				j++;
			}
		}

		//preJob取得
		if (!specialName) {
			// Loads two of the job's three prefix columns, weaker first. The pair is stored in
			// decidePreJobPattern so that writeJobIdToData can map a result to a column.
			preJobSentence = new string[2];
			string valueStrSearchingId = string.Format ("SELECT bad, normal, good FROM PreJob WHERE id = {0} LIMIT 1;", JobId);
			DataTable dataTable = database.ExecuteQuery (valueStrSearchingId);

			// Digits 7 and 8 modulo 3 pick the pair: 0 gives bad/normal, 1 gives normal/good, 2
			// gives bad/good.
			int decideRandom = int.Parse (statusHash.Substring (7, 2)) % 3;
			switch (decideRandom) {
			case 0:
				this.decidePreJobPattern = 0;
				this.preJobSentence [0] = (string)dataTable.Rows [0] ["bad"];
				this.preJobSentence [1] = (string)dataTable.Rows [0] ["normal"];
				break;
			case 1:
				this.decidePreJobPattern = 1;
				this.preJobSentence [0] = (string)dataTable.Rows [0] ["normal"];
				this.preJobSentence [1] = (string)dataTable.Rows [0] ["good"];
				break;
			case 2:
				this.decidePreJobPattern = 2;
				this.preJobSentence [0] = (string)dataTable.Rows [0] ["bad"];
				this.preJobSentence [1] = (string)dataTable.Rows [0] ["good"];
				break;
			}
		}
	}

	//演出のtiming調整
	private string[][] statusPattern(List<DataRow> dataRow, string statusHash)
	{
		// Turns one StatusList row into a list of [trait key, "1"] entries, one per point of each
		// threshold, in trait index order. j counts the entries, and the array grows by one for
		// each entry it appends. Example: a row with Music 2 and Law 1 starts as Music, Music,
		// Law.
		int j = 0;

		// Every threshold column must hold an int, since each value is cast from the row. Columns
		// at 0 or below add nothing.
		string[][] box = new string[][]{};

		//family
		if ((int)dataRow [0] ["Pedigree"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Pedigree"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (0),"1"};
				j++;
			}
		}
		//Sports
		if ((int)dataRow [0] ["Sports"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Sports"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (1),"1"};
				j++;
			}
		}

		//Music
		if ((int)dataRow [0] ["Music"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Music"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (2),"1"};
				j++;
			}
		}

		//Illust
		if ((int)dataRow [0] ["Illust"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Illust"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (3),"1"};
				j++;
			}
		}

		//Literature
		if ((int)dataRow [0] ["Literature"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Literature"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (4),"1"};
				j++;
			}
		}

		//Machine
		if ((int)dataRow [0] ["Machine"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Machine"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (5),"1"};
				j++;
			}
		}

		//Communication
		if ((int)dataRow [0] ["Communication"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Communication"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (6),"1"};
				j++;
			}
		}
			
		//Education
		if ((int)dataRow [0] ["Education"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Education"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (7),"1"};
				j++;
			}
		}

		//Medicine
		if ((int)dataRow [0] ["Medicine"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Medicine"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (8),"1"};
				j++;
			}
		}

		//Entertainment
		if ((int)dataRow [0] ["Entertainment"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Entertainment"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (9),"1"};
				j++;
			}
		}

		//Nature
		if ((int)dataRow [0] ["Nature"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Nature"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (10),"1"};
				j++;
			}
		}

		//Craftsman
		if ((int)dataRow [0] ["Craftsman"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Craftsman"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (11),"1"};
				j++;
			}
		}

		//Physical
		if ((int)dataRow [0] ["Physical"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Physical"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (12),"1"};
				j++;
			}
		}

		//Servant
		if ((int)dataRow [0] ["Servant"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Servant"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (13),"1"};
				j++;
			}
		}

		//Brain
		if ((int)dataRow [0] ["Brain"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Brain"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (14),"1"};
				j++;
			}
		}

		//Food
		if ((int)dataRow [0] ["Food"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Food"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (15),"1"};
				j++;
			}
		}

		//Creator
		if ((int)dataRow [0] ["Creator"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Creator"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (16),"1"};
				j++;
			}
		}

		//ForeignCo
		if ((int)dataRow [0] ["ForeignCo"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["ForeignCo"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (17),"1"};
				j++;
			}
		}

		//Aesthetics
		if ((int)dataRow [0] ["Aesthetics"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Aesthetics"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (18),"1"};
				j++;
			}
		}


		//Business
		if ((int)dataRow [0] ["Business"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Business"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (19),"1"};
				j++;
			}
		}

		//Mathematics
		if ((int)dataRow [0] ["Mathematics"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Mathematics"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (20),"1"};
				j++;
			}
		}

		//Law
		if ((int)dataRow [0] ["Law"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Law"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (21),"1"};
				j++;
			}
		}

		//Individual
		if ((int)dataRow [0] ["Individual"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Individual"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (22),"1"};
				j++;
			}
		}

		//Curiosity
		if ((int)dataRow [0] ["Curiosity"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Curiosity"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (23),"1"};
				j++;
			}
		}

		//Fantasy
		if ((int)dataRow [0] ["Fantasy"] > 0) {
			for (int i = 0; i < (int)dataRow [0] ["Fantasy"]; i++) {
				Array.Resize (ref box, j + 1);
				box[j] = new string[]{SwitchStatusText (24),"1"};
				j++;
			}
		}

		//status取得
		if (CurrentState.specialName) {
			//スペシャル素質
			for (int i = 0; i < 3; i++) {
				// Special names add up to three non-empty status names from CurrentState. These
				// are not trait keys, and ConvertStatusText returns them unchanged.
				if (CurrentState.specialNameStatus [i].Length > 0) {
					Array.Resize (ref box, j + 1);
					box [j] = new string[]{ CurrentState.specialNameStatus [i], "1" };
					j++;
				}
			}
		}

		//統計外の追加素質
		while (j < 5 && !specialName) {
			// Non-special lists shorter than five entries are padded with hash-chosen traits until
			// they hold five. Entry j uses the four digits at position j modulo 25, so the Music,
			// Music, Law example gains entries from windows 3 and 4.
			Array.Resize (ref box, j + 1);
			int aa = int.Parse (statusHash.Substring (j, 4)) % 25;
			box [j] = new String[] { SwitchStatusText (aa), "1" };
			j++;
		}

		//Shuffle
		System.Random rand = new System.Random();
		// A Fisher–Yates shuffle with an unseeded System.Random, so the entry order comes from the
		// run, not from statusHash.
		int n = box.Length;
		while (n > 1) {
			n--;
			int k = rand.Next(n + 1);
			var temp = box[k];
			box[k] = box[n];
			box[n] = temp;
		}



		return box;
	}



	//素質文字取得
	public static string SwitchStatusText(int key)
	{
		// Maps a trait index from 0 to 24 to its key, in the same order as PlusStatus and the
		// StatusList columns. Other values give an empty string.
		switch (key) {
		case 0:
			return "Pedigree";	
		case 1:
			return "Sports";
		case 2:
			return "Music";
		case 3:
			return "Illust";
		case 4:
			return "Literature";
		case 5:
			return "Machine";
		case 6:
			return "Communication";
		case 7:
			return "Education";
		case 8:
			return "Medicine";
		case 9:
			return "Entertainment";
		case 10:
			return "Nature";
		case 11:
			return "Craftsman";
		case 12:
			return "Physical";
		case 13:
			return "Servant";
		case 14:
			return "Brain";
		case 15:
			return "Food";
		case 16:
			return "Creator";
		case 17:
			return "ForeignCo";
		case 18:
			return "Aesthetics";
		case 19:
			return "Business";
		case 20:
			return "Mathematics";
		case 21:
			return "Law";
		case 22:
			return "Individual";
		case 23:
			return "Curiosity";
		case 24:
			return "Fantasy";
		default:
			return "";
		}
	}

	/// <summary>
	/// Maps a trait key to its display label. Any other text, such as a special status name, is
	/// returned as it is.
	/// </summary>
	public static string ConvertStatusText(string val)
	{
		switch (val) {
		case "Pedigree":
			return "家柄";	
		case "Sports":
			return "フィジカル";
		case "Music":
			return "音楽センス";
		case "Illust":
			return "絵心";
		case "Literature":
			return "文学センス";
		case "Machine":
			return "機械好き";
		case "Communication":
			return "コミュ力";
		case "Education":
			return "教育適性";
		case "Medicine":
			return "医";
		case "Entertainment":
			return "目立ちたがり";
		case "Nature":
			return "自然大好き";
		case "Craftsman":
			return "職人気質";
		case "Physical":
			return "力自慢";
		case "Servant":
			return "安定志向";
		case "Brain":
			return "エリート";
		case "Food":
			return "グルメ";
		case "Creator":
			return "クリエイター";
		case "ForeignCo":
			return "海外志向";
		case "Aesthetics":
			return "美意識高い";
		case "Business":
			return "お金大好き";
		case "Mathematics":
			return "数学センス";
		case "Law":
			return "法";
		case "Individual":
			return "人嫌い";
		case "Curiosity":
			return "好奇心";
		case "Fantasy":
			return "電波";
		default:
			return val;
		}
	}




	//文章組み合わせ＋staging用データ連携
	private void InsertSentence(string statusHash)
	{
		// Each letter variable is a cursor into one category's phrase and staging arrays: enemy,
		// power, challenge, middlePosition, comprehension, job, life, place. Each switch reads the
		// entry at the cursor and advances the cursor once the phrase is used up. j is reused for
		// the total length of each slot's text.
		int j = 0;
		int e = 0;
		int p = 0;
		int ch = 0;
		int mp = 0;
		int c = 0;
		int jo = 0;
		int l = 0;
		int pl = 0;

		// Effect offsets count string.Length characters. With the name 太郎, the prefix "太郎は まず " is
		// 7 long, so the first cue fires at 7 and the second at 7 plus the phrase length.
		switch (this.sentencePattern [0]) {
		case 1:
			this.sentenceStart [0] = this.Name + "は まず ";
			this.sentenceStart [1] = this.placeSentence [pl];
			this.sentenceStart [2] = "で 生まれました ";
			this.stagingInfoBox [0] = new string[][]{
				new string[]{ this.sentenceStart [0].Length.ToString(), "start-Megaphone", "ｵｷﾞｬｰ" },
				new string[]{ (this.sentenceStart [0].Length + this.sentenceStart [1].Length).ToString (),  "start-Place", this.sentenceStart [1] }
			};

			// The end time passed on is the slot's full text length, so the trait popups spread
			// over the whole sentence.
			j = this.sentenceStart [0].Length + this.sentenceStart [1].Length + this.sentenceStart [2].Length;
			// Arguments: the category's trait list, the base popup count for the scene, the start
			// offset, the end offset, and the scene number. The scene number also selects the hash
			// window in DecideStatusStaging.
			this.stagingStatusBox [0] = this.DecideStatusStaging(statusHash, this.placeStatusStaging[pl], 4, 0, j, 0);
			pl++;

			break;
		case 2:
			this.sentenceStart [0] = this.Name + "は まず ";
			this.sentenceStart [1] = this.jobSentence [jo];
			this.sentenceStart [2] = "の 子供として この世に 生を受けました ";
			this.stagingInfoBox [0] = new string[][]{
				new string[]{ this.sentenceStart [0].Length.ToString(), "start-Megaphone", "ｵｷﾞｬｰ" },
				new string[]{ (this.sentenceStart [0].Length + this.sentenceStart [1].Length).ToString (),  "start-Parent", this.sentenceStart [1] }
			};

			j = this.sentenceStart [0].Length + this.sentenceStart [1].Length + this.sentenceStart [2].Length;
			this.stagingStatusBox [0] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 4, 0, j, 0);
			jo++;


			break;
		case 3:
			this.sentenceStart [0] = this.Name + "は まず ";
			this.sentenceStart [1] = this.middlePositionSentence [mp];
			this.sentenceStart [2] = "の 兄弟として この世に 生を受けました ";
			this.stagingInfoBox [0] = new string[][]{
				new string[]{ this.sentenceStart [0].Length.ToString(), "start-Megaphone", "ｵｷﾞｬｰ" },
				new string[]{ (this.sentenceStart [0].Length + this.sentenceStart [1].Length).ToString (),  "start-Brother", this.sentenceStart [1] }
			};

			j = this.sentenceStart [0].Length + this.sentenceStart [1].Length + this.sentenceStart [2].Length;
			this.stagingStatusBox [0] = this.DecideStatusStaging(statusHash, this.middlePositionStatusStaging[mp], 3, 0, j, 0);
			mp++;

			break;
		}
		// The middle1 case numbers match slot 1's counter branches: middlePosition, comprehension,
		// place, enemy.
		switch (this.sentencePattern [1]) {
		case 1:
			this.sentenceMiddle1 [0] = "小さい頃は ";
			this.sentenceMiddle1 [1] = this.middlePositionSentence [mp];
			this.sentenceMiddle1 [2] = " だったようです ";
			this.stagingInfoBox [1] = new string[][]{
				new string[]{ this.sentenceMiddle1 [0].Length.ToString(), "middle1-SelfName", this.sentenceMiddle1 [1] }
			};

			j = this.sentenceMiddle1 [0].Length + this.sentenceMiddle1 [1].Length + this.sentenceMiddle1 [2].Length;

			this.stagingStatusBox [1] = this.DecideStatusStaging(statusHash, this.middlePositionStatusStaging[mp], 7, 0, j, 1);
			mp++;
			break;
		case 2:
			this.sentenceMiddle1 [0] = "幼い頃は ";
			this.sentenceMiddle1 [1] = this.comprehensionSentence [c];
			this.sentenceMiddle1 [2] = "と 周囲に よく言っていた ようです ";
			this.stagingInfoBox [1] = new string[][]{
				new string[]{ this.sentenceMiddle1 [0].Length.ToString(), "middle1-Said", this.sentenceMiddle1 [1] }
			};

			j = this.sentenceMiddle1 [0].Length + this.sentenceMiddle1 [1].Length + this.sentenceMiddle1 [2].Length;

			this.stagingStatusBox [1] = this.DecideStatusStaging(statusHash, this.comprehensionStatusStaging[c], 6, 0, j, 1);
			c++;

			break;
		case 3:
			this.sentenceMiddle1 [0] = "子供の頃の夢は ";
			this.sentenceMiddle1 [1] = this.placeSentence [pl];
			this.sentenceMiddle1 [2] = "に 行ってみる事 だったようです ";
			this.stagingInfoBox [1] = new string[][]{
				new string[]{ this.sentenceMiddle1 [0].Length.ToString(), "middle1-DreamPlace", this.sentenceMiddle1 [1] }
			};

			j = this.sentenceMiddle1 [0].Length + this.sentenceMiddle1 [1].Length + this.sentenceMiddle1 [2].Length;
			this.stagingStatusBox [1] = this.DecideStatusStaging(statusHash, this.placeStatusStaging[pl], 5, 0, j, 1);
			pl++;

			break;
		case 4:
			this.sentenceMiddle1 [0] = "とにかく ";
			this.sentenceMiddle1 [1] = this.enemySentence [e];
			this.sentenceMiddle1 [2] = "に 弱い子供 だったようです ";
			this.stagingInfoBox [1] = new string[][]{
				new string[]{ this.sentenceMiddle1 [0].Length.ToString(), "middle1-Enemy", this.sentenceMiddle1 [1] }
			};

			j = this.sentenceMiddle1 [0].Length + this.sentenceMiddle1 [1].Length + this.sentenceMiddle1 [2].Length;
			this.stagingStatusBox [1] = this.DecideStatusStaging(statusHash, this.enemyStatusStaging[e], 4, 0, j, 1);
			e++;

			break;
		}

		// Cases 1 and 2 start the popups just after the challenge phrase and end them at the end
		// of the sentence. Cases 1 and 2 do not advance the challenge cursor, because the failure
		// sentence reads the same challenge.
		switch (this.sentencePattern [2]) {
		case 1:
			this.sentenceMiddle2 [0] = "ある時 ";
			this.sentenceMiddle2 [1] = this.challengeSentence [ch];
			this.sentenceMiddle2 [2] = " 見事に 成功し そのことで ";
			this.sentenceMiddle2 [3] = this.comprehensionSentence [c];
			this.sentenceMiddle2 [4] = "と 気付きました ";
			this.stagingInfoBox [2] = new string[][]{
				new string[]{ (this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length).ToString(), "middle2-Challenge", "挑戦" },
				new string[]{ (this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length + this.sentenceMiddle2 [2].Length).ToString(), "middle2-Discovery", this.sentenceMiddle2 [3] }
			};

			j = this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length + this.sentenceMiddle2 [2].Length + this.sentenceMiddle2 [3].Length + this.sentenceMiddle2 [4].Length;
			this.stagingStatusBox [2] = this.DecideStatusStaging(statusHash, this.challengeStatusStaging[ch], 21, sentenceMiddle2 [0].Length + sentenceMiddle2 [1].Length + 1, j, 2);

			c++;
			break;
		case 2:
			this.sentenceMiddle2 [0] = "ある時 ";
			this.sentenceMiddle2 [1] = this.challengeSentence [ch];
			this.sentenceMiddle2 [2] = " 見事に 成功しました おそらく ";
			this.sentenceMiddle2 [3] = this.powerSentence [p];
			this.sentenceMiddle2 [4] = "の おかげでしょう ";
			this.stagingInfoBox [2] = new string[][]{
				new string[]{ (this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length).ToString(), "middle2-Challenge", "挑戦" },
				new string[]{ (this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length + this.sentenceMiddle2 [2].Length).ToString(), "middle2-Favor", this.sentenceMiddle2 [3] }
			};

			j = this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length + this.sentenceMiddle2 [2].Length + this.sentenceMiddle2 [3].Length + this.sentenceMiddle2 [4].Length;
			this.stagingStatusBox [2] = this.DecideStatusStaging(statusHash, this.challengeStatusStaging[ch], 20, sentenceMiddle2 [0].Length + sentenceMiddle2 [1].Length + 1, j, 2);
			p++;

			break;
		case 3:
			// These patterns have three parts, so a shorter array replaces the field. Their power
			// phrase appears only in the effect cue, 11 characters past the challenge phrase, and
			// not in the text.
			this.sentenceMiddle2 = new string[3];
			this.sentenceMiddle2 [0] = "ある時 ";
			this.sentenceMiddle2 [1] = this.challengeSentence [ch];
			this.sentenceMiddle2 [2] = " という 出来事があり それが これからの 人生に 大きな影響を 与えました ";
			this.stagingInfoBox [2] = new string[][]{
				new string[]{ (this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length + 11).ToString(), "middle1-Said", this.powerSentence [p] }
			};

			j = this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length + this.sentenceMiddle2 [2].Length;
			this.stagingStatusBox [2] = this.DecideStatusStaging(statusHash, this.challengeStatusStaging[ch], 12, 0, j, 2);

			p++;
			break;
		case 4:
			this.sentenceMiddle2 = new string[3];
			this.sentenceMiddle2 [0] = "ある時 ";
			this.sentenceMiddle2 [1] = this.challengeSentence [ch];
			this.sentenceMiddle2 [2] = " という 出来事があり それは 永遠に 忘れられない 記憶と なりました ";
			this.stagingInfoBox [2] = new string[][]{
				new string[]{ (this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length + 11).ToString(), "middle1-Said", this.powerSentence [p] }
			};

			j = this.sentenceMiddle2 [0].Length + this.sentenceMiddle2 [1].Length + this.sentenceMiddle2 [2].Length;
			this.stagingStatusBox [2] = this.DecideStatusStaging(statusHash, this.challengeStatusStaging[ch], 12, 0, j, 2);

			p++;
			break;
		}

		// The failure sentence goes to slots 5 in both boxes, with scene number 2, the same hash
		// window as middle2. It moves the challenge cursor on after using it.
		switch (this.sentencePattern [5]) {
		case 1:
			this.sentenceFailed [0] = "ある時 ";
			this.sentenceFailed [1] = this.challengeSentence [ch];
			this.sentenceFailed [2] = " 見事に失敗し そのことで ";
			this.sentenceFailed [3] = this.comprehensionSentence [c];
			this.sentenceFailed [4] = "と 気付きました ";
			this.stagingInfoBox [5] = new string[][]{
				new string[]{ (this.sentenceFailed [0].Length + this.sentenceFailed [1].Length).ToString(), "middle2-Challenge", "挑戦" },
				new string[]{ (this.sentenceFailed [0].Length + this.sentenceFailed [1].Length + this.sentenceFailed [2].Length).ToString(), "middle2-Discovery", this.sentenceFailed [3] }
			};

			j = this.sentenceFailed [0].Length + this.sentenceFailed [1].Length + this.sentenceFailed [2].Length + this.sentenceFailed [3].Length + this.sentenceFailed [4].Length;
			// The start offset is taken from sentenceMiddle2. In every middle2 case its first two
			// parts are "ある時 " and the same challenge phrase as here, so the offset fits this
			// sentence too.
			this.stagingStatusBox [5] = this.DecideStatusStaging(statusHash, this.challengeStatusStaging[ch], 3, sentenceMiddle2 [0].Length + sentenceMiddle2 [1].Length + 1, j, 2);
			ch++;
			c++;
			break;
		case 2:
			this.sentenceFailed [0] = "ある時 ";
			this.sentenceFailed [1] = this.challengeSentence [ch];
			this.sentenceFailed [2] = " ";
			this.sentenceFailed [3] = this.enemySentence [e];
			this.sentenceFailed [4] = "に 屈する形で 失敗して しまいます ";
			this.stagingInfoBox [5] = new string[][]{
				new string[]{ (this.sentenceFailed [0].Length + this.sentenceFailed [1].Length).ToString(), "middle2-Challenge", "挑戦" },
				new string[]{ (this.sentenceFailed [0].Length + this.sentenceFailed [1].Length + 3).ToString(), "middle2-Lose", this.sentenceFailed [3] }
			};

			j = this.sentenceFailed [0].Length + this.sentenceFailed [1].Length + this.sentenceFailed [2].Length + this.sentenceFailed [3].Length + this.sentenceFailed [4].Length;
			this.stagingStatusBox [5] = this.DecideStatusStaging(statusHash, this.challengeStatusStaging[ch], 2, sentenceMiddle2 [0].Length + sentenceMiddle2 [1].Length + 1, j, 2);
			ch++;
			e++;
			break;
		}

		// The later-life case numbers match slot 3's branches: enemy, place, place with
		// comprehension, power, and 5 for a one-line version with no phrase.
		switch (this.sentencePattern [3]) {
		case 1:
			this.sentenceMiddle3 [0] = "その後は ";
			this.sentenceMiddle3 [1] = this.enemySentence [e];
			this.sentenceMiddle3 [2] = "と 戦う毎日を 送ります ";
			this.stagingInfoBox [3] = new string[][]{
				new string[]{ this.sentenceMiddle3 [0].Length.ToString(), "middle3-Battle", this.sentenceMiddle3 [1] }
			};

			j = this.sentenceMiddle3 [0].Length + this.sentenceMiddle3 [1].Length + this.sentenceMiddle3 [2].Length;
			this.stagingStatusBox [3] = this.DecideStatusStaging(statusHash, this.enemyStatusStaging[e], 12, 0, j, 3);
			e++;
			break;
		case 2:
			this.sentenceMiddle3 [0] = "その後は 青春の 全てを ";
			this.sentenceMiddle3 [1] = this.placeSentence [pl];
			this.sentenceMiddle3 [2] = "に 捧げました ";
			this.stagingInfoBox [3] = new string[][]{
				new string[]{ this.sentenceMiddle3 [0].Length.ToString(), "middle3-Devote", this.sentenceMiddle3 [1] }
			};

			j = this.sentenceMiddle3 [0].Length + this.sentenceMiddle3 [1].Length + this.sentenceMiddle3 [2].Length;
			this.stagingStatusBox [3] = this.DecideStatusStaging(statusHash, this.placeStatusStaging[pl], 11, 0, j, 3);
			pl++;
			break;
		case 3:
			// This pattern has five parts and carries both the place and the realization in one
			// cue. Its popups draw from the comprehension phrase's traits.
			this.sentenceMiddle3 = new string[5];
			this.sentenceMiddle3 [0] = "その後 ";
			this.sentenceMiddle3 [1] = this.placeSentence [pl];
			this.sentenceMiddle3 [2] = "を 歩いてると ふと";
			this.sentenceMiddle3 [3] = this.comprehensionSentence [c];
			this.sentenceMiddle3 [4] = "と 悟りました ";
			this.stagingInfoBox [3] = new string[][]{
				new string[]{ this.sentenceMiddle3 [0].Length.ToString(), "middle3-Walk", this.sentenceMiddle3 [1], this.sentenceMiddle3 [3] }
			};

			j = this.sentenceMiddle3 [0].Length + this.sentenceMiddle3 [1].Length + this.sentenceMiddle3 [2].Length + this.sentenceMiddle3 [3].Length + this.sentenceMiddle3 [4].Length;
			this.stagingStatusBox [3] = this.DecideStatusStaging(statusHash, this.comprehensionStatusStaging[c], 10, 0, j, 3);
			pl++;
			c++;
			break;
		case 4:
			this.sentenceMiddle3 [0] = "その後 成長してからも ";
			this.sentenceMiddle3 [1] = this.powerSentence [p];
			this.sentenceMiddle3 [2] = "だけは 誰にも 負けない という 自信が ありました ";
			this.stagingInfoBox [3] = new string[][]{
				new string[]{ this.sentenceMiddle3 [0].Length.ToString(), "middle3-Confidence", this.sentenceMiddle3 [1] }
			};

			j = this.sentenceMiddle3 [0].Length + this.sentenceMiddle3 [1].Length + this.sentenceMiddle3 [2].Length;
			this.stagingStatusBox [3] = this.DecideStatusStaging(statusHash, this.powerStatusStaging[p], 9, 0, j, 3);
			p++;
			break;

		// The closing line names no phrase, so its cue is a placeholder with offset 0.
		case 5:
			this.sentenceMiddle3 = new string[1];
			this.sentenceMiddle3 [0] = "――それからの ことを 知るものは 多く ありません ";
			this.stagingInfoBox [3] = new string[][]{
				new string[]{ "0", "0", "" }
			};

			j = this.sentenceMiddle3 [0].Length;
			this.stagingStatusBox [3] = this.DecideStatusStaging(statusHash, this.powerStatusStaging[jo], 9, 0, j, 3);
			break;
		}

		// Cases 1 to 4 build two versions of the ending that differ only in the job prefix: slot 4
		// uses the stronger prefix and slot 6 the weaker one. Both versions share the same popup
		// settings.
		switch (this.sentencePattern [4]) {
		case 1:
			this.sentenceEnd [0] = "しかし 最後は ";
			this.sentenceEnd [1] = this.powerSentence [p];
			this.sentenceEnd [2] = "で ";
			// jo points at the last job entry here. It is 1 if the opening used a job phrase and 0
			// otherwise, so the ending names JobId.
			this.sentenceEnd [3] = this.preJobSentence[1] + this.jobSentence [jo];
			this.sentenceEnd [4] = "に なることが 出来たようです そして 一生を ";
			this.sentenceEnd [5] = this.lifeSentence [l];
			this.sentenceEnd [6] = "で 終わりました";
			this.stagingInfoBox [4] = new string[][]{
				new string[]{ this.sentenceEnd [0].Length.ToString(), "end-Power", this.sentenceEnd [1] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length).ToString(), "end-Job", this.sentenceEnd [3] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length).ToString(), "end-Life", this.sentenceEnd [5] }
			};

			j = this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length + this.sentenceEnd [5].Length + this.sentenceEnd [6].Length;
			this.stagingStatusBox [4] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 13, 0, j, 4);

			this.sentenceEndFailed [0] = "しかし 最後は ";
			this.sentenceEndFailed [1] = this.powerSentence [p];
			this.sentenceEndFailed [2] = "で ";
			this.sentenceEndFailed [3] = preJobSentence[0] + this.jobSentence [jo];
			this.sentenceEndFailed [4] = "に なることが 出来たようです そして 一生を ";
			this.sentenceEndFailed [5] = this.lifeSentence [l];
			this.sentenceEndFailed [6] = "で 終わりました";
			this.stagingInfoBox [6] = new string[][]{
				new string[]{ this.sentenceEndFailed [0].Length.ToString(), "end-Power", this.sentenceEndFailed [1] },
				new string[]{ (this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length).ToString(), "end-Job", this.sentenceEndFailed [3] },
				new string[]{ (this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length).ToString(), "end-Life", this.sentenceEndFailed [5] }
			};

			j = this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length + this.sentenceEndFailed [5].Length + this.sentenceEndFailed [6].Length;
			this.stagingStatusBox [6] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 13, 0, j, 4);
			p++;
			jo++;
			l++;
			break;
		case 2:
			this.sentenceEnd [0] = "しかし 最終的には ";
			this.sentenceEnd [1] = this.preJobSentence[1] + this.jobSentence [jo];
			this.sentenceEnd [2] = "に なることが 出来たようです そして ";
			this.sentenceEnd [3] = this.placeSentence [pl];
			this.sentenceEnd [4] = "で ";
			this.sentenceEnd [5] = this.lifeSentence [l];
			this.sentenceEnd [6] = "を 過ごして 一生を 終えました";
			this.stagingInfoBox [4] = new string[][]{
				new string[]{ this.sentenceEnd [0].Length.ToString(), "end-Job", this.sentenceEnd [1] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length).ToString(), "end-Place", this.sentenceEnd [3] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length).ToString(), "end-Life", this.sentenceEnd [5] }
			};

			j = this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length + this.sentenceEnd [5].Length + this.sentenceEnd [6].Length;
			this.stagingStatusBox [4] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 12, 0, j, 4);

			this.sentenceEndFailed [0] = "しかし 最終的には ";
			this.sentenceEndFailed [1] = this.preJobSentence[0] + this.jobSentence [jo];
			this.sentenceEndFailed [2] = "に なることが 出来たようです そして ";
			this.sentenceEndFailed [3] = this.placeSentence [pl];
			this.sentenceEndFailed [4] = "で ";
			this.sentenceEndFailed [5] = this.lifeSentence [l];
			this.sentenceEndFailed [6] = "を 過ごして 一生を 終えました";
			this.stagingInfoBox [6] = new string[][]{
				new string[]{ this.sentenceEndFailed [0].Length.ToString(), "end-Job", this.sentenceEndFailed [1] },
				new string[]{ (this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length).ToString(), "end-Place", this.sentenceEndFailed [3] },
				new string[]{ (this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length).ToString(), "end-Life", this.sentenceEndFailed [5] }
			};

			j = this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length + this.sentenceEndFailed [5].Length + this.sentenceEndFailed [6].Length;
			this.stagingStatusBox [6] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 12, 0, j, 4);

			jo++;
			pl++;
			l++;
			break;
		case 3:
			// This ending has nine parts, so both arrays are replaced by larger ones. Its first
			// cue carries the enemy and the power phrase together.
			this.sentenceEnd = new string[9];
			this.sentenceEnd [0] = "しかし最後は ";
			this.sentenceEnd [1] = this.enemySentence [e];
			this.sentenceEnd [2] = "を ";
			this.sentenceEnd [3] = this.powerSentence [p];
			this.sentenceEnd [4] = "で 跳ね除けて ";
			this.sentenceEnd [5] = this.preJobSentence[1] + this.jobSentence [jo];
			this.sentenceEnd [6] = "に なることが 出来ました そして 一生を ";
			this.sentenceEnd [7] = this.lifeSentence [l];
			this.sentenceEnd [8] = "で 終わりました";
			this.stagingInfoBox [4] = new string[][]{
				new string[]{ this.sentenceEnd [0].Length.ToString(), "end-Except", this.sentenceEnd [1], this.sentenceEnd [3] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length ).ToString(), "end-Job", this.sentenceEnd [5] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length + this.sentenceEnd [5].Length + this.sentenceEnd [6].Length).ToString(), "end-Life", this.sentenceEnd [7] }
			};

			j = this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length + this.sentenceEnd [5].Length + this.sentenceEnd [6].Length + this.sentenceEnd [7].Length + this.sentenceEnd [8].Length;
			this.stagingStatusBox [4] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 11, 0, j, 4);
			this.sentenceEndFailed = new string[9];
			this.sentenceEndFailed [0] = "しかし最後は ";
			this.sentenceEndFailed [1] = this.enemySentence [e];
			this.sentenceEndFailed [2] = "を ";
			this.sentenceEndFailed [3] = this.powerSentence [p];
			this.sentenceEndFailed [4] = "で 跳ね除けて ";
			this.sentenceEndFailed [5] = preJobSentence[0] + this.jobSentence [jo];
			this.sentenceEndFailed [6] = "に なることが 出来ました そして 一生を ";
			this.sentenceEndFailed [7] = this.lifeSentence [l];
			this.sentenceEndFailed [8] = "で 終わりました";
			this.stagingInfoBox [6] = new string[][]{
				new string[]{ this.sentenceEndFailed [0].Length.ToString(), "end-Except", this.sentenceEndFailed [1], this.sentenceEndFailed [3] },
				new string[]{ (this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length ).ToString(), "end-Job", this.sentenceEndFailed [5] },
				new string[]{ (this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length + this.sentenceEndFailed [5].Length + this.sentenceEndFailed [6].Length).ToString(), "end-Life", this.sentenceEndFailed [7] }
			};

			j = this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length + this.sentenceEndFailed [5].Length + this.sentenceEndFailed [6].Length + this.sentenceEndFailed [7].Length + this.sentenceEndFailed [8].Length;
			this.stagingStatusBox [6] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 11, 0, j, 4);
			e++;
			p++;
			jo++;
			l++;
			break;
		case 4:
			this.sentenceEnd [0] = "そして それからも ";
			this.sentenceEnd [1] = this.enemySentence [e];
			this.sentenceEnd [2] = "に 抵抗し続けた所 いつのまにか ";
			this.sentenceEnd [3] = this.preJobSentence[1] + this.jobSentence [jo];
			this.sentenceEnd [4] = "に なることが 出来たようです その後は ";
			this.sentenceEnd [5] = this.lifeSentence [l];
			this.sentenceEnd [6] = "を 送り 一生を 終えました";
			this.stagingInfoBox [4] = new string[][]{
				new string[]{ this.sentenceEnd [0].Length.ToString(), "end-Resistance", this.sentenceEnd [1] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length).ToString(), "end-Job", this.sentenceEnd [3] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length).ToString(), "end-Life", this.sentenceEnd [5] }
			};

			j = this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length + this.sentenceEnd [3].Length + this.sentenceEnd [4].Length + this.sentenceEnd [5].Length + this.sentenceEnd [6].Length;
			this.stagingStatusBox [4] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 10, 0, j, 4);

			this.sentenceEndFailed [0] = "そして それからも ";
			this.sentenceEndFailed [1] = this.enemySentence [e];
			this.sentenceEndFailed [2] = "に 抵抗し続けた所 いつのまにか ";
			this.sentenceEndFailed [3] = this.preJobSentence[0] + this.jobSentence [jo];
			this.sentenceEndFailed [4] = "に なることが 出来たようです その後は ";
			this.sentenceEndFailed [5] = this.lifeSentence [l];
			this.sentenceEndFailed [6] = "を 送り 一生を 終えました";
			this.stagingInfoBox [6] = new string[][]{
				new string[]{ this.sentenceEndFailed [0].Length.ToString(), "end-Resistance", this.sentenceEndFailed [1] },
				new string[]{ (this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length).ToString(), "end-Job", this.sentenceEndFailed [3] },
				new string[]{ (this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length).ToString(), "end-Life", this.sentenceEndFailed [5] }
			};

			j = this.sentenceEndFailed [0].Length + this.sentenceEndFailed [1].Length + this.sentenceEndFailed [2].Length + this.sentenceEndFailed [3].Length + this.sentenceEndFailed [4].Length + this.sentenceEndFailed [5].Length + this.sentenceEndFailed [6].Length;
			this.stagingStatusBox [6] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 10, 0, j, 4);
			e++;
			jo++;
			l++;

			break;
		case 5:
			// The endings for special patterns 5 and 6 have no prefix and no life phrase and build
			// no failure version. The cue offsets 7 and 14 point into the fixed closing text.
			this.sentenceEnd = new string[3];
			this.sentenceEnd [0] = "そして いつか ";
			this.sentenceEnd [1] = this.jobSentence [jo];
			this.sentenceEnd [2] = "に なることを 夢見て……";
			this.stagingInfoBox [4] = new string[][]{
				new string[]{ this.sentenceEnd [0].Length.ToString(), "end-Job", this.sentenceEnd [1] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + 7).ToString(), "end-Life", "続く・・・" }
			};

			j = this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length;
			this.stagingStatusBox [4] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 10, 0, j, 4);
			jo++;
			l++;
			break;
		case 6:
			this.sentenceEnd = new string[3];
			this.sentenceEnd [0] = "しかし ";
			this.sentenceEnd [1] = this.jobSentence [jo];
			this.sentenceEnd [2] = "として その人生を まっとうしたと 伝えられています";
			this.stagingInfoBox [4] = new string[][]{
				new string[]{ this.sentenceEnd [0].Length.ToString(), "end-Job", this.sentenceEnd [1] },
				new string[]{ (this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + 14).ToString(), "end-Life", "││おしまい" }
			};

			j = this.sentenceEnd [0].Length + this.sentenceEnd [1].Length + this.sentenceEnd [2].Length;
			this.stagingStatusBox [4] = this.DecideStatusStaging(statusHash, this.jobStatusStaging[jo], 10, 0, j, 4);
			jo++;
			l++;
			break;
		}

		// Every ending has advanced jo past the job it used, so jo - 1 is the job named in the
		// story.
		CurrentState.currentJob = this.jobSentence [jo - 1];

		// Special names store fixed closing texts for patterns 5 and 6, and empty prefixes,
		// because no life phrase or pre-job prefixes were loaded.
		if (!specialName) {
			CurrentState.currentLife = this.lifeSentence [l - 1];
			CurrentState.currentPreJobBad = this.preJobSentence [0];
			CurrentState.currentPreJobGood = this.preJobSentence [1];
		} else {
			if (this.sentencePattern [4] == 5) {
				CurrentState.currentLife = "物語は続く……";
			} else if (this.sentencePattern [4] == 6) {
				CurrentState.currentLife = "――おしまい";
			} else {
				CurrentState.currentLife = this.lifeSentence [l - 1];
			}
			CurrentState.currentPreJobBad = "";
			CurrentState.currentPreJobGood = "";
		}



		// Fragments are appended to the current slot contents, which start as the empty strings in
		// sentenceBox. Null fragments add nothing in C#, so the five-element sentenceFailed stays
		// empty when slot 5 was never filled.
		foreach (string text in sentenceStart) {
			this.sentenceBox [0] = this.sentenceBox [0] + text;
		};
		foreach (string text in sentenceMiddle1) {
			this.sentenceBox [1] = this.sentenceBox [1] + text;
		};
		foreach (string text in sentenceMiddle2) {
			this.sentenceBox [2] = this.sentenceBox [2] + text;
		};
		foreach (string text in sentenceFailed) {
			this.sentenceBox [5] = this.sentenceBox [5] + text;
		};
		foreach (string text in sentenceMiddle3) {
			this.sentenceBox [3] = this.sentenceBox [3] + text;
		};
		foreach (string text in sentenceEnd) {
			this.sentenceBox [4] = this.sentenceBox [4] + text;
		};
		foreach (string text in sentenceEndFailed) {
			this.sentenceBox [6] = this.sentenceBox [6] + text;
		};


	}

	//ステータスの描写タイミング指定
	private string[][] DecideStatusStaging(string statusHash, string[][] originBox, int requiredCount, int startTime, int endTime, int sceneNumber)
	{
		//日替わりの考慮
		int decideseed = int.Parse (statusHash.Substring (sceneNumber + 1, 4)) / 13 % 29;

		//レアリティの考慮
		switch (CurrentState.spirit) {
		// Decides how many popups a scene shows and when. The seed is digits sceneNumber+1 to
		// sceneNumber+4, divided by 13, modulo 29, giving 0 to 28, and rarity raises it by up to
		// 10, so the bands below reach at most seed 38.
		case "Rare":
			decideseed++;
			break;
		case "SRare":
			decideseed = decideseed + 3;
			break;
		case "SSRare":
			decideseed = decideseed + 6;
			break;
		case "SSSRare":
			decideseed = decideseed + 10;
			break;
		default:
			break;
		}

		// Scenes 2 to 4 switch to the bonus rate when one was rolled. This covers the failure
		// slots too, since they pass 2 and 4.
		float secn = this.statusBaseCount;

		if (sceneNumber >= 2 && statusBaseBonusCount > 1) {
			secn = this.statusBaseBonusCount;
		}

		// A single digit, 0 to 9, that adds popups independently of the rate. It comes from the
		// first digit of the same window as the seed.
		int challengeStagingLightness = int.Parse (statusHash.Substring (sceneNumber + 1, 1));

		float displayStatus = 1f;
		// Example: seed 6 falls in the 0.7 band. With requiredCount 4, rate 1.0 and digit 2 that
		// gives 2.8 + 1.4 = 4.2, which rounds to 4 popups.
		if(decideseed < 3){
			displayStatus = (int)Mathf.Round(requiredCount * 0.1f * secn + challengeStagingLightness * 0.1f);
		}else if(decideseed < 10){
			displayStatus = (int)Mathf.Round(requiredCount * 0.7f * secn + challengeStagingLightness * 0.7f);
		}else if(decideseed < 20){
			displayStatus = (int)Mathf.Round(requiredCount * 1f * secn + challengeStagingLightness * 1f);
		}else if(decideseed < 26){
			displayStatus = (int)Mathf.Round(requiredCount * 1.4f * secn + challengeStagingLightness * 1.4f);
		}else if(decideseed < 28){
			displayStatus = (int)Mathf.Round(requiredCount * 2.5f * secn + challengeStagingLightness * 2.5f);
		}else if(decideseed < 29){
			displayStatus = (int)Mathf.Round(requiredCount * 6f * secn + challengeStagingLightness * 6f);
		}else if(decideseed < 30){
			displayStatus = (int)Mathf.Round(requiredCount * 8.5f * secn + challengeStagingLightness * 6f);
		}else if(decideseed < 32){
			displayStatus = (int)Mathf.Round(requiredCount * 12f * secn + challengeStagingLightness * 6f);
		}else if(decideseed < 35){
			displayStatus = (int)Mathf.Round(requiredCount * 20f * secn + challengeStagingLightness * 6f);
		}else if(decideseed < 39){
			displayStatus = (int)Mathf.Round(requiredCount * 40f * secn + challengeStagingLightness * 6f);
		}

		string[][] statusStaging;

		// The popup total is split into chunks, each chunk one entry whose amount is the chunk
		// size. A first pass only counts the chunks, so that the array can be sized before a
		// second pass fills it.
		if (displayStatus > 0) {
			int j = 0;
			int k = (int)displayStatus;
			// Stored before both passes, so that the lightweight sizing sees the same original
			// total each time and both passes produce identical chunks.
			this.MaxCountForOverPointOfLightweight = k;
			// When CountMaxOfviewStatusText is 0, OverPoint sizes chunks by what remains. Example:
			// 30 splits into three chunks of 2 (30, 28 and 26 are above 25) followed by 24 chunks
			// of 1, for 27 entries.
			while (k > 0) {
				j++;
				if (DataManager.LoadData2.CountMaxOfviewStatusText == 0) {
					k -= this.OverPoint (k);
				} else {
					k -= this.OverPointOfLightweight (k, DataManager.LoadData2.CountMaxOfviewStatusText);
				}
			}
			string[][] statusStagingMix = new string[j][];

			int l = 0; 
			int m = 0;
			int n = (int)displayStatus;
			// This repeats the first pass with the same rule, so it produces exactly j chunks. n
			// reaches 0 exactly because every chunk size is at least 1.
			while (n > 0) {
				int o;
				if (DataManager.LoadData2.CountMaxOfviewStatusText == 0) {
					o = this.OverPoint (n);
				} else {
					o = this.OverPointOfLightweight (n, DataManager.LoadData2.CountMaxOfviewStatusText);
				}

				// Trait names cycle through originBox, restarting at its first entry, so the list
				// needs at least one entry. Short lists repeat their traits across many chunks.
				statusStagingMix [m] = new string[]{ 
					originBox [l] [0],
					o.ToString()
				};
				m++;
				l++;
				if(originBox.Length == l){
					l = 0;
				}
				n -= o;
			}

			// The shuffle is unseeded, so the trait order varies between runs even for the same
			// hash.
			System.Random rand = new System.Random();
			int hh = statusStagingMix.Length;
			while (hh > 1) {
				hh--;
				int kk = rand.Next(hh + 1);
				var temp = statusStagingMix[kk];
				statusStagingMix[kk] = statusStagingMix[hh];
				statusStagingMix[hh] = temp;
			}

			statusStaging = new string[j][];
			// Chunks are spaced evenly from startTime toward endTime. Entry i gets startTime +
			// round(span / j × i). Example: span 0 to 40 with four chunks gives times 0, 10, 20
			// and 30.
			float totalTime = endTime - startTime;

			int nowTime = startTime;
			for (int i = 0; i < j; i++) {
				statusStaging[i] = new string[]{ statusStagingMix[i][0], nowTime.ToString(), statusStagingMix[i][1]};
				nowTime = (int)(startTime + Mathf.Round(totalTime / j * (i + 1)));
			}
		} else {
			// When the rate rounds the total to 0 or below, a single popup of 1 is placed at half
			// of the span, using the first trait.
			statusStaging = new string[1][];
			statusStaging [0] = new string[]{ originBox [0] [0], ((endTime - startTime) / 2).ToString() ,"1"};
		}
		return statusStaging;

	}

	/// <summary>
	/// Chunk size grows with the remaining amount, from 1 at 25 or less up to 200 above 4300. Very
	/// large totals therefore still produce a bounded number of entries.
	/// </summary>
	private int OverPoint(int i)
	{
		int n = 1;
		if (i > 4300) {
			n = 200;
		} else if (i > 2300) {
			n = 80;
		} else if (i > 1300) {
			n = 40;
		} else if (i > 800) {
			n = 20;
		} else if (i > 550) {
			n = 10;
		} else if (i > 375) {
			n = 7;
		} else if (i > 250) {
			n = 5;
		} else if (i > 150) {
			n = 4;
		} else if (i > 75) {
			n = 3;
		} else if (i > 25) {
			n = 2;
		}
		return n;
	}

	/// <summary>
	/// Here the chunk size depends on the original total compared with count. A size is used only
	/// if the total is at least count times that tier's multiple and the remaining amount can hold
	/// it. Example: count 10 and total 100 give chunks of 20, five entries.
	/// </summary>
	private int OverPointOfLightweight(int i, int count)
	{
		int n = 1;
		if (this.MaxCountForOverPointOfLightweight >= 80 * count && i >= 200) {
			n = 200;
		} else if (this.MaxCountForOverPointOfLightweight >= 40 * count && i >= 80) {
			n = 80;
		} else if (this.MaxCountForOverPointOfLightweight >= 20 * count && i >= 40) {
			n = 40;
		} else if (this.MaxCountForOverPointOfLightweight >= 10 * count && i >= 20) {
			n = 20;
		} else if (this.MaxCountForOverPointOfLightweight >= 7 * count && i >= 10) {
			n = 10;
		} else if (this.MaxCountForOverPointOfLightweight >= 5 * count && i >= 7) {
			n = 7;
		} else if (this.MaxCountForOverPointOfLightweight >= 4 * count && i >= 5) {
			n = 5;
		} else if (this.MaxCountForOverPointOfLightweight >= 3 * count && i >= 4) {
			n = 4;
		} else if (this.MaxCountForOverPointOfLightweight >= 2 * count && i >= 3) {
			n = 3;
		} else if (this.MaxCountForOverPointOfLightweight >= 1 * count && i >= 2) {
			n = 2;
		}
		return n;
	}


	//jobIdの記録
	public void writeJobIdToData(string val)
	{
		// Maps a result to one of the two columns loaded for this job: "S" picks the stronger
		// column of the pair and anything else the weaker one. Example: with pattern 2 loaded, "S"
		// records good and any other value records bad.
		string index = "bad";
		if (this.decidePreJobPattern == 0) {
			index = "bad";
			if (val == "S") {
				index = "normal";
			}
		}else if (this.decidePreJobPattern == 1) { 
			index = "normal";
			if (val == "S") {
				index = "good";
			}
		}else { 
			index = "bad";
			if (val == "S") {
				index = "good";
			}
		}

		// AlreadyJobLog entries act as three flags: bad adds 1, normal adds 2 and good adds 4.
		// Each case below sets its flag only if it is not set yet, so 5 (bad and good) becomes 7
		// after normal.
		int pre = DataManager.LoadData.AlreadyJobLog [JobId];
		// 7 means all three outcomes are recorded already, so nothing can change.
		if (pre == 7) {
			return;
		}

		// A flag that is already set leaves the entry unchanged. For example, bad with a previous
		// value of 3 matches none of its branches.
		switch (index) {
		case "bad":
			if (pre == 0) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 1;
			} else if(pre == 2) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 3;
			}else if(pre == 4) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 5;
			}else if(pre == 6) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 7;
			}
			break;
		case "normal":
			if (pre == 0) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 2;
			}else if(pre == 1) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 3;
			}else if(pre == 4) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 6;
			}else if(pre == 5) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 7;
			}
			break;
		case "good":
			if (pre == 0) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 4;
			}else if(pre == 1) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 5;
			}else if(pre == 2) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 6;
			}else if(pre == 3) {
				DataManager.LoadData.AlreadyJobLog [JobId] = 7;
			}
			break;
		}
	}

}
