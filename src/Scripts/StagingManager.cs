using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 演出時間を管理するマネージャー
/// </summary>
public class StagingManager : MonoBehaviour {


	/// <summary>
	/// The audio manager.
	/// Sourceをいじり終わるためのマネージャー
	/// </summary>
	private AudioManager audioManager;


    /// <summary>
    /// 成功/失敗ボタン
    /// </summary>
    public GameObject[] SorF_Button;


	/// <summary>
	/// The next button.
	/// 次に進むためのボタン
	/// </summary>
	public GameObject nextButton;


   	/// <summary>
	/// The name text.
	/// 自分の名前を表示するtext
	/// </summary>
	public Text nameText;


    /// <summary>
    /// The lv text.
    /// 自分のレベルを表示するtext
    /// </summary>
    public Text lvText;


    /// <summary>
    /// <para>自分が何Lvかを管理する変数</para>
    /// <para>result表示用に使用。</para>
    /// </summary>
    private int currentLv;


    /// <summary>
    /// <para>最終的な自分の能力</para>
    /// <para>result表示用に使用。</para>
    /// </summary>
    private int finalLv;


	/// <summary>
	/// The scenario.
	/// シナリオ
	/// </summary>
	public string[] scenarios;


    /// <summary>
    /// 字幕表示先のText
    /// </summary>
    [SerializeField]
    private Text subtitleText = default;


    /// <summary>
    /// <para>台詞を全て表示し終えるまでの猶予</para>
    /// <para>CSVから値を取得している</para>
    /// </summary>
    [SerializeField]
    [Range(0.001f, 0.3f)]
    private float intervalForCharacterDisplay = default;


    /// <summary>
    /// 次の文字を表示するまでの時間
    /// </summary>
    private float timeUntilDisplay = default;


    /// <summary>
    /// 前回の更新時に表示していた文字数
    /// </summary>
    private int lastUpdateCharacter = -1;


    /// <summary>
    /// <para>演出情報</para>
    /// <para>どの行で、ラベル、テキスト、何が何かを参照する時に使用</para>
    /// </summary>
    private string[][][] stagingInfoBox = new string[7][][];

    /// <summary>
    /// 現在見ている演出機能数
    /// </summary>
    private int stagingInfoCount = 0;


    /// <summary>
    /// <para>演出ステータス</para>
    /// <para>どの行で、何文字目で、何に対して何Lvかの値を参照する時に使用</para>
    /// </summary>
    private string[][][] stagingStatusBox = new string[7][][];

    /// <summary>
    /// 現在見ている演出機能数
    /// </summary>
    private int stagingStatusCount = 0;


    /// <summary>
    /// Set to "loop" by SetNextLine and to "break" once the last status entry of the current line
    /// has fired; after that, ProgressiveViewSentence tests no more thresholds for that line.
    /// </summary>
    private string stagingStatus = "loop";
    /// <summary>
    /// Typing state. The middle2-Challenge staging sets "stop", which makes the running
    /// ProgressiveViewSentence end at its next loop pass. SuccessOrFailed sets "already", a value
    /// the loop does not test, so the resumed coroutine runs to the end. Nothing sets it back to
    /// "go".
    /// </summary>
    private string stagingCoroutineState = "go";


    /// <summary>
    /// パネル出したり、閉じたりに使う変数
    /// </summary>
    private float animatePanelTime = 0.35f;


    /// <summary>
    /// SuccessOrFailedに使用する
    /// </summary>
    private string SuccessOrFailedStr;


    /// <summary>
    /// Scroll用のパネル
    /// </summary>
    public GameObject effectPanel;


    /// <summary>
    /// <para>Scroll用の変数</para>
    /// <para>Canvasの座標を書き換えるのに使用</para>
    /// </summary>
    private RectTransform effectPanelRectTransform;


    /// <summary>
    /// The test canvas.
    /// 毎回Objectsにアタッチして再描画しないように一旦集約
    /// </summary>
    public Canvas testCanvas;

    /// <summary>
    /// <para>一旦、演出時のchrを保存</para>
    /// <para>次回表示時に削除するために必要</para>
    /// </summary>
    private GameObject chrIns;
	/// <summary>
	/// Character prefabs: CreateChr picks chrBaby, chrMini, chrNormal or chrBig by line index, and
	/// chrParent is spawned by the start-Brother and start-Parent stagings. The nonChr prefabs are
	/// props that staging instantiates at the root rather than under a canvas.
	/// </summary>
	public GameObject chrBaby;
	public GameObject chrMini;
	public GameObject chrNormal;
	public GameObject chrBig;
	public GameObject chrParent;
	public GameObject nonChrPlaceCylinder;
	public GameObject nonChrDreamPlaceCube;
	public GameObject nonChrEnemySphereWrap;
	public GameObject nonChrPowerCube;

	/// <summary>
	/// UI prefabs instantiated by the staging cases with the matching label prefix; each copy is
	/// parented under testCanvas and grown from zero scale.
	/// </summary>
	public GameObject startMegaphonePanel;
	public GameObject startSelfNamePanel;
	public GameObject startParentNamePanel;
	public GameObject startBalloonHekomiPanel;
	public GameObject startPlaceNamePanel;

	public GameObject middle1MegaphonePanel;
	public GameObject middle1DreamPlacePanel;
	public GameObject middle1SelfNamePanel;
	public GameObject middle1BalloonTuyomePanel;
	public GameObject middle1EnemyNamePanel;
	public GameObject middle1BalloonSouzouPanel;

	public GameObject middle2BalloonKidukiPanel;
	public GameObject middle2ChallengeText;
	public GameObject middle2EnemyNamePanel;
	public GameObject middle2MegaphoneMaketaPanel;
	public GameObject middle2MegaphonePanel;
	public GameObject middle2MegaphoneThanksPanel;
	public GameObject middle2PowerPanel;
	public GameObject middle2SuccessText;

	public GameObject middle3BalloonKidukiPanel;
	public GameObject middle3BalloonSouzouPanel;
	public GameObject middle3DreamPlacePanel;
	public GameObject middle3EnemyNamePanel;
	public GameObject middle3MegaphoneTatakauPanel;
	public GameObject middle3PlaceNamePanel;
	public GameObject middle3PowerPanel;
	public GameObject middle3SasageruImg;

	public GameObject endCongratulationWrap;
	public GameObject endEnemyNamePanel;
	public GameObject endLifePanel;
	public GameObject endMegaphoneTatakauPanel;
	public GameObject endPlaceNamePanel;
	public GameObject endPowerPanel;
	public GameObject endTeikouImg;

	/// <summary>
	/// Prefab for the "+N" pop-ups made by PlusStatusCoroutine, which parents each copy under
	/// statusTextParent.
	/// </summary>
	public GameObject statusText;
	public Canvas statusTextParent;

	private static Dictionary<string, int> ga;


    // ボタンの表示をコントロールするためのハッシュ値
    private bool buttonHash = true;


    // 現在、何行目を読んでいるか把握するための変数
    private int currentLine = -1;

    // 現在の台詞内容
    private string currentText = string.Empty;

    // 前の台詞内容
    private string currentTextSpace = string.Empty;

    // 台詞の表示を開始した時刻
    private float timeElapsed = 1f;


    // 挑戦を消して欲しい時に使う
    private event System.Action destroyChallengeTextCallBackMethod;





    /// <summary>
    /// Hides the next button and both choice buttons until ProgressiveViewSentence or the
    /// middle2-Challenge staging shows them. The lookup needs a scene object named AudioSource, and
    /// later methods use audioManager without a check, so InitializeScenarios must run after Start.
    /// </summary>
    private void Start() {

		audioManager = GameObject.Find("AudioSource").GetComponent<AudioManager>();
		
		nextButton.SetActive(false);
        SorF_Button[0].SetActive(false);
        SorF_Button[1].SetActive(false);

        effectPanelRectTransform = effectPanel.GetComponent<RectTransform>();
    }


    public void InitializeScenarios(string[] sentenceBox, string[][][] originStagingInfoBox, string[][][] originStagingStatusBox, string name, bool originButtonHash) {
		audioManager.StartRoadBGM();

        // Seconds per character, read from the loaded data; the Inspector Range attribute does not
        // clamp a value assigned in code.
        intervalForCharacterDisplay = DataManager.LoadData.intervalForCharacterDisplay;

		// initialize
		nameText.text = name;
		lvText.text = "Lv0";
        buttonHash = originButtonHash;

		// initialize text、データの取得
		scenarios = sentenceBox;
		stagingInfoBox = originStagingInfoBox;
		stagingStatusBox = originStagingStatusBox;

		// activeceronして、文章表示
        SetNextLine();
        // restartCount 0 makes the coroutine play the panel slide and spawn this line's character
        // before typing starts.
        StartCoroutine(ProgressiveViewSentence(0));
	}

    /// <summary>
    /// 変数を初期化する
    /// </summary>
    private void SetNextLine() {
        currentLine++;
        currentText = scenarios[currentLine];
        // The mask must be rebuilt for every new text, because ProgressiveViewSentence cuts the
        // text and the mask at the same index.
        FillCurrentText(currentText);
        // Using -1 rather than 0 lets the first frame, whose count is 0, still redraw and test
        // entries placed at position 0.
        lastUpdateCharacter = -1;
        // Both entry cursors go back to the first entry of the new line's info and status rows.
        stagingInfoCount = 0;
        stagingStatusCount = 0;
        stagingStatus = "loop";
    }

    /// <summary>
    /// Builds the padding that stands in for the characters not yet revealed, so the hidden tail
    /// still takes up space in the Text while typing.
    /// </summary>
    private void FillCurrentText(string val) {
        // ASCII letters and digits become half-width spaces first; the result keeps the length of
        // val, one character per character.
        this.currentTextSpace = Regex.Replace(val, "[0-9a-zA-Z]", " ");
        // Every remaining non-space character becomes a full-width space (U+3000), while existing
        // half-width spaces stay as they are. For example, "Lv5あ" gives three half-width spaces
        // followed by one full-width space.
        this.currentTextSpace = Regex.Replace(this.currentTextSpace, "[^ ]", "　");
    }


    /// <summary>
    /// To the next.
    /// </summary>
    public void PushButton() {

		// Hidden at once so it cannot be pressed again before ProgressiveViewSentence shows it at
		// the end of the next line.
		nextButton.SetActive(false);

		// 文章をまだ置けるんだったら
		if(currentLine < 4) {

            SetNextLine();
            StartCoroutine(ProgressiveViewSentence(0));

        } else {

			StartCoroutine(EndStagingCoroutine());

        }
	}


	/// <summary>
	/// 自信を持って挑戦するボタンが押された時の処理
	/// </summary>
	public void PushRestartButton() {
        // buttonHash decides whether this button is the success choice. PushFaildRestartButton
        // passes the opposite value, so exactly one of the two buttons succeeds.
        SuccessOrFailed(buttonHash);
    }


    /// <summary>
	/// 自信はあまり無いから挑戦するボタンが押された時の処理
	/// </summary>
	public void PushFaildRestartButton() {
        // The inverse of PushRestartButton: when buttonHash is true this button fails, and when it
        // is false it succeeds.
        if(buttonHash) {
            SuccessOrFailed(false);
        } else {
            SuccessOrFailed(true);
        }
	}


	/// <summary>
	/// 成功か失敗かの処理をする。
	/// </summary>
	private void SuccessOrFailed(bool val) {

        // 中断させる
        stagingCoroutineState = "already";
        // Blanks the 挑戦 text through the callback assigned by the middle2-Challenge staging, so
        // that staging must have run before either choice button is pressed.
        destroyChallengeTextCallBackMethod();

        if(val) {

            // 成功時
			audioManager.Challenge(2);

            // SuccessOrFailedStr is later passed to writeJobIdToData when the scene ends.
            SuccessOrFailedStr = "S";

            // ステータスのアニメーションとボタンが消えるので、クリックイベントを発火させる。
            StartCoroutine(ProgressiveViewSentence(lastUpdateCharacter - 1));
            // The coroutine started just before resumes typing with restartCount one below the
            // last shown count, skipping the panel slide. For example, with 12 characters shown it
            // restarts from 11, and its first redraw comes once the count reaches 13. The info and
            // status cursors keep their positions.
            CalculatesFinalLv();
            // Combines CurrentState.currentPreJobGood with the current job through "+"; the
            // failure branch does the same with currentPreJobBad.
            CurrentState.currentJob = CurrentState.currentPreJobGood + CurrentState.currentJob;
			// Both choice buttons are hidden on either outcome.
			SorF_Button[0].SetActive(false);
			SorF_Button[1].SetActive(false);
			// Shows 成功 while the resumed typing runs in parallel.
			StartCoroutine(staging("middle2-Success", "成功"));

        } else {

			//　失敗時
			audioManager.Challenge(3);

            SuccessOrFailedStr = "F";
            // SuccessOrFailedの処理をするために、配列を差し替える。
            currentText = scenarios[5];
            // The failure text scenarios[5] replaces the line being typed, and its mask is rebuilt
            // because the resumed coroutine keeps indexing both strings from the current count.
            FillCurrentText(currentText);

            scenarios[4] = scenarios[6];
            stagingInfoBox[2] = stagingInfoBox[5];
            stagingStatusBox[2] = stagingStatusBox[5];

            stagingInfoBox[4] = stagingInfoBox[6];
            stagingStatusBox[4] = stagingStatusBox[6];

            CurrentState.resultText = scenarios[0] + scenarios[1] + scenarios[5] + scenarios[3] + scenarios[6];

            // ステータスのアニメーションとボタンが消えるので、クリックイベントを発火させる。
            StartCoroutine(ProgressiveViewSentence(lastUpdateCharacter - 1));
            CalculatesFinalLv();
            CurrentState.currentJob = CurrentState.currentPreJobBad + CurrentState.currentJob;
            SorF_Button[0].SetActive(false);
			SorF_Button[1].SetActive(false);
			StartCoroutine(staging("middle2-Failure", "失敗"));
        }
	}


    ///<summary>
    /// 最終レベルを計算する
    /// </summary>
    private void CalculatesFinalLv() {
        // ステータス = レベルなので、すべて足し合わせる
        for(int i = 0;i < 5 ;i++) {
            foreach(string[] j in stagingStatusBox[i]) {
                finalLv += int.Parse(j[2]);
            }
        }

    }


	/// <summary>
	/// 台詞を徐々に表示する処理
	/// </summary>
	/// <returns>The view sentence.</returns>
    /// <param name="restartCount">
        /// <para>アニメーションの再開位置、ステータスの取得に戻るため、</para>
        /// <para>ステータスが増えるごとに、再起動カウントが増える。</para>
    /// </param>
	private IEnumerator ProgressiveViewSentence(int restartCount) {


		// 0文字目なら、演出を出す
		if(restartCount == 0) {

			// 先にパネルアニメーションを挟む
			animatePanelBetweenSection(0f,Screen.width * -2);
			// The slide is split into two halves of animatePanelTime each. The wait lets the first
			// half, from 0 to -2 screen widths, finish before the old objects are removed and the
			// new character is created.
			yield return new WaitForSeconds(animatePanelTime);


			// On the first line chrIns is null and nothing is removed. On later lines the previous
			// character and every object tagged StagingObj are destroyed, so only props carrying
			// that tag are cleared between lines.
			if(chrIns) {
				Destroy(chrIns);

				GameObject[] stagingObjs = GameObject.FindGameObjectsWithTag("StagingObj");

				foreach (GameObject stagingObj in stagingObjs)
				{
					Destroy(stagingObj);
				}
			}

			// The prefab depends on the line index; see CreateChr.
			chrIns = CreateChr (currentLine);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 chrPosition = chrIns.transform.localPosition;
			// Moves the character's depth with the aspect ratio: z = -53.8 + 4.6 × width / height.
			// That gives about -51.21 at 1080×1920 and about -45.62 at 1920×1080.
			chrPosition.z = -53.8f - (-4.6f) * ((float)Screen.width / Screen.height);
			chrIns.transform.localPosition = chrPosition;


			// Second half of the slide, from -2 to -4 screen widths, after the new character is in
			// place.
			animatePanelBetweenSection(Screen.width * -2,Screen.width * -4);
			yield return new WaitForSeconds(animatePanelTime);
		}

        // 秒数cc変換
        timeUntilDisplay = currentText.Length * intervalForCharacterDisplay;

        // Total typing time is length × intervalForCharacterDisplay, so 20 characters at 0.05 s
        // take 1 s. timeElapsed marks the start, so a restarted run counts from zero again and
        // relies on restartCount for its offset.
        timeElapsed = Time.time;

		// Runs once per frame until every character is shown. The count is capped at the length,
		// so lastUpdateCharacter always reaches it.
		while(currentText.Length > lastUpdateCharacter) {

			// 演出を止める
			if(stagingCoroutineState == "stop") yield break;

            // 経過時間に応じて、1文字ずつ増やす
            int displayCharacterCount = Mathf.Min((int)(Mathf.Clamp01((Time.time - timeElapsed) / timeUntilDisplay) * currentText.Length) + restartCount, currentText.Length);

            // 文字数の変更があれば、Textコンポーネントの表示文字数を更新
            if (displayCharacterCount > lastUpdateCharacter) {
                
                // Count = floor(clamp01(elapsed / total) × length) + restartCount, capped at the
                // length. With 20 characters over 1 s and restartCount 0, 0.37 s gives 7. The
                // shown part is joined to the mask's tail, so the displayed string always keeps
                // the full length.
                string text1 = currentText.Substring(0, displayCharacterCount);
				string text2 = currentTextSpace.Substring(displayCharacterCount);
				subtitleText.text = text1 + text2;

                // 文字数を更新
                lastUpdateCharacter = displayCharacterCount;


				// 特定時に表示される。
				if(displayCharacterCount.ToString() == stagingInfoBox[currentLine][stagingInfoCount][0] && stagingInfoBox[currentLine][stagingInfoCount][1] != "stop") {
					// ラベル名を取得
					string labelName = stagingInfoBox[currentLine][stagingInfoCount][1];

					// 文章にあたるものを取得
					string mainWord = stagingInfoBox[currentLine][stagingInfoCount][2];

					// 文章にあたるもの(2つ目)を取得（なかったら空文を代入）
					string subWord = null;
					// Info entry layout: field 0 is the character position as text, 1 the staging
					// label, 2 the main word, and an optional 3 the second word. An entry fires
					// only on a frame whose new count equals field 0 exactly, and a "stop" label
					// never fires.
					if(stagingInfoBox[currentLine][stagingInfoCount].Length >= 4) {
						subWord = stagingInfoBox[currentLine][stagingInfoCount][3];
					}

					// Started as a separate coroutine, so the staging animation runs alongside the
					// typing.
					StartCoroutine(staging (labelName, mainWord, subWord));

					// The cursor moves on only after an entry fires and then stays on the last
					// entry. The count only grows within a run, so that last entry cannot fire
					// twice.
					if(stagingInfoBox[currentLine].Length - 1 != stagingInfoCount) {
						stagingInfoCount++;
					}
				}


				// 特定時にステータスの増減が起こる
				if (displayCharacterCount >= int.Parse(stagingStatusBox[currentLine][stagingStatusCount][1]) && stagingStatus == "loop") {

                    // Status entry layout: field 0 is the status key, 1 the character threshold
                    // and 2 the amount. Once the count reaches the current threshold, the loop
                    // fires that entry and each following one whose threshold is also reached, in
                    // row order. For example, with thresholds 3, 3 and 8, the first two fire
                    // together at count 3, the third fires at 8, and stagingStatus then becomes
                    // break.
                    do {
                        // Each entry gets its own pop-up coroutine, and the level rises only when
                        // that pop-up finishes.
                        StartCoroutine(PlusStatusCoroutine(stagingStatusBox[currentLine][stagingStatusCount]));

						if(stagingStatusBox[currentLine].Length - 1 != stagingStatusCount) {
							stagingStatusCount++;
						} else {
							// Marks the row as finished. The break then leaves the loop before its
							// condition re-reads the same last entry and fires it again.
							stagingStatus = "break";
							break;
						}

					} while (displayCharacterCount >= int.Parse(stagingStatusBox[currentLine][stagingStatusCount][1]));
					
				} 
            }

			// 1フレーム待機する
			yield return null;
		}


        // 文字をすべて表示し終えると、nextButton表示
        if(DataManager.LoadData.mustPushNextButton) {

			// mustPushNextButton from the loaded data selects manual advance through PushButton,
			// and SetAsLastSibling draws the button above its siblings. A run that ended on "stop"
			// never gets here, so only the resumed run advances.
			nextButton.SetActive(true);
			nextButton.transform.SetAsLastSibling();

		} else if(currentLine < 4) {

			// Auto-advance waits one panel time, then starts the next line with a fresh slide.
			yield return new WaitForSeconds(animatePanelTime);
			SetNextLine();
			StartCoroutine(ProgressiveViewSentence(0));

		} else {

			yield return new WaitForSeconds(1f);
			StartCoroutine(EndStagingCoroutine());
		}
	}


	/// <summary>
	/// すべての演出が終わったら、ステータスを適用して、エンディングシーンに遷移する
	/// </summary>
	/// <returns>The staging coroutine.</returns>
	private IEnumerator EndStagingCoroutine() {

		// Passes "S" or "F", as set by SuccessOrFailed, to the SentenceManager on this same
		// GameObject.
		GetComponent<SentenceManager>().writeJobIdToData(SuccessOrFailedStr);

		// SaveTimingでMainManagerになる前に上書きするため、インスタンスを取得
		var mainManager = GameObject.Find ("MainManager").GetComponent<MainManager>();


		// Fades the audio, starts MainManager's own panel slide and then waits 1 s.
		audioManager.WhiteOut(2);

		// 次回シーン遷移して評価が出るまで時間を用意する必要があるため
		mainManager.animatePanelBetweenSection(0f,Screen.width * -2);
		yield return new WaitForSeconds(1f);

		// ここから遷移後
		CurrentState.currentLv = currentLv;

		// currentLv, the sum of the finished pop-ups, is stored in CurrentState just before this.
		// SceneManager.LoadScene completes in a later frame, so ViewResult and the return slide
		// below run on the MainManager found earlier, before the scene switches.
		SceneManager.LoadScene("Main");
		mainManager.ViewResult();
        mainManager.animatePanelBetweenSection(Screen.width * -2, Screen.width * -4);
    }

	/// <summary>
	/// パネルアニメーション
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	private void animatePanelBetweenSection(float from, float to) {
		// iTween tweens a float from "from" to "to" linearly over animatePanelTime and sends each
		// value to OnUpdateEffectPanelPositionX by method name, so that string must match the
		// method. Callers wait the same animatePanelTime to let the tween finish.
		iTween.ValueTo(gameObject, iTween.Hash("from", from, "to", to, "time", animatePanelTime, "easeType", iTween.EaseType.linear, "onupdate", "OnUpdateEffectPanelPositionX"));
	}

    /// <summary>
    /// onupdate用、そのままだとコルーチンができないので、メソッド化
    /// </summary>
    /// <param name="val">Value.</param>
    private void OnUpdateEffectPanelPositionX(float val) {
		// Only x of the effect panel's anchored position moves; y is held at 0.
		effectPanelRectTransform.anchoredPosition = new Vector2(val, 0f);
	}


	/// <summary>
	/// Creates the chr.
	/// switch文でChrのPrefabを見る
	/// </summary>
	/// <returns>The chr.</returns>
	/// <param name="chrNumber">Chr number.</param>
	private GameObject CreateChr(int chrNumber) {

		switch (chrNumber) {

		case 0:
			return Instantiate(chrBaby);
		case 1:
			return Instantiate(chrMini);
		case 2:
			return Instantiate(chrNormal);
		case 3:
			return Instantiate(chrNormal);
		case 4:
			return Instantiate (chrBig);
		default:
			return Instantiate(chrBaby);

		}

	}


	/// <summary>
	/// stagingを選択して、演出を見る
	/// </summary>
	/// <returns>The staging.</returns>
	/// <param name="labelName">Label name.</param>
	/// <param name="mainWord">Main word.</param>
	/// <param name="subWord">Sub word.</param>
	private IEnumerator staging(string labelName, string mainWord, string subWord = null) {

		// Started from ProgressiveViewSentence for info entries and from SuccessOrFailed for the
		// result label; labels not listed do nothing. Most cases play a sound, grow an object from
		// zero scale over 0.5 s, then wait 0.5 s so the next object appears after it. UI copies
		// use SetParent with worldPositionStays false, so they keep their prefab layout inside
		// testCanvas. 3D props stay at the root and get a z based on the aspect ratio.
		switch (labelName) {

		case "start-Megaphone":

			//　音を出す
			audioManager.Staging(3);

			var startMegaphonePanelInsInstance = Instantiate(startMegaphonePanel);
			startMegaphonePanelInsInstance.transform.SetParent(testCanvas.transform, false);
			startMegaphonePanelInsInstance.GetComponentInChildren<Text>().text = mainWord;
			iTween.ScaleFrom(startMegaphonePanelInsInstance, Vector3.zero, 0.5f);

			break;

		case "start-Brother":

            // 音を出す
            audioManager.Staging(2);

			// chrIns生成
			var chrBrotherIns = Instantiate (chrParent);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 chrBrotherInsPosition = chrBrotherIns.transform.localPosition;
			// Same aspect-based depth with other constants: z = 9 - 5.13 × width / height, about
			// 6.11 at 1080×1920.
			chrBrotherInsPosition.z = 9f - (5.13f) * ((float)Screen.width / Screen.height);
			chrBrotherIns.transform.localPosition = chrBrotherInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(chrBrotherIns.transform.FindChild("test_car_base2_big").gameObject, Vector3.zero, 0.5f);
			// Only the child named test_car_base2_big is grown, so the chrParent prefab needs that
			// child. The wait lets it finish before the name panels appear.
			yield return new WaitForSeconds (0.5f);


			// 名前Panel
			var brotherParentNamePanelIns = Instantiate(startParentNamePanel);
			brotherParentNamePanelIns.transform.SetParent(testCanvas.transform, false);
			// ConvertTategaki turns mainWord into one character per line for the vertical panel.
			brotherParentNamePanelIns.GetComponentInChildren<Text>().text = ConvertTategaki(mainWord);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(brotherParentNamePanelIns, Vector3.zero, 0.5f);


            // 自分の名前
            var startBrSelfNamePanelIns = Instantiate(startSelfNamePanel);
			startBrSelfNamePanelIns.transform.SetParent(testCanvas.transform, false);
			// The self-name panel shows 兄 and 弟 on two lines, not the entry's words.
			startBrSelfNamePanelIns.GetComponentInChildren<Text>().text = "兄" + System.Environment.NewLine + "弟";

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(startBrSelfNamePanelIns, Vector3.zero, 0.5f);


			yield return new WaitForSeconds (0.5f);

            // 音を出す
            audioManager.Staging(1);

            // 吹き出し
            var balloonBrotherHekomiPanelIns = Instantiate(startBalloonHekomiPanel);
			balloonBrotherHekomiPanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(balloonBrotherHekomiPanelIns, Vector3.zero, 0.5f);


			break;

		case "start-Parent":

			// 音を出す
			audioManager.Staging(2);

			// chrIns生成
			var chrParentIns = Instantiate (chrParent);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 chrParentInsPosition = chrParentIns.transform.localPosition;
			chrParentInsPosition.z = 9f - (5.13f) * ((float)Screen.width / Screen.height);
			chrParentIns.transform.localPosition = chrParentInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(chrParentIns.transform.FindChild("test_car_base2_big").gameObject, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);

			// 名前Panel
			var parentNamePanelIns = Instantiate(startParentNamePanel);
			parentNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(parentNamePanelIns, Vector3.zero, 0.5f);
			// The text is set in the same frame as ScaleFrom, so the order has no visible effect.
			// The self-name panel below keeps its prefab text.
			parentNamePanelIns.GetComponentInChildren<Text>().text = ConvertTategaki(mainWord);

			// 自分の名前
			var startPaSelfNamePanelIns = Instantiate(startSelfNamePanel);
			startPaSelfNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(startPaSelfNamePanelIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);

			// 音を出す
			audioManager.Staging(1);

			// 吹き出し
			var parentBalloonHekomiPanelIns = Instantiate(startBalloonHekomiPanel);
			parentBalloonHekomiPanelIns.transform.SetParent(testCanvas.transform, false);
			// The balloon text is fixed in this case rather than taken from the entry.
			parentBalloonHekomiPanelIns.GetComponentInChildren<Text>().text = "父です";

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(parentBalloonHekomiPanelIns, Vector3.zero, 0.5f);

			break;

		case "start-Place":

			// 音を出す
			audioManager.Staging(2);

			// chrIns生成
			var placeIns = Instantiate(nonChrPlaceCylinder);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(placeIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var placeNamePanelIns = Instantiate(startPlaceNamePanel);
			placeNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(placeNamePanelIns, Vector3.zero, 0.5f);
			placeNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			break;



		case "middle1-SelfName":

			var middle1SelfNamePanelIns = Instantiate(middle1SelfNamePanel);
			middle1SelfNamePanelIns.transform.SetParent(testCanvas.transform, false);
			middle1SelfNamePanelIns.GetComponentInChildren<Text>().text = ConvertTategaki(mainWord);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle1SelfNamePanelIns, Vector3.zero, 0.5f);

			break;


		case "middle1-Said":

			// 音を出す
			audioManager.Staging (1);

			// 吹き出し
			var middle1SaidBalloonInstance = Instantiate(middle1BalloonTuyomePanel);
			middle1SaidBalloonInstance.transform.SetParent(testCanvas.transform, false);
			middle1SaidBalloonInstance.GetComponentInChildren<Text>().text = mainWord;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle1SaidBalloonInstance, Vector3.zero, 0.5f);

			break;

		case "middle1-DreamPlace":

			// 音を出す
			audioManager.Staging(2);

			var middle1DreamPlaceIns = Instantiate(nonChrDreamPlaceCube);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 middle1DreamPlaceInsPosition = middle1DreamPlaceIns.transform.localPosition;
			// z = -48.7 - 6.3 × width / height, about -52.24 at 1080×1920; middle3-Devote uses the
			// same constants for this prop.
			middle1DreamPlaceInsPosition.z = -48.7f - (6.3f) * ((float)Screen.width / Screen.height);
			middle1DreamPlaceIns.transform.localPosition = middle1DreamPlaceInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle1DreamPlaceIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var middle1PlaceNamePanelIns = Instantiate(middle1DreamPlacePanel);
			middle1PlaceNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle1PlaceNamePanelIns, Vector3.zero, 0.5f);
			middle1PlaceNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			// 音を出す
			yield return new WaitForSeconds (0.5f);
			audioManager.Staging (1);

			// 吹き出し
			var middle1SouzouIns = Instantiate(middle1BalloonSouzouPanel);
			middle1SouzouIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle1SouzouIns, Vector3.zero, 0.5f);

			break;


		case "middle1-Enemy":

			// 音を出す
			audioManager.Staging(2);

			var middle1EnemyIns = Instantiate(nonChrEnemySphereWrap);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 middle1EnemyInsPosition = middle1EnemyIns.transform.localPosition;
			// z = -52.3 - 6.8 × width / height, about -56.13 at 1080×1920; every enemy spawn in
			// this method uses these constants.
			middle1EnemyInsPosition.z = -52.3f - (6.8f) * ((float)Screen.width / Screen.height);
			middle1EnemyIns.transform.localPosition = middle1EnemyInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle1EnemyIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var middle1EnemyNamePanelIns = Instantiate(middle1EnemyNamePanel);
			middle1EnemyNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle1EnemyNamePanelIns, Vector3.zero, 0.5f);
			middle1EnemyNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(3);

			var middle1MegaphoneIns = Instantiate(middle1MegaphonePanel);
			middle1MegaphoneIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle1MegaphoneIns, Vector3.zero, 0.5f);

			break;


		case "middle2-Challenge":

            // Freezes typing: the running ProgressiveViewSentence ends at its next loop pass, and
            // the subtitle stays as it is until a choice button resumes it.
            stagingCoroutineState = "stop";

            // 音を出す
            audioManager.Challenge(1);

			var middle2ChallengeTextInstance = Instantiate(middle2ChallengeText);
			middle2ChallengeTextInstance.GetComponentInChildren<Text>().text = "挑戦";
			middle2ChallengeTextInstance.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2ChallengeTextInstance, Vector3.zero, 0.5f);


			// 挑戦の表示を消す
			destroyChallengeTextCallBackMethod = () => {
				// The lambda captures this challenge instance, and SuccessOrFailed calls it to
				// blank the text. Assigning with = replaces any earlier handler.
				if(middle2ChallengeTextInstance.activeSelf) {
					middle2ChallengeTextInstance.GetComponentInChildren<Text>().text = string.Empty;
                }
            };


            // 自信が無くて、挑戦するボタンと自信ないが挑戦するボタンを表示する
            SorF_Button[0].SetActive(true);
			// Both choice buttons are shown together; which one succeeds depends on buttonHash.
			SorF_Button[1].SetActive(true);


            //　変数の中身を入れ替えるかどうかが衝突する可能性がある為、2つの変数を使用する。
            int rand1 = Mathf.RoundToInt(currentLv % 13);
			int rand2 = Mathf.RoundToInt(currentLv / 3 % 13);

            // Label indexes come from the current level with integer arithmetic: currentLv % 13
            // and (currentLv / 3) % 13. Level 20 picks 7 and 6, and level 0 picks 0 for both. TEXT
            // therefore needs at least 13 entries. currentLv leaves out pop-ups still in flight.
            SorF_Button[0].GetComponentInChildren<Text>().text = ConstBalloon.Fight.TEXT[rand1];
            SorF_Button[1].GetComponentInChildren<Text>().text = ConstBalloon.Fight.TEXT[rand2];

            yield return new WaitForSeconds (1.5f);

			// Shrinks the label to zero scale after 1.5 s; the object itself is not destroyed
			// here.
			iTween.ScaleTo(middle2ChallengeTextInstance, Vector3.zero, 0.5f);


			break;

		case "middle2-Success":

			// Reuses the challenge prefab with 成功; no callback or buttons are involved.
			var middle2SuccessTextInstance = Instantiate(middle2ChallengeText);
			middle2SuccessTextInstance.transform.SetParent(testCanvas.transform, false);
			middle2SuccessTextInstance.GetComponentInChildren<Text>().text = "成功";

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2SuccessTextInstance, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (1.5f);
			iTween.ScaleTo(middle2SuccessTextInstance, Vector3.zero, 0.5f);

			break;

		case "middle2-Failure":

			// Same as the success case with 失敗.
			var middle2FailureTextInstance = Instantiate(middle2ChallengeText);
			middle2FailureTextInstance.transform.SetParent(testCanvas.transform, false);
			middle2FailureTextInstance.GetComponentInChildren<Text>().text = "失敗";

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2FailureTextInstance, Vector3.zero, 0.5f);
			yield return new WaitForSeconds (1.5f);
			iTween.ScaleTo(middle2FailureTextInstance, Vector3.zero, 0.5f);

			break;

		case "middle2-Discovery":

			// 音を出す
			audioManager.Staging(3);

			var middle2MegaphoneIns = Instantiate(middle2MegaphonePanel);
			middle2MegaphoneIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2MegaphoneIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(1);
			var middle2KidukiIns = Instantiate(middle2BalloonKidukiPanel);
			middle2KidukiIns.transform.SetParent(testCanvas.transform, false);
			middle2KidukiIns.GetComponentInChildren<Text>().text = mainWord;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2KidukiIns, Vector3.zero, 0.5f);

			break;

		case "middle2-Favor":

			// 音を出す
			audioManager.Staging(2);
			var middle2PowerIns = Instantiate(nonChrPowerCube);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 middle2PowerInsPosition = middle2PowerIns.transform.localPosition;
			// z = -54 - 4.6 × width / height; every power-cube spawn in this method uses these
			// constants.
			middle2PowerInsPosition.z = -54f - (4.6f) * ((float)Screen.width / Screen.height);
			middle2PowerIns.transform.localPosition = middle2PowerInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2PowerIns, Vector3.zero, 0.5f);
		
			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var middle2PowerNamePanelIns = Instantiate(middle2PowerPanel);
			middle2PowerNamePanelIns.transform.SetParent(testCanvas.transform, false);
			middle2PowerNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2PowerNamePanelIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(3);

			var middle2MegaphoneThanksIns = Instantiate(middle2MegaphoneThanksPanel);
			middle2MegaphoneThanksIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2MegaphoneThanksIns, Vector3.zero, 0.5f);

			break;

		case "middle2-Lose":

			audioManager.Staging(2);

			var middle2EnemyIns = Instantiate(nonChrEnemySphereWrap);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 middle2EnemyInsPosition = middle2EnemyIns.transform.localPosition;
			middle2EnemyInsPosition.z = -52.3f - (6.8f) * ((float)Screen.width / Screen.height);
			middle2EnemyIns.transform.localPosition = middle2EnemyInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2EnemyIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var middle2EnemyNamePanelIns = Instantiate(middle2EnemyNamePanel);
			middle2EnemyNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2EnemyNamePanelIns, Vector3.zero, 0.5f);
			middle2EnemyNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(3);

			var middle2MegaphoneMaketaIns = Instantiate(middle2MegaphoneMaketaPanel);
			middle2MegaphoneMaketaIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle2MegaphoneMaketaIns, Vector3.zero, 0.5f);

			break;


		case "middle3-Battle":

			// 音を出す
			audioManager.Staging(2);

			var middle3EnemyIns = Instantiate(nonChrEnemySphereWrap);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 middle3EnemyInsPosition = middle3EnemyIns.transform.localPosition;
			middle3EnemyInsPosition.z = -52.3f - (6.8f) * ((float)Screen.width / Screen.height);
			middle3EnemyIns.transform.localPosition = middle3EnemyInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3EnemyIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var middle3EnemyNamePanelIns = Instantiate(middle3EnemyNamePanel);
			middle3EnemyNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3EnemyNamePanelIns, Vector3.zero, 0.5f);
			middle3EnemyNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(3);

			var middle3MegaphoneTatakauIns = Instantiate(middle3MegaphoneTatakauPanel);
			middle3MegaphoneTatakauIns.transform.SetParent(testCanvas.transform, false);
			// The katakana label is fixed per case. middle3-Devote, middle3-Walk and
			// middle3-Confidence reuse this megaphone prefab.
			middle3MegaphoneTatakauIns.GetComponentInChildren<Text>().text = "ﾀﾀｶｳ!";

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3MegaphoneTatakauIns, Vector3.zero, 0.5f);

			break;


		case "middle3-Devote":

			// 音を出す
			audioManager.Staging(2);

			var middle3DreamPlaceIns = Instantiate(nonChrDreamPlaceCube);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 middle3DreamPlaceInsPosition = middle3DreamPlaceIns.transform.localPosition;
			middle3DreamPlaceInsPosition.z = -48.7f - (6.3f) * ((float)Screen.width / Screen.height);
			middle3DreamPlaceIns.transform.localPosition = middle3DreamPlaceInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3DreamPlaceIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var middle3DreamPlaceNamePanelIns = Instantiate(middle3DreamPlacePanel);
			middle3DreamPlaceNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3DreamPlaceNamePanelIns, Vector3.zero, 0.5f);
			middle3DreamPlaceNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			yield return new WaitForSeconds (0.5f);

			// The image appears in the same frame as the megaphone below, with no wait between
			// them.
			var middle3SasageruImgIns = Instantiate(middle3SasageruImg);
			middle3SasageruImgIns.transform.SetParent(testCanvas.transform, false);
			iTween.ScaleFrom(middle3SasageruImgIns, Vector3.zero, 0.5f);

			// 音を出す
			audioManager.Staging(3);

			var middle3MegaphoneSasageruIns = Instantiate(middle3MegaphoneTatakauPanel);
			middle3MegaphoneSasageruIns.transform.SetParent(testCanvas.transform, false);
			middle3MegaphoneSasageruIns.GetComponentInChildren<Text>().text = "ｻｻｹﾞﾙ!";

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3MegaphoneSasageruIns, Vector3.zero, 0.5f);

			break;

		case "middle3-Walk":

			// 音を出す
			audioManager.Staging(2);

			var middle3PlaceIns = Instantiate(nonChrPlaceCylinder);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3PlaceIns, Vector3.zero, 0.5f);


			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var middle3PlaceNamePanelIns = Instantiate(middle3PlaceNamePanel);
			middle3PlaceNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3PlaceNamePanelIns, Vector3.zero, 0.5f);
			middle3PlaceNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(3);

			var middle3MegaphoneTekutekuIns = Instantiate(middle3MegaphoneTatakauPanel);
			middle3MegaphoneTekutekuIns.transform.SetParent(testCanvas.transform, false);
			middle3MegaphoneTekutekuIns.GetComponentInChildren<Text>().text = "ﾃｸﾃｸ!";

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3MegaphoneTekutekuIns, Vector3.zero, 0.5f);


			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(1);


			var middle3BalloonKidukiIns = Instantiate(middle3BalloonKidukiPanel);
			middle3BalloonKidukiIns.transform.SetParent(testCanvas.transform, false);
			// This balloon shows subWord, the entry's optional fourth field, not mainWord.
			middle3BalloonKidukiIns.GetComponentInChildren<Text>().text = subWord;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3BalloonKidukiIns, Vector3.zero, 0.5f);


			break;




		case "middle3-Confidence":

			// 音を出す
			audioManager.Staging(2);

			var middle3PowerIns = Instantiate(nonChrPowerCube);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 middle3PowerInsPosition = middle3PowerIns.transform.localPosition;
			middle3PowerInsPosition.z = -54f - (4.6f) * ((float)Screen.width / Screen.height);
			middle3PowerIns.transform.localPosition = middle3PowerInsPosition;


			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3PowerIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var middle3PowerNamePanelIns = Instantiate(middle3PowerPanel);
			middle3PowerNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3PowerNamePanelIns, Vector3.zero, 0.5f);
			middle3PowerNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(1);

			var middle3BalloonSouzouIns = Instantiate(middle3BalloonSouzouPanel);
			middle3BalloonSouzouIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3BalloonSouzouIns, Vector3.zero, 0.5f);


			yield return new WaitForSeconds (0.5f);
			// 音を出す
			audioManager.Staging(3);

			// This megaphone copy keeps the prefab's own text.
			var middle3MegaphoneMakenaiIns = Instantiate(middle3MegaphoneTatakauPanel);
			middle3MegaphoneMakenaiIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(middle3MegaphoneMakenaiIns, Vector3.zero, 0.5f);


			break;




		case "end-Power":
			audioManager.Staging(2);

			var endPowerIns = Instantiate(nonChrPowerCube);


			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 endPowerInsPosition = endPowerIns.transform.localPosition;
			endPowerInsPosition.z = -54f - (4.6f) * ((float)Screen.width / Screen.height);
			endPowerIns.transform.localPosition = endPowerInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endPowerIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds(0.5f);
			// 名前Panel
			var endPowerNamePanelIns = Instantiate(endPowerPanel);
			endPowerNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endPowerNamePanelIns, Vector3.zero, 0.5f);
			endPowerNamePanelIns.GetComponentInChildren<Text>().text = mainWord;


			break;


		case "end-Place":

			// 音を出す
			audioManager.Staging(2);

			var endPlaceIns = Instantiate(nonChrPlaceCylinder);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endPlaceIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var endPlaceNamePanelIns = Instantiate(endPlaceNamePanel);
			endPlaceNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endPlaceNamePanelIns, Vector3.zero, 0.5f);
			endPlaceNamePanelIns.GetComponentInChildren<Text>().text = mainWord;

			break;


		case "end-Except":

			// 音を出す
			audioManager.Staging(2);

			var endExEnemyIns = Instantiate(nonChrEnemySphereWrap);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 endExEnemyInsPosition = endExEnemyIns.transform.localPosition;
			endExEnemyInsPosition.z = -52.3f - (6.8f) * ((float)Screen.width / Screen.height);
			endExEnemyIns.transform.localPosition = endExEnemyInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endExEnemyIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var endExEnemyNamePanelIns = Instantiate(endEnemyNamePanel);
			endExEnemyNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endExEnemyNamePanelIns, Vector3.zero, 0.5f);
			endExEnemyNamePanelIns.GetComponentInChildren<Text>().text = mainWord;


			// After 0.5 s the enemy and its name shrink to zero, and the power cube grows in that
			// same frame.
			yield return new WaitForSeconds (0.5f);

			// 疑似的に消す
			iTween.ScaleTo(endExEnemyIns, Vector3.zero, 0.5f);
			iTween.ScaleTo(endExEnemyNamePanelIns, Vector3.zero, 0.5f);

			// 音を出す
			audioManager.Staging(2);
			var endExPowerIns = Instantiate(nonChrPowerCube);


			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 endExPowerInsPosition = endExPowerIns.transform.localPosition;
			endExPowerInsPosition.z = -54f - (4.6f) * ((float)Screen.width / Screen.height);
			endExPowerIns.transform.localPosition = endExPowerInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endExPowerIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds(0.5f);
			// 音を出す
			audioManager.Staging(3);
			// The megaphone and the power name panel appear in the same frame; the name uses
			// subWord.
			var endMegaphoneDoudaIns = Instantiate(endMegaphoneTatakauPanel);
			endMegaphoneDoudaIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endMegaphoneDoudaIns, Vector3.zero, 0.5f);

			// 名前Panel
			var endExPowerNamePanelIns = Instantiate(endPowerPanel);
			endExPowerNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endExPowerNamePanelIns, Vector3.zero, 0.5f);
			endExPowerNamePanelIns.GetComponentInChildren<Text>().text = subWord;

			break;


		case "end-Resistance":

			// 音を出す
			audioManager.Staging(2);

			var endReEnemyIns = Instantiate(nonChrEnemySphereWrap);

			// 3Dの場合、再計算する必要がある為、下記を追加。
			Vector3 endReEnemyInsPosition = endReEnemyIns.transform.localPosition;
			endReEnemyInsPosition.z = -52.3f - (6.8f) * ((float)Screen.width / Screen.height);
			endReEnemyIns.transform.localPosition = endReEnemyInsPosition;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endReEnemyIns, Vector3.zero, 0.5f);

			yield return new WaitForSeconds (0.5f);
			// 名前Panel
			var endReEnemyNamePanelIns = Instantiate(endEnemyNamePanel);
			endReEnemyNamePanelIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endReEnemyNamePanelIns, Vector3.zero, 0.5f);
			endReEnemyNamePanelIns.GetComponentInChildren<Text>().text = mainWord;
			
			
			yield return new WaitForSeconds (0.5f);
			var endTeikouImgIns = Instantiate(endTeikouImg);
			endTeikouImgIns.transform.SetParent(testCanvas.transform, false);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endTeikouImgIns, Vector3.zero, 0.5f);


			break;

		case "end-Job":

			// 音を出す
			audioManager.Staging(4);

			// Staging sound 4 plays with the congratulation wrap showing mainWord. end-Life uses
			// sound 5 and vertical text.
			var endPoJobIns = Instantiate(endCongratulationWrap);
			endPoJobIns.transform.SetParent(testCanvas.transform, false);
			endPoJobIns.GetComponentInChildren<Text>().text = mainWord;

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endPoJobIns, Vector3.zero, 0.5f);

			break;

		case "end-Life":

			// 音を出す
			audioManager.Staging(5);

			var endPoLifeIns = Instantiate(endLifePanel);
			endPoLifeIns.transform.SetParent(testCanvas.transform, false);
			endPoLifeIns.GetComponentInChildren<Text>().text = ConvertTategaki(mainWord);

			// 疑似的にアニメーションさせる
			iTween.ScaleFrom(endPoLifeIns, Vector3.zero, 0.5f);

			break;

		}
	}


	/// <summary>
	/// ステータスをPop下りと出す
	/// </summary>
	/// <returns>The status coroutine.</returns>
	/// <param name="stagingStatusPart">Staging status part.</param>
	private IEnumerator PlusStatusCoroutine(string[] stagingStatusPart) {


		// 音を出す
		audioManager.PopUpStatus(1);

		// One pop-up is created per status entry and travels to the level label's parent canvas
		// area.
		var statusTextIns = Instantiate(statusText);
		Text textComponent = statusTextIns.GetComponentInChildren<Text>();

		// The color is chosen by the amount's exact string. 200, 80, 40 and 20 get blues from dark
		// to light; 10, 7, 5 and 4 get reds; 3 and 2 get yellows. Any other amount keeps the
		// prefab color.
		if (stagingStatusPart[2] == "200") {
			textComponent.color = new Color32(13, 71, 161, 255); //青色系
		} else if (stagingStatusPart[2] == "80") {
			textComponent.color = new Color32(21, 101, 192, 255); //青色系
		} else if (stagingStatusPart[2] == "40") {
			textComponent.color = new Color32(25, 118, 210, 255); //青色系
		} else if (stagingStatusPart[2] == "20") {
			textComponent.color = new Color32(30, 136, 229, 255); //青色系
		} else if (stagingStatusPart[2] == "10") {
			textComponent.color = new Color32(244, 67, 54, 255); //赤色系
		} else if (stagingStatusPart[2] == "7") {
			textComponent.color = new Color32(239, 83, 80, 255); //赤色系
		} else if (stagingStatusPart[2] == "5") {
			textComponent.color = new Color32(229, 115, 115, 255); //赤色系
		} else if (stagingStatusPart[2] == "4") {
			textComponent.color = new Color32(239, 154, 154, 255); //赤色系
		} else if (stagingStatusPart[2] == "3") {
			textComponent.color = new Color32(255, 236, 179, 255); //黄色系
		} else if (stagingStatusPart[2] == "2") {
			textComponent.color = new Color32(255, 248, 225, 255); //黄色系
		}

		statusTextIns.transform.SetParent(statusTextParent.transform, false);
		// The text is the converted status key followed by "+" and the amount. The font size is a
		// tenth of the screen height, for example 192 at a height of 1920.
		textComponent.text = SentenceManager.ConvertStatusText(stagingStatusPart[0]) + "+" + stagingStatusPart[2];
		textComponent.fontSize = Mathf.RoundToInt(Screen.height / 10f);

		// 出現時のポジション、遅延時間、実行時間を計算して、PopUp。
		Vector3 fromPosition = new Vector3(
										  Random.Range(Screen.width * 0.35f, Screen.width * 0.9f), 
										  Random.Range(Screen.height * 0.25f, Screen.height * 0.8f), 
										  0f);
		// The pop-up starts from a random point within 35 to 90 percent of the width and 25 to 80
		// percent of the height. It waits a random 0.25 to 0.45 s, then moves over 0.5 to 1.5 s
		// with an ease-in curve.
		float delayTime = Random.Range(0.25f, 0.45f);
		float duringTime = Random.Range(0.5f, 1.5f);
		iTween.MoveFrom(statusTextIns, iTween.Hash("position", fromPosition, "delay", delayTime, "time", duringTime, "easeType", iTween.EaseType.easeInCirc));
		// The level label changes only when the pop-up arrives. Pop-ups from one frame finish in
		// random order, but the sum added is the same.
		yield return new WaitForSeconds(delayTime + duringTime);

        // 暫定Lvを上げる
        currentLv += int.Parse(stagingStatusPart[2]);
		lvText.text = "Lv" + currentLv.ToString();
		Destroy(statusTextIns);
	}


	/// <summary>
	/// 縦系の吹き出しに表示できるようにスペースを入れる
	/// </summary>
	/// <returns>The tategaki.</returns>
	/// <param name="val">Value.</param>
	private string ConvertTategaki(string val) {
		// Example: " ボール " trims to "ボール". Each character then gets a newline after it, and ー
		// becomes ｜, giving ボ, ｜ and ル on separate lines with a trailing newline. Half-width
		// spaces are removed, while full-width spaces stay and take a line each.
		val = val.Trim();
		string ret = Regex.Replace(val, @" ", string.Empty);
		ret = Regex.Replace(ret, @"([^ ])", @"$1" + System.Environment.NewLine);
		ret = Regex.Replace(ret, @"ー", @"｜");
		return ret;
	}

}
