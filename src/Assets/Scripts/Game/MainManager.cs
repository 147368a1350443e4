/*
 * Runs the main scene of the game. It keeps one persistent copy of itself and its canvases across
 * scene loads, spawns five baby models using a pity-counter rarity draw, and walks the player
 * through speech-balloon sequences for naming and for choosing statuses. It then loads the Road
 * scene behind a sliding door panel. When a run ends, ViewResult turns the run level and a hash of
 * the name into a population score, adds it to the saved totals, log and trophies, saves, and
 * clears the per-run state. Balloon steps chain through a stored callback, run state lives in
 * CurrentState, and saved progress lives in DataManager.LoadData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Expects RecordManager and ResultManager components on the same GameObject; ViewResult, ShareGame
/// and the new-game coroutine fetch them with GetComponent.
/// </summary>
public class MainManager : MonoBehaviour {

    //==============pub==============

    public static bool created = false;
    public AudioManager audioManager;   //AudioManager適用
    public SelectCanvasManager selectCanvasManager; //SelectCanvasManager適用
    public GameObject startButton;  //はじめる　ボタンヒエラルキー参照用

    public GameObject nameOK;   //決定　ボタンヒエラルキー参照用
    public InputField inputField;   //InputField　ヒエラルキー参照用

    public Canvas balloonCanvas;    //メインのキャンバス
    public Text balloonText;    //吹き出しText
    public Image balloonSankaku;    //吹き出し
    /// <summary>
    /// Used as the door tween duration in animatePanelBetweenSection and as the wait after the
    /// first leg in MoveNextSceneWithEffectCoroutine. The other coroutines wait a fixed 0.5
    /// seconds, so changing this keeps only those two in step.
    /// </summary>
    public float animatePanelTime = 0.5f;   //とびらを開閉させる時間(秒)
    /// <summary>
    /// Pause between loading the Road scene and starting the second leg of the door tween.
    /// </summary>
    public float waitPanelTime = 1f;   //とびらを開閉させる待機時間(秒)


    public Canvas effectCanvas; //遷移時とびらアニメ用effect
    public GameObject effectPanel; //とびらアニメ用Panel ヒエラルキー参照用
    private RectTransform effectPanelRectTransform;    //とびらアニメ用Panel アニメーション操作用

    public Canvas effectCanvasRelateBaby; //遷移時Photoshopエフェクトアニメ用CanvasRelateBaby
    public GameObject effectPanelRelateBaby; //遷移時Photoshopエフェクトアニメ用PanelRelateBaby ヒエラルキー参照用
    private RectTransform effectPanelRelateBabyRectTransform;    //遷移時Photoshopエフェクトアニメ用PanelRelateBaby アニメーション操作用


    public Light PointLight;            //ポイントライト
    public Light PointLightNearTable;   //テーブルライト
    public Light DirectionalLight;      //ディレクションライト（日の光）


    public Canvas mainUiCanvas; //Uiキャンバス

    public Image achievementPanel;  //成果欄

    public Image historyBtn;  //記録ボタン
    public Image recordBtn;  //記録ボタン
    public Image goalBtn;  //記録ボタン
    public GameObject configBtn;  //設定ボタン

    public Canvas resultCanvas; //結果キャンバス
    public Text resultNameText; //結果キャンバス名前Text
    public Text resultMainText; //結果キャンバスメインText
    public Text populationText; //人口Text

    /// <summary>
    /// Indexed by the baby number chosen in CreateBabyObjects, so it needs 16 entries (indices 0 to
    /// 15) once the game section reaches 5.
    /// </summary>
    public GameObject[] babyObjects;    //引っ張り出してくる赤ちゃんオブジェクト格納場所
    /// <summary>
    /// Only indices 0 to 4 are used. Slot 0 holds the main baby and carries the Animator with the
    /// MoveBabyMiniWrap flag; slots 1 to 4 hold the extra babies.
    /// </summary>
    public GameObject[] babyPosition;   //生成する赤ちゃんの置く場所

    //==============pri==============
    static Dictionary<string, int> fr;  //FR算出結果格納場所

    /// <summary>
    /// Assigned with = before each balloon sequence, which replaces any earlier handler.
    /// BalloonMethodWithCallBack runs it once the last sentence of the sequence has been shown.
    /// </summary>
    private event System.Action BalloonCallBackMethod;  //イメージはLambda式。コード行数を減らす
    /// <summary>
    /// Set by CreateBabyObjects to destroy the five babies it spawned.
    /// MoveNextSceneWithEffectCoroutine calls it before loading the next scene, so
    /// CreateBabyObjects must have run first.
    /// </summary>
    private event System.Action destroyBabyCallBackMethod;  //イメージはLambda式。コード行数を減らす

    //初回起動
    void Start()
    {


        //======Not相マネ
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 30;


        //真正面や真上から見ると影が消えるので、制御
        if (DataManager.LoadData2.GameLightweightLv == 0)
        {
            // Lightweight level 0 keeps shadows out to 70 units; any other level sets the distance
            // to 0, which turns real-time shadows off.
            QualitySettings.shadowDistance = 70;
        }
        else
        {
            QualitySettings.shadowDistance = 0;
        }


        //遷移時にアニメーションさせるPanelを格納
        effectPanelRectTransform = effectPanel.GetComponent<RectTransform>();
        // Both RectTransforms are cached for the iTween update callbacks; the relate-baby one is
        // looked up again by name in PushRotateMainCameraWrap.
        effectPanelRelateBabyRectTransform = effectPanelRelateBaby.GetComponent<RectTransform>();

        //初回起動(Loadがすでに存在しない)
        if (!created)
        {

            //初回起動時のみ読まれる
            audioManager.StartMainBGM();
            // Persisting this object and the listed canvases and managers lets the coroutines
            // below keep running across SceneManager.LoadScene. The static created flag records
            // that a persistent set already exists.
            DontDestroyOnLoad(this.gameObject);
            DontDestroyOnLoad(effectCanvas);
            DontDestroyOnLoad(audioManager);
            DontDestroyOnLoad(mainUiCanvas);
            DontDestroyOnLoad(selectCanvasManager);
            DontDestroyOnLoad(resultCanvas);
            DontDestroyOnLoad(balloonCanvas);

            //赤ちゃんの生成位置のオブジェクト削除防止
            for (int i = 0; i < 5; i++)
            {
                // babyPosition must hold at least five entries, or this loop throws.
                DontDestroyOnLoad(babyPosition[i]);
            }

            created = true;

            //初回起動時
            if (DataManager.LoadData.GameSection == 0)
            {
                // Game section 0 means no game has been started: all UI is hidden and the new-game
                // balloon runs, and its callback sets section 1.
                mainUiCanvas.gameObject.SetActive(false);
                inputField.gameObject.SetActive(false);
                selectCanvasManager.gameObject.SetActive(false);
                resultCanvas.gameObject.SetActive(false);
                NewGameStart();

            }
            else
            {
                // A saved game skips the intro: babies are spawned and the main UI is shown at
                // once.
                StartMethod();
                StartRandomBalloon();
            }

        }

        //初回以降起動
        else
        {
            // A second MainManager appears whenever this scene is loaded again. It destroys its
            // own copies of the persisted objects and then itself, so the first set stays the only
            // one.
            Destroy(effectCanvas.gameObject);
            Destroy(audioManager.gameObject);
            Destroy(mainUiCanvas.gameObject);
            Destroy(selectCanvasManager.gameObject);
            Destroy(resultCanvas.gameObject);
            Destroy(balloonCanvas.gameObject);

            //赤ちゃんの生成位置のオブジェクト削除。2回目以降起動は完全削除
            for (int i = 0; i < 5; i++)
            {
                Destroy(babyPosition[i]);
            }
            Destroy(this.gameObject);
        }
    }

    //固定開始
    void StartMethod()
    {

        // Called on launch of a saved game and from NewGameStartCoroutine; each call spawns a new
        // set of babies.
        CreateBabyObjects();

        //UIを表示
        mainUiCanvas.gameObject.SetActive(true);
        achievementPanel.gameObject.SetActive(true);
        // The label is 次の目標, the formatted target, then TotalWorldPercent as a whole percent,
        // joined by non-breaking spaces. Example: 0.456 shows as (46%).
        achievementPanel.GetComponentInChildren<Text>().text = "次の目標\u00A0" + ResultManager.ConvertPopulationText(DataManager.LoadData.TargetMoney) + "\u00A0(" + Mathf.Round(DataManager.LoadData.TotalWorldPercent*100) + "%)";
        historyBtn.gameObject.SetActive(true);
        recordBtn.gameObject.SetActive(true);
        goalBtn.gameObject.SetActive(true);
        configBtn.SetActive(true);

        //UIをしまってメインカメラ優先エリアへ
        inputField.gameObject.SetActive(false);
        selectCanvasManager.gameObject.SetActive(false);
        resultCanvas.gameObject.SetActive(false);

        //SubCameraの優先度を下げる
        GameObject subCamera = GameObject.FindGameObjectWithTag("SubCamera");
        // Needs an object tagged SubCamera that has Camera, FlareLayer, GUILayer and Antialiasing
        // components. Turning them off leaves the main camera rendering until
        // PushRotateMainCameraWrap turns them back on.
        subCamera.GetComponent<Camera>().enabled = false;
        subCamera.GetComponent<FlareLayer>().enabled = false;
        subCamera.GetComponent<GUILayer>().enabled = false;
        subCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false;

    }

    //ランダム吹き出し開始
    void StartRandomBalloon()
    {
        //UIを表示
        balloonSankaku.gameObject.SetActive(false);
        // The balloon triangle stays hidden because no sentence sequence is pending here;
        // BalloonMethodWithCallBack shows it again when a sequence starts.
        balloonCanvas.gameObject.SetActive(true);
        //ネットワーク残して
        SingletonMonoBehaviour<GoogleAdsScript>.Instance.adsShow();


        //１度でも終了したらfalse.アクセスするとtrue
        if (!DataManager.LoadData2.InitialTalkFlag)
        {
            // The first visit shows the initial talk and saves the flag at once, so the talk is
            // not repeated even if the game closes before the next save.
            ChangeBalloonText(ConstBalloon.StartDisplayTalk.InitialTalk);
            DataManager.LoadData2.InitialTalkFlag = true;

            //No.8 Errorが怪しそうだったので、初めての時保存
            DataManager.SaveCurrentData();
        }
        else if (CurrentState.specialNameTalk.Length > 0)
        {
            //現在の合計人口上書き
            ChangeBalloonText(CurrentState.specialNameTalk);
            // The special-name end text stored by SearchSpecialName is shown once on the next
            // return to the main screen, then cleared.
            CurrentState.specialNameTalk = string.Empty;
        }
        else {
            //全年代からランダムで吹き出しを表示
            int num = Random.Range(0, 14 + DataManager.LoadData.GameSection - 1);
            // The exclusive upper bound 13 + GameSection grows with the section. Section 1 picks
            // from Talk[0] to Talk[13] and section 9 from Talk[0] to Talk[21], so Talk needs that
            // many entries.
            ChangeBalloonText(ConstBalloon.StartDisplayTalk.Talk[num]);
        }
    }

    //人口スイッチ制御
    private void CreateBabyObjects(int gameSection = -1) {
        // -1 means use the saved game section.
        if (gameSection == -1) {
            gameSection = DataManager.LoadData.GameSection;
        }
        //赤ちゃん生成
        babyPosition[0].GetComponent<Animator>().SetBool("MoveBabyMiniWrap", false); //赤ちゃんミニWrapに移動アニメを停止


        // Drawing the tier also advances the saved pity counters, so every call changes the
        // persistent odds.
        CurrentState.spirit = ManagementRareProbability(gameSection); //確率管理情報渡して結果受け取る


        int spiritNum;

        // SSS and SS map to fixed baby numbers 15 and 14. The other tiers pick a number inside
        // their band, with Random.Range excluding its upper bound: SRare 12 to 13, Rare 9 to 11,
        // Normal 0 to 8.
        switch (CurrentState.spirit)
        {
            case "SSSRare":
                spiritNum = 15;
                // startBabyText holds three sentence arrays, used in order: [0] after the camera
                // turn, [1] after naming, and [2] after the status choice.
                CurrentState.startBabyText = ConstBalloon.BabyTalk.SSSRare[0];
                break;
            case "SSRare":
                spiritNum = 14;
                CurrentState.startBabyText = ConstBalloon.BabyTalk.SSRare[0];
                break;
            case "SRare":
                spiritNum = Random.Range(12, 14);

                CurrentState.startBabyText = ConstBalloon.BabyTalk.SRare[Random.Range(0, 2)];
                break;
            case "Rare":
                spiritNum = Random.Range(9, 12);
                CurrentState.startBabyText = ConstBalloon.BabyTalk.Rare[Random.Range(0, 4)];
                break;
            default:
                spiritNum = Random.Range(0, 9);
                CurrentState.startBabyText = ConstBalloon.BabyTalk.NORMAL[Random.Range(0, 8)];
                break;
        }

        //MainのUI用に保存
        CurrentState.spiritNo = spiritNum.ToString();

        // The chosen baby goes to slot 0 on the Baby layer; the four extras below go to slots 1 to
        // 4 without a layer change.
        GameObject ins1 = GameObject.Instantiate(babyObjects[spiritNum]);
        ins1.layer = LayerMask.NameToLayer("Baby");
        ins1.transform.SetParent(babyPosition[0].transform, false);

        //等確率させるために、配列オブジェクト削除して再生成リセット
        var cache = new List<int>();
        int loop;
        // The pool holds every baby number unlocked for the section: 9 below section 2, 12 at
        // section 2, 14 at 3, 15 at 4 and 16 from 5 on. The tier gating in
        // ManagementRareProbability keeps spiritNum inside the pool.
        if (gameSection < 2)
        {
            //レベル１クリア以下
            cache.Add(0);
            cache.Add(1);
            cache.Add(2);
            cache.Add(3);
            cache.Add(4);
            cache.Add(5);
            cache.Add(6);
            cache.Add(7);
            cache.Add(8);
            loop = 9;

        }
        else if (gameSection < 3)
        {
            //レベル２クリア以下
            cache.Add(0);
            cache.Add(1);
            cache.Add(2);
            cache.Add(3);
            cache.Add(4);
            cache.Add(5);
            cache.Add(6);
            cache.Add(7);
            cache.Add(8);
            cache.Add(9);
            cache.Add(10);
            cache.Add(11);
            loop = 12;

        }
        else if (gameSection < 4)
        {
            //レベル３クリア以下
            cache.Add(0);
            cache.Add(1);
            cache.Add(2);
            cache.Add(3);
            cache.Add(4);
            cache.Add(5);
            cache.Add(6);
            cache.Add(7);
            cache.Add(8);
            cache.Add(9);
            cache.Add(10);
            cache.Add(11);
            cache.Add(12);
            cache.Add(13);
            loop = 14;

        }
        else if (gameSection < 5)
        {
            //レベル４クリア以下
            cache.Add(0);
            cache.Add(1);
            cache.Add(2);
            cache.Add(3);
            cache.Add(4);
            cache.Add(5);
            cache.Add(6);
            cache.Add(7);
            cache.Add(8);
            cache.Add(9);
            cache.Add(10);
            cache.Add(11);
            cache.Add(12);
            cache.Add(13);
            cache.Add(14);
            loop = 15;
        }
        else
        {
            //レベル５以上
            cache.Add(0);
            cache.Add(1);
            cache.Add(2);
            cache.Add(3);
            cache.Add(4);
            cache.Add(5);
            cache.Add(6);
            cache.Add(7);
            cache.Add(8);
            cache.Add(9);
            cache.Add(10);
            cache.Add(11);
            cache.Add(12);
            cache.Add(13);
            cache.Add(14);
            cache.Add(15);
            loop = 16;
        }

        // The pool is 0 to loop-1 in order at this point, so removing at index spiritNum removes
        // that same number and keeps the main baby out of the extras.
        cache.RemoveAt(spiritNum);
        loop--;

        int tmp;
        // Each draw picks an index in the shrinking pool and removes it, so the four extras differ
        // from each other and from the main baby. Example at section 1 with spiritNum 4: the pool
        // is 0 to 3 and 5 to 8 (8 items), and tmp 4 spawns baby 5 and leaves 7 items.
        tmp = Random.Range(0, loop);
        GameObject ins2 = GameObject.Instantiate(babyObjects[cache[tmp]]);
        cache.RemoveAt(tmp);
        loop--;
        ins2.transform.SetParent(babyPosition[1].transform, false);

        tmp = Random.Range(0, loop);
        GameObject ins3 = GameObject.Instantiate(babyObjects[cache[tmp]]);
        cache.RemoveAt(tmp);
        loop--;
        ins3.transform.SetParent(babyPosition[2].transform, false);

        tmp = Random.Range(0, loop);
        GameObject ins4 = GameObject.Instantiate(babyObjects[cache[tmp]]);
        cache.RemoveAt(tmp);
        loop--;
        ins4.transform.SetParent(babyPosition[3].transform, false);

        tmp = Random.Range(0, loop);
        GameObject ins5 = GameObject.Instantiate(babyObjects[cache[tmp]]);
        cache.RemoveAt(tmp);
        loop--;
        ins5.transform.SetParent(babyPosition[4].transform, false);

        // 処理を用意
        destroyBabyCallBackMethod = () =>
        {
            //select選択時でオブジェクトを削除しないと、だぶってみえる
            Destroy(ins1);
            // The lambda captures the five instances from this call; the next CreateBabyObjects
            // replaces it with one for the new set.
            Destroy(ins2);
            Destroy(ins3);
            Destroy(ins4);
            Destroy(ins5);
        };

    }

    //期待値管理メソッド
    string ManagementRareProbability(int gameSection)
    {
        // Each tier is a pity counter kept in the save data. Random.Range(0, counter) hits only on
        // 0, a 1 in counter chance, and each miss lowers the counter. Example: Rare starts at 4,
        // then becomes 3, then 2, and at 1 the range holds only 0, so the fourth try always hits
        // and resets it to 4. Tiers are tried rarest first, and the first hit wins.
        int spirit;

        // Section 5 and up rolls all four tiers, section 4 starts at SS, section 3 at S, section 2
        // at Rare, and below section 2 the result is always Normal.
        if (gameSection >= 5)
        {
            //初期値リセット
            if (DataManager.LoadData.SSSRareProbability <= 0)
            {
                // A counter of 0 or less is restored to its starting value before rolling.
                DataManager.LoadData.SSSRareProbability = 200;
            }

            //0を基準に確率実装
            spirit = Random.Range(0, DataManager.LoadData.SSSRareProbability);
            if (spirit == 0)
            {
                //確率が当たったらリセット
                DataManager.LoadData.SSSRareProbability = 200;

                //SSSレア赤ちゃん
                return "SSSRare";
            }
            else
            {
                //本処理。まだ引けなかったら確率上昇
                DataManager.LoadData.SSSRareProbability--;
            }
        }

        // A lower tier is rolled, and its counter lowered, only when every higher tier rolled in
        // this call has missed.
        if (gameSection >= 4)
        {
            //初期値リセット
            if (DataManager.LoadData.SSRareProbability <= 0)
            {
                DataManager.LoadData.SSRareProbability = 50;
            }

            //0を基準に確率実装
            spirit = Random.Range(0, DataManager.LoadData.SSRareProbability);
            if (spirit == 0)
            {
                //確率が当たったらリセット
                DataManager.LoadData.SSRareProbability = 50;

                //SSレア赤ちゃん
                return "SSRare";
            }
            else
            {
                //本処理。まだ引けなかったら確率上昇
                DataManager.LoadData.SSRareProbability--;
            }
        }

        if (gameSection >= 3)
        {
            //初期値リセット
            if (DataManager.LoadData.SRareProbability <= 0)
            {
                DataManager.LoadData.SRareProbability = 12;
            }

            //0を基準に確率実装
            spirit = Random.Range(0, DataManager.LoadData.SRareProbability);
            if (spirit == 0)
            {
                //確率が当たったらリセット
                DataManager.LoadData.SRareProbability = 12;

                //Sレア赤ちゃん
                return "SRare";
            }
            else
            {
                //本処理。まだ引けなかったら確率上昇
                DataManager.LoadData.SRareProbability--;
            }
        }

        if (gameSection >= 2)
        {
            //初期値リセット
            if (DataManager.LoadData.RareProbability <= 0)
            {
                DataManager.LoadData.RareProbability = 4;
            }

            //0を基準に確率実装
            spirit = Random.Range(0, DataManager.LoadData.RareProbability);
            if (spirit == 0)
            {
                //確率が当たったらリセット
                DataManager.LoadData.RareProbability = 4;

                //レア赤ちゃん
                return "Rare";
            }
            else
            {
                //本処理。まだ引けなかったら確率上昇
                DataManager.LoadData.RareProbability--;
            }
        }

        // Returned when no tier hit; CreateBabyObjects treats any string other than the four tier
        // names as Normal.
        return "Normal";

    }

    //「おしてね」(初回) or 「はじめる」ボタンタップメソッド
    public void PushRotateMainCameraWrap()
    {

        // Start-button handler that runs the camera-turn sequence leading to the name input.
        audioManager.buttonSE("start"); //ボタンタップSE

        //ネットワーク残して
        SingletonMonoBehaviour<GoogleAdsScript>.Instance.adsHide();

        //サブカメラの優先度を最初へ
        GameObject subCamera = GameObject.FindGameObjectWithTag("SubCamera");

        // Re-enables what StartMethod turned off on the tagged sub camera.
        subCamera.GetComponent<Camera>().enabled = true;
        subCamera.GetComponent<FlareLayer>().enabled = true;
        subCamera.GetComponent<GUILayer>().enabled = true;
        subCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;

        //ボタンをしまう
        achievementPanel.gameObject.SetActive(false);
        historyBtn.gameObject.SetActive(false);
        recordBtn.gameObject.SetActive(false);
        goalBtn.gameObject.SetActive(false);
        configBtn.SetActive(false);

        //メインUIをしまう
        startButton.SetActive(false);
        balloonCanvas.gameObject.SetActive(false);

        //ゲーム内のライトを探す
        PointLight = GameObject.Find("PointLight").GetComponent<Light>();
        // The lights are looked up by object name each time and stored in the fields the intensity
        // callbacks write to. GameObject.Find returns active objects only, so these must be
        // active.
        PointLightNearTable = GameObject.Find("PointLightNearTable").GetComponent<Light>();
        DirectionalLight = GameObject.Find("DirectionalLight").GetComponent<Light>();

        //一瞬画面が映るのを防止する為に順番を変更
        effectCanvasRelateBaby = GameObject.Find("EffectCanvasRelateBaby").GetComponent<Canvas>();
        // Must be assigned before the coroutine's tween starts, because
        // OnUpdateEffectPanelRelateBabyPositionX writes to this RectTransform.
        effectPanelRelateBaby = effectCanvasRelateBaby.transform.FindChild("Panel").gameObject;
        effectPanelRelateBabyRectTransform = effectPanelRelateBaby.GetComponent<RectTransform>();

        //アニメーション一連
        StartCoroutine(PushRotateMainCameraWrapCoroutine());

        //全部初期化
        CurrentState.name = string.Empty;
        // The coroutine has paused at its first yield, so these resets run in this frame, before
        // any step of the sequence.
        CurrentState.currentJob = string.Empty;
        CurrentState.currentLife = string.Empty;
        CurrentState.currentSatori = string.Empty;
        CurrentState.specialName = false;
    }

    IEnumerator PushRotateMainCameraWrapCoroutine()
    {
        // Waiting one frame lets the caller finish first. The relate-baby panel then slides from 0
        // to twice the screen width while the lights fade to 0 over 0.6 seconds, and the two
        // 1.2-second waits cover the camera and baby animations.
        yield return null;
        //アニメ時間
        float animateTime = 0.6f;

        //アニメーションさせるのでiTweenを使用。赤ちゃんカスタムアニメの展開用のエフェクトパネルを画面外へ
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", Screen.width * 2, "time", animateTime, "easeType", "linear", "onupdate", "OnUpdateEffectPanelRelateBabyPositionX"));


        //カメラをアニメーションさせる
        Camera.main.GetComponentInParent<Animator>().SetBool("RotateMainCameraWrap", true);


        //ライト強度を薄く
        iTween.ValueTo(this.gameObject, iTween.Hash("from", PointLight.intensity, "to", 0, "time", animateTime, "easeType", "linear", "onupdate", "OnUpdatePointLightintensity"));
        iTween.ValueTo(this.gameObject, iTween.Hash("from", DirectionalLight.intensity, "to", 0, "time", animateTime, "easeType", "linear", "onupdate", "OnUpdateDirectionalLightintensity"));

        ////名付けアニメーションへ移動
        yield return new WaitForSeconds(1.2f);  //アニメーション中は待機を入れる

        // CreateBabyObjects clears this flag again, so the baby starts in its normal place in the
        // next run.
        babyPosition[0].GetComponent<Animator>().SetBool("MoveBabyMiniWrap", true); //赤ちゃんミニWrapに移動アニメ
        yield return new WaitForSeconds(1.2f);  //アニメーション中は待機を入れる

        //吹き出しを見せる
        balloonCanvas.gameObject.SetActive(true);
        // First sentence array of the tier's text; its callback shows the name field and the OK
        // button after the last sentence.
        string[] str = CurrentState.startBabyText[0];

        BalloonCallBackMethod = () =>
        {
            nameOK.SetActive(true);
            inputField.gameObject.SetActive(true);
        };
        BalloonMethodWithCallBack(str);
    }
    //iTween.ValueToから持ってきたカスタムコールバック
    void OnUpdateEffectPanelRelateBabyPositionX(float val)
    {
        // iTween calls this by the name given as onupdate, passing the current tweened value, so
        // the method name must match that string exactly.
        effectPanelRelateBabyRectTransform.anchoredPosition = new Vector2(val, 0f);
    }
    //iTween.ValueToから持ってきたカスタムコールバック
    void OnUpdatePointLightintensity(float val)
    {
        // Both point lights get the value of the tween that starts at PointLight's intensity, so
        // the table light also ends at 0.
        PointLight.intensity = val;
        PointLightNearTable.intensity = val;
    }
    //iTween.ValueToから持ってきたカスタムコールバック
    void OnUpdateDirectionalLightintensity(float val)
    {
        DirectionalLight.intensity = val;
    }

    //決定ボタンタップメソッド(サウンドのみの為上限あり)
    public void PushNameButton()
    {

        // Names of 1 to 30 characters are accepted, counted as UTF-16 code units. Anything else
        // plays the error sound and returns with the input still open.
        string text = inputField.text;
        if (text.Length == 0 || text.Length > 30)
        {
            audioManager.BadSE();
            return;
        }
        else
        {
            audioManager.buttonSE("nameOK");
            CurrentState.name = text;
            // The special-name lookup reads CurrentState.name, so it must run after the name is
            // stored.
            SearchSpecialName();
        }

        inputField.text = string.Empty;
        inputField.gameObject.SetActive(false);
        nameOK.SetActive(false);

        // Builds the status hash that DecidePopulation later reads when the result is scored.
        CreateHashForName();    //名前からハッシュ取得

        // Second sentence array; its callback resets and shows the status selection canvas.
        string[] str = CurrentState.startBabyText[1];

        BalloonCallBackMethod = () =>
        {
            selectCanvasManager.InitializeCanvasManager();
            selectCanvasManager.gameObject.SetActive(true);
        };
        BalloonMethodWithCallBack(str);

    }

    //名前からスペシャルネーム判定
    private void SearchSpecialName() {
        CurrentState.specialName = false;
        // The name is compared case-insensitively with COLLATE NOCASE. Single quotes are doubled
        // so a name containing one stays inside the SQL string literal.
        SqliteDatabase sqlDB = new SqliteDatabase("GameFour.db");
        string query = string.Format("SELECT SPId FROM SearchSPName WHERE name COLLATE NOCASE = '{0}';" , CurrentState.name.Replace("'", "''"));

        DataTable dt = sqlDB.ExecuteQuery(query);
        //ヒットしたら２はいる
        if (dt.Rows.Count > 0)
        {
            // The SPId from the first matching row selects a SpecialName row; that row must exist,
            // since Rows[0] is read without a count check.
            int spId = (int)dt.Rows[0]["SPId"];

            query = string.Format("SELECT * FROM SpecialName WHERE id = {0};", spId);

            dt = sqlDB.ExecuteQuery(query);
            CurrentState.specialJobId = (int)dt.Rows[0]["jobId"];
            // A jobId of 0 marks a name that is listed but not treated as special.
            if (CurrentState.specialJobId == 0) {
                CurrentState.specialName = false;
                return;
            }
            CurrentState.specialSentencePattern = (int)dt.Rows[0]["sentence"];
            CurrentState.specialNameStatus = new string[] {(string)dt.Rows[0]["status1"],(string)dt.Rows[0]["status2"],(string)dt.Rows[0]["status3"]};
            if ((string)dt.Rows[0]["endText"] != string.Empty)
            {
                // An empty endText leaves any earlier pending talk untouched.
                CurrentState.specialNameTalk = (string)dt.Rows[0]["endText"];
            }

            CurrentState.specialName = true;
        }
    }

    //ステータス決定ボタンタップメソッド
    public void PushNewLifeButton()
    {

        audioManager.buttonSE("buttonOK");

        // Commits the chosen statuses before the UI is hidden.
        selectCanvasManager.PushAddStatusButton();

        //UI類を画面上から切る
        HideMainSceneUi();


        // Third sentence array; its callback starts the scene change after a 0.6-second pause.
        string[] str = CurrentState.startBabyText[2];

        BalloonCallBackMethod = () =>
        {
            StartCoroutine(MoveNextSceneWithEffectCoroutine(0.6f));
        };
        BalloonMethodWithCallBack(str);

    }

    //動かすのはめんどくさい。Resultも同じメソッドなら一個で済む
    private void HideMainSceneUi()
    {

        // Only deactivates the canvases; the persistent objects stay alive for the later result
        // screen.
        mainUiCanvas.gameObject.SetActive(false);
        selectCanvasManager.gameObject.SetActive(false);
        resultCanvas.gameObject.SetActive(false);

    }

    //とびらアニメのポジションを左から右へ移動メソッド起動。ゲームロード
    IEnumerator MoveNextSceneWithEffectCoroutine(float startWaitTime = 0f)
    {

        if (startWaitTime != 0f)
        {
            yield return new WaitForSeconds(startWaitTime);
        }

        //ゲーム移動前に使われるので、ここに組み込む
        audioManager.WhiteOut(2);
        // The door panel tweens from 0 to -2 screen widths over animatePanelTime, and the wait
        // below matches that duration so the scene work happens after the first leg ends.
        animatePanelBetweenSection(0, Screen.width * -2);


        yield return new WaitForSeconds(animatePanelTime); //メソッドの一部を停止させて0.5秒待つ


        //非表示
        balloonCanvas.gameObject.SetActive(false);
        effectCanvasRelateBaby.gameObject.SetActive(false);

        //コールバック関数を起動ーー＞赤ちゃんの破壊処理
        destroyBabyCallBackMethod();

        // シーンをロード
        SceneManager.LoadScene("Road");

        // This object survives the load through DontDestroyOnLoad, so the coroutine continues in
        // the Road scene and runs the second leg, from -2 to -4 screen widths, after
        // waitPanelTime.
        yield return new WaitForSeconds(waitPanelTime); //早すぎて無理だから色々段階追加

        //とびらのアニメーションを基に戻す
        animatePanelBetweenSection(Screen.width * -2, Screen.width * -4);
    }

    //吹き出しによるsentenceBox数分、メッセージに載せる。最後に空を入れると止まる
    public void BalloonMethodWithCallBack(string[] originStr = null, bool onSound = false)
    {
        // Calling with an array starts a sequence, shows the triangle and resets the counter;
        // calling with null advances the current sequence. The index is Length minus the remaining
        // count, so a 3-sentence array gives indices 0, 1 and 2 over three calls.
        if (originStr != null)
        {
            balloonSankaku.gameObject.SetActive(true);
            BalloonNextSentenceBox = originStr;
            BalloonNextSentenceBoxCount = originStr.Length;
        }

        // Once nothing is left, further calls do nothing, so the callback fires only once per
        // sequence.
        if (BalloonNextSentenceBoxCount == 0)

        {
            return;
        }

        string val = BalloonNextSentenceBox[BalloonNextSentenceBox.Length - BalloonNextSentenceBoxCount];
        // An empty sentence keeps the current text but still uses up a step.
        if (val != string.Empty)
        {
            ChangeBalloonText(val);
        }

        if (onSound)
        {
            audioManager.buttonSE("balloon");
        }

        BalloonNextSentenceBoxCount--;
        // On the last sentence the triangle is hidden and the callback runs. A one-sentence array
        // therefore fires its callback in the same call that shows it.
        if (BalloonNextSentenceBoxCount == 0 && BalloonCallBackMethod != null)
        {
            balloonSankaku.gameObject.SetActive(false);
            BalloonCallBackMethod();
        }

    }

    /// <summary>
    /// Sentence array of the running sequence, kept between calls.
    /// </summary>
    private string[] BalloonNextSentenceBox;
    /// <summary>
    /// Sentences still to show; 0 means no sequence is pending.
    /// </summary>
    private int BalloonNextSentenceBoxCount;

    //バルーンテキストの変更
    void ChangeBalloonText(string val)
    {

        // Retriggers the balloon's appear animation on every text change.
        balloonCanvas.GetComponentInChildren<Animator>().SetTrigger("ViewBalloon");

        // Font size is a fraction of screen height that shrinks as the text grows, in ten bands
        // from 5 characters or fewer to more than 70. Example: a 25-character text on a
        // 1920-pixel-high screen falls in the over-20 band, and 1920 / 18.46 ≈ 104.01 rounds to
        // 104.
        if (val.Length > 70)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 30f);
        }
        else if (val.Length > 40)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 24f);
        }
        else if (val.Length > 32)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 21.81f);
        }
        else if (val.Length > 26)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 20f);
        }
        else if (val.Length > 20)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 18.46f);
        }
        else if (val.Length > 16)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 16f);
        }
        else if (val.Length > 12)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 13.33f);
        }
        else if (val.Length >8)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 12f);
        }
        else if (val.Length > 5)
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 9.6f);
        }
        else
        {
            balloonText.fontSize = Mathf.RoundToInt(Screen.height / 8f);
        }


        balloonText.text = val;
    }

    //0~25に押し込んで名前からハッシュ取得
    void CreateHashForName()
    {
        //キャストして分割
        byte[] bs = System.Text.Encoding.UTF8.GetBytes(CurrentState.name);

        //ハッシュ計算
        MD5CryptoServiceProvider csp = new MD5CryptoServiceProvider();
        // The MD5 of the UTF-8 name is 16 bytes, so the digits depend only on the name unless the
        // fallback below is taken.
        byte[] result = csp.ComputeHash(bs);

        //領域解放
        csp.Clear();
        StringBuilder sb = new StringBuilder();

        foreach (byte b in result)
        {
            // Each byte is written in decimal without padding, 1 to 3 digits, so the string is 16
            // to 48 characters long. Example: bytes 5 and 200 add "5200".
            sb.Append(b.ToString("g"));
        }

        //ハッシュ取得
        string num = sb.ToString();

        //ハッシュが短い場合はMINコードの3の倍数に
        if (num.Length < 26)
        {
            // A short digit string is replaced by the decimal text of three random integers joined
            // together, so such a name gets a new hash on each run.
            int cache1 = UnityEngine.Random.Range(0, 999999999);
            int cache2 = UnityEngine.Random.Range(0, 999999999);
            int cache3 = UnityEngine.Random.Range(0, 999999999);
            num = cache1.ToString() + cache2.ToString() + cache3.ToString();
        }
        //記録情報渡す。MainManagerスクリプトにあることを忘れないように
        CurrentState.statusHash = num;
    }

    //resultPanelの数値を割り出す
    public void ViewResult()
    {
        // Order matters here: the score is computed from statusHash and currentLv before
        // ResetCurrentState clears them, and the save comes after the totals, log and trophies are
        // updated.
        resultCanvas.gameObject.SetActive(true);

        resultNameText.text = CurrentState.name + "の人生";
        resultMainText.text = CurrentState.resultText;


        //結果斧画面
        long resultScore = DecidePopulation();

        AddRecordValue(resultScore);

        WriteLogInfo(resultScore);
        WriteTrophyInfo(resultScore);

        //灰色でLightだから
        this.gameObject.GetComponent<RecordManager>().Redisplay();
        // Level, job and life are passed as arguments, so the reset below does not change this
        // call's inputs.
        this.gameObject.GetComponent<ResultManager>().StagingCalculateScore(CurrentState.currentLv, resultScore, CurrentState.currentJob, CurrentState.currentLife);

        //数値が割り出したらロード用データをセーブ
        DataManager.SaveCurrentData();

        //初期化必要
        ResetCurrentState();
    }

    //人の数得る
    long DecidePopulation()
    {

        // Digits 8 to 11 of the hash, divided by 13 and taken modulo 3, pick pattern 0, 1 or 2.
        // Example: "1234" gives 1234 / 13 = 94, and 94 % 3 = 1.
        int statusHashConvert = int.Parse(CurrentState.statusHash.Substring(8, 4)) / 13 % 3;

        //中央値を求める
        float random = int.Parse(CurrentState.statusHash.Substring(5, 1)) + 1;

        //尺取り虫
        if (CurrentState.currentLv > 1000)
        {
            // The sixth hash digit plus 1 (1 to 10) is the base multiplier. Above level 100 a
            // pattern-based bonus is added, and pattern 2 adds nothing except above level 1000.
            switch (statusHashConvert)
            {
                case 0:
                    random = 10000 + random;
                    break;
                case 1:
                    random = 5000 + random;
                    break;
                case 2:
                    random = 2000 + random;
                    break;
            }
        }
        else if (CurrentState.currentLv > 500)
        {
            switch (statusHashConvert)
            {
                case 0:
                    random = 1000 + random;
                    break;
                case 1:
                    random = 500 + random;
                    break;
                case 2:
                    break;
            }
        }
        else if (CurrentState.currentLv > 300)
        {
            switch (statusHashConvert)
            {
                case 0:
                    random = 400 + random;
                    break;
                case 1:
                    random = 200 + random;
                    break;
                case 2:
                    break;
            }
        }
        else if (CurrentState.currentLv > 200)
        {
            switch (statusHashConvert)
            {
                case 0:
                    random = 100 + random;
                    break;
                case 1:
                    random = 50 + random;
                    break;
                case 2:
                    break;
            }
        }
        else if (CurrentState.currentLv > 100)
        {
            switch (statusHashConvert)
            {
                case 0:
                    random = 40 + random;
                    break;
                case 1:
                    random = 20 + random;
                    break;
                case 2:
                    break;
            }
        }
        else if (CurrentState.currentLv >= 15 && CurrentState.currentLv < 20)
        {
            // Levels 15 to 19, and levels below 15, replace the multiplier with small fractions
            // for patterns 0 and 1; levels 20 to 100 keep the plain multiplier.
            switch (statusHashConvert)
            {
                case 0:
                    random = 0.5f;
                    break;
                case 1:
                    random = 0.1f;
                    break;
                case 2:
                    break;
            }
        }
        else if (CurrentState.currentLv < 15)
        {
            switch (statusHashConvert)
            {
                case 0:
                    random = 0.05f;
                    break;
                case 1:
                    random = 0.02f;
                    break;
                case 2:
                    break;
            }
        }

        //AとBで重要数値を掛け合わせて、結果人口を求める
        long resultScore = (long)Mathf.Round(CurrentState.currentLv * CurrentState.currentLv * random);

        //体裁が悪いから0人は排除
        if (CurrentState.currentLv < 10)
        {
            // The score is level squared times the multiplier, rounded. Example: level 250,
            // pattern 0 and sixth digit 4 give 100 + 5 = 105, and 250 × 250 × 105 = 6,562,500.
            // Below level 10 the score is replaced by 0, 1 or 3 according to the pattern.
            switch (statusHashConvert)
            {
                case 0:
                    resultScore = 0;
                    break;
                case 1:
                    resultScore = 1;
                    break;
                case 2:
                    resultScore = 3;
                    break;
            }
        }

        return resultScore;
    }

    //アレイにぶち込む
    void AddRecordValue(long score)
    {

        // TotalWorldPlus is the running total that PushCloseResultUi compares with TargetMoney.
        DataManager.LoadData.TotalWorldPlus += score;

        // Each category total below gets score × status / Sum, truncated toward zero, so the parts
        // can add up to slightly less than the score. Example: score 1000, Music 3 and Sum 10 add
        // 300 to MusicWorld.
        float Sum = CurrentState.Pedigree + CurrentState.Sports + CurrentState.Music + CurrentState.Illust + CurrentState.Literature + CurrentState.Machine + CurrentState.Communication + CurrentState.Education + CurrentState.Medicine + CurrentState.Entertainment + CurrentState.Nature + CurrentState.Craftsman + CurrentState.Physical + CurrentState.Servant + CurrentState.Brain + CurrentState.Food + CurrentState.Creator + CurrentState.ForeignCo + CurrentState.Aesthetics + CurrentState.Business + CurrentState.Mathematics + CurrentState.Law + CurrentState.Individual + CurrentState.Curiosity + CurrentState.Fantasy;

        DataManager.LoadData.PedigreeWorld += (long)(score * (CurrentState.Pedigree / Sum));
        DataManager.LoadData.SportsWorld += (long)(score * (CurrentState.Sports / Sum));
        DataManager.LoadData.MusicWorld += (long)(score * (CurrentState.Music / Sum));
        DataManager.LoadData.IllustWorld += (long)(score * (CurrentState.Illust / Sum));
        DataManager.LoadData.LiteratureWorld += (long)(score * (CurrentState.Literature / Sum));
        DataManager.LoadData.MachineWorld += (long)(score * (CurrentState.Machine / Sum));
        DataManager.LoadData.CommunicationWorld += (long)(score * (CurrentState.Communication / Sum));
        DataManager.LoadData.EducationWorld += (long)(score * (CurrentState.Education / Sum));
        DataManager.LoadData.MedicineWorld += (long)(score * (CurrentState.Medicine / Sum));
        DataManager.LoadData.EntertainmentWorld += (long)(score * (CurrentState.Entertainment / Sum));
        DataManager.LoadData.NatureWorld += (long)(score * (CurrentState.Nature / Sum));
        DataManager.LoadData.CraftsmanWorld += (long)(score * (CurrentState.Craftsman / Sum));
        DataManager.LoadData.PhysicalWorld += (long)(score * (CurrentState.Physical / Sum));
        DataManager.LoadData.ServantWorld += (long)(score * (CurrentState.Servant / Sum));
        DataManager.LoadData.BrainWorld += (long)(score * (CurrentState.Brain / Sum));
        DataManager.LoadData.FoodWorld += (long)(score * (CurrentState.Food / Sum));
        DataManager.LoadData.CreatorWorld += (long)(score * (CurrentState.Creator / Sum));
        DataManager.LoadData.ForeignCoWorld += (long)(score * (CurrentState.ForeignCo / Sum));
        DataManager.LoadData.AestheticsWorld += (long)(score * (CurrentState.Aesthetics / Sum));
        DataManager.LoadData.BusinessWorld += (long)(score * (CurrentState.Business / Sum));
        DataManager.LoadData.MathematicsWorld += (long)(score * (CurrentState.Mathematics / Sum));
        DataManager.LoadData.LawWorld += (long)(score * (CurrentState.Law / Sum));
        DataManager.LoadData.IndividualWorld += (long)(score * (CurrentState.Individual / Sum));
        DataManager.LoadData.CuriosityWorld += (long)(score * (CurrentState.Curiosity / Sum));
        DataManager.LoadData.FantasyWorld += (long)(score * (CurrentState.Fantasy / Sum));
    }

    //ログ情報の更新メソッド
    void WriteLogInfo(long score)
    {
        //配列情報を更新
        DataManager.LoadData.LogInfo4 = (string[])DataManager.LoadData.LogInfo3.Clone();
        // The history shifts down one slot and the oldest entry, in LogInfo4, is dropped. Cloning
        // makes LogInfo2 a separate array, so LogInfo1 can be overwritten in place without
        // changing it.
        DataManager.LoadData.LogInfo3 = (string[])DataManager.LoadData.LogInfo2.Clone();
        DataManager.LoadData.LogInfo2 = (string[])DataManager.LoadData.LogInfo1.Clone();

        // Slot layout shared with the trophy arrays: 0 baby number, 1 name, 2 to 6 the five added
        // statuses, 7 "Lv" plus level, 8 formatted population.
        DataManager.LoadData.LogInfo1[0] = CurrentState.spiritNo;
        DataManager.LoadData.LogInfo1[1] = CurrentState.name;
        DataManager.LoadData.LogInfo1[2] = CurrentState.addStatus[0];
        DataManager.LoadData.LogInfo1[3] = CurrentState.addStatus[1];
        DataManager.LoadData.LogInfo1[4] = CurrentState.addStatus[2];
        DataManager.LoadData.LogInfo1[5] = CurrentState.addStatus[3];
        DataManager.LoadData.LogInfo1[6] = CurrentState.addStatus[4];
        DataManager.LoadData.LogInfo1[7] = "Lv" + CurrentState.currentLv.ToString();
        DataManager.LoadData.LogInfo1[8] = ResultManager.ConvertPopulationText(score);
    }

    //実績情報の更新メソッド
    void WriteTrophyInfo(long score)
    {

        //今までの最大Lvを超えていたら実績を更新する
        if (DataManager.LoadData.TrophyConfirmationBox[0] < CurrentState.currentLv)
        {
            // TrophyConfirmationBox holds the record values: [0] highest level, [1] lowest level,
            // [2] highest score, [3] lowest score. Comparisons are strict, so a tie keeps the
            // earlier record.
            DataManager.LoadData.TrophyConfirmationBox[0] = CurrentState.currentLv;

            DataManager.LoadData.TrophyInfo1[0] = CurrentState.spiritNo;
            DataManager.LoadData.TrophyInfo1[1] = CurrentState.name;
            DataManager.LoadData.TrophyInfo1[2] = CurrentState.addStatus[0];
            DataManager.LoadData.TrophyInfo1[3] = CurrentState.addStatus[1];
            DataManager.LoadData.TrophyInfo1[4] = CurrentState.addStatus[2];
            DataManager.LoadData.TrophyInfo1[5] = CurrentState.addStatus[3];
            DataManager.LoadData.TrophyInfo1[6] = CurrentState.addStatus[4];
            DataManager.LoadData.TrophyInfo1[7] = "Lv" + CurrentState.currentLv.ToString();
            DataManager.LoadData.TrophyInfo1[8] = ResultManager.ConvertPopulationText(score);
        }

        //今までの最小Lvを超えていたら実績を更新する
        if (DataManager.LoadData.TrophyConfirmationBox[1] > CurrentState.currentLv)
        {
            // The minimum records update only when the stored value is greater, so they depend on
            // that slot's starting value in the save data.
            DataManager.LoadData.TrophyConfirmationBox[1] = CurrentState.currentLv;

            DataManager.LoadData.TrophyInfo2[0] = CurrentState.spiritNo;
            DataManager.LoadData.TrophyInfo2[1] = CurrentState.name;
            DataManager.LoadData.TrophyInfo2[2] = CurrentState.addStatus[0];
            DataManager.LoadData.TrophyInfo2[3] = CurrentState.addStatus[1];
            DataManager.LoadData.TrophyInfo2[4] = CurrentState.addStatus[2];
            DataManager.LoadData.TrophyInfo2[5] = CurrentState.addStatus[3];
            DataManager.LoadData.TrophyInfo2[6] = CurrentState.addStatus[4];
            DataManager.LoadData.TrophyInfo2[7] = "Lv" + CurrentState.currentLv.ToString();
            DataManager.LoadData.TrophyInfo2[8] = ResultManager.ConvertPopulationText(score);
        }

        //今までの最大Scoreを超えていたら実績を更新する
        if (DataManager.LoadData.TrophyConfirmationBox[2] < score)
        {
            DataManager.LoadData.TrophyConfirmationBox[2] = score;

            DataManager.LoadData.TrophyInfo3[0] = CurrentState.spiritNo;
            DataManager.LoadData.TrophyInfo3[1] = CurrentState.name;
            DataManager.LoadData.TrophyInfo3[2] = CurrentState.addStatus[0];
            DataManager.LoadData.TrophyInfo3[3] = CurrentState.addStatus[1];
            DataManager.LoadData.TrophyInfo3[4] = CurrentState.addStatus[2];
            DataManager.LoadData.TrophyInfo3[5] = CurrentState.addStatus[3];
            DataManager.LoadData.TrophyInfo3[6] = CurrentState.addStatus[4];
            DataManager.LoadData.TrophyInfo3[7] = "Lv" + CurrentState.currentLv.ToString();
            DataManager.LoadData.TrophyInfo3[8] = ResultManager.ConvertPopulationText(score);
        }

        //今までの最小Scoreを超えていたら実績を更新する
        if (DataManager.LoadData.TrophyConfirmationBox[3] > score)
        {
            DataManager.LoadData.TrophyConfirmationBox[3] = score;

            DataManager.LoadData.TrophyInfo4[0] = CurrentState.spiritNo;
            DataManager.LoadData.TrophyInfo4[1] = CurrentState.name;
            DataManager.LoadData.TrophyInfo4[2] = CurrentState.addStatus[0];
            DataManager.LoadData.TrophyInfo4[3] = CurrentState.addStatus[1];
            DataManager.LoadData.TrophyInfo4[4] = CurrentState.addStatus[2];
            DataManager.LoadData.TrophyInfo4[5] = CurrentState.addStatus[3];
            DataManager.LoadData.TrophyInfo4[6] = CurrentState.addStatus[4];
            DataManager.LoadData.TrophyInfo4[7] = "Lv" + CurrentState.currentLv.ToString();
            DataManager.LoadData.TrophyInfo4[8] = ResultManager.ConvertPopulationText(score);
        }
    }

    //人生が終わったらリセットする。名前はまだセーブデータに記録されている
    void ResetCurrentState()
    {
        // Clears the statuses and the score inputs for the next run. Name, currentJob,
        // currentLife, currentSatori, specialName, addStatus and spiritNo are kept, and ShareGame
        // relies on them after the result.
        int num = 0;

        CurrentState.Fantasy = num;
        CurrentState.Curiosity = num;
        CurrentState.Individual = num;
        CurrentState.Law = num;
        CurrentState.Mathematics = num;
        CurrentState.Business = num;
        CurrentState.Aesthetics = num;
        CurrentState.ForeignCo = num;
        CurrentState.Creator = num;
        CurrentState.Food = num;
        CurrentState.Brain = num;
        CurrentState.Servant = num;
        CurrentState.Physical = num;
        CurrentState.Craftsman = num;
        CurrentState.Nature = num;
        CurrentState.Entertainment = num;
        CurrentState.Medicine = num;
        CurrentState.Education = num;
        CurrentState.Communication = num;
        CurrentState.Machine = num;
        CurrentState.Literature = num;
        CurrentState.Illust = num;
        CurrentState.Music = num;
        CurrentState.Sports = num;
        CurrentState.Pedigree = num;

        CurrentState.statusHash = string.Empty;
        CurrentState.currentLv = 0;
        CurrentState.resultText = string.Empty;
        CurrentState.specialJobId = 0;
        CurrentState.specialSentencePattern = 0;
        CurrentState.specialNameStatus = new string[] {string.Empty,string.Empty,string.Empty};
    }

    //結果画面を閉じるときのメソッド
    public void PushCloseResultUi()
    {
        audioManager.StopBGM();
        audioManager.buttonSE("buttonOK");

        //UIボタンハイド
        this.gameObject.GetComponent<ResultManager>().hideUibutton();

        //世界人口をナインまで引き上げる
        if (DataManager.LoadData.TotalWorldPlus >= DataManager.LoadData.TargetMoney && DataManager.LoadData.GameSection < 9)
        {
            // Advances only while the section is below 9. Example: section 1 has a target of
            // 200,000, so a total of 210,000 starts the next-section sequence; otherwise the
            // result closes back to the main screen.
            StartCoroutine(NextGameSectionCoroutine());
        }
        else
        {
            StartCoroutine(PushCloseResultUiCoroutine());
        }
    }

    public void PushShareButton()
    {
        audioManager.buttonSE("buttonOK");
        StartCoroutine(ShareGame());
    }

    IEnumerator ShareGame()
    {
        // Any earlier screenshot is deleted first, so the wait below ends only once the new
        // capture has been written.
        string captureDirectory = Application.persistentDataPath;
        string captureFileName = "ScreenShot.png";
        string capturePath = Path.Combine(captureDirectory, captureFileName);

        // キャプチャ画像削除
        if (File.Exists(capturePath))
        {
            File.Delete(capturePath);
        }

        //UIボタンをハイドしてからの見栄えを良くする
        this.gameObject.GetComponent<ResultManager>().hideUibutton();

        // Waiting one frame lets the hidden buttons disappear from the rendered frame before the
        // capture.
        yield return null;
        // キャプチャ画像取得
        Application.CaptureScreenshot(captureFileName);

        //iOSが少し遅いので、ディアクティブを少し見えるように調整
        UnityEngine.Handheld.StartActivityIndicator();
        // ファイルの存在チェック
        yield return new WaitUntil(() => File.Exists(Application.isEditor ? captureFileName : capturePath));

        // The capture was given a bare file name, so the wait checks that name in the editor and
        // the persistent-data path elsewhere; the activity indicator shows while it waits.
        Handheld.StopActivityIndicator();

        //UIを戻す
        this.gameObject.GetComponent<ResultManager>().ViewUiButton();

        // A single-space pattern removes plain spaces only.
        string currentName = Regex.Replace(CurrentState.name, " ", string.Empty);//スペース削除
        string currentJob = Regex.Replace(CurrentState.currentJob, " ", string.Empty);//スペース削除
        string currentLife = Regex.Replace(CurrentState.currentLife, " ", string.Empty);//スペース削除

        string body;
        if (CurrentState.currentSatori == string.Empty)
        {
            // The text falls back to shorter forms. The life part is dropped when the text is over
            // 95 characters or the name is special; after that come a name-and-job form and then a
            // job-only form, each checked against 95 characters.
            body = "赤ちゃんに'" + currentName + "'って名前付けたら" + currentJob + "になった結果" + currentLife + "を送った #" + ConstBalloon.Game.APP_TITLE + " ";
            Debug.Log(body);
            Debug.Log(body.Length);
            if (body.Length > 95 || CurrentState.specialName) {
                body = "赤ちゃんに'" + currentName + "'って名前付けたら" + currentJob + "になった #" + ConstBalloon.Game.APP_TITLE + " ";
            }
        }
        else
        {
            string currentSatori = Regex.Replace(CurrentState.currentSatori, " ", string.Empty);//スペース削除
            body = "赤ちゃんに'" + currentName + "'って名前付けたら「" + currentSatori + "」とか言い出して" + currentJob + "になった結果" + currentLife + "を送った #" + ConstBalloon.Game.APP_TITLE + " ";
            Debug.Log(body);
            Debug.Log(body.Length);
            if (body.Length > 95 || CurrentState.specialName) {
                body = "赤ちゃんに'" + currentName + "'って名前付けたら「" + currentSatori + "」とか言い出して" + currentJob + "になった #" + ConstBalloon.Game.APP_TITLE + " ";
            }
        }

        if (body.Length > 95)
        {
            body = "'" + currentName + "'は" + currentJob + "になった #" + ConstBalloon.Game.APP_TITLE + " ";

            if (body.Length > 95)
            {
                body = "赤ちゃんに名前付けたら" + currentJob + "になった #" + ConstBalloon.Game.APP_TITLE + " ";
            }
        }

        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                // iPhone and Android share the text, the store link constant and the screenshot
                // path; other platforms only log the text.
                SocialConnector.Share(body, ConstBalloon.Game.APP_IOS_URL, capturePath);
                break;

            case RuntimePlatform.Android:
                SocialConnector.Share(body, ConstBalloon.Game.APP_ARD_URL, capturePath);
                break;
            default:
                Debug.Log(body);
                break;
        }
    }

    IEnumerator PushCloseResultUiCoroutine()
    {

        //とびらアニメを展開
        animatePanelBetweenSection(0, Screen.width * -2);

        // The fixed 0.5-second waits match the default animatePanelTime; the UI swap and the new
        // babies happen while the door panel is between legs.
        yield return new WaitForSeconds(0.5f); //メソッドの一部を停止させて0.5秒待つ

        audioManager.StartMainBGM();

        resultCanvas.gameObject.SetActive(false);
        mainUiCanvas.gameObject.SetActive(true);

        startButton.SetActive(true);
        achievementPanel.gameObject.SetActive(true);
        achievementPanel.GetComponentInChildren<Text>().text = "次の目標\u00A0" + ResultManager.ConvertPopulationText(DataManager.LoadData.TargetMoney) + "\u00A0(" + Mathf.Round(DataManager.LoadData.TotalWorldPercent*100) + "%)";
        historyBtn.gameObject.SetActive(true);
        recordBtn.gameObject.SetActive(true);
        goalBtn.gameObject.SetActive(true);
        configBtn.SetActive(true);

        // Spawns a fresh set of babies for the next run, which also rolls the rarity counters
        // again.
        CreateBabyObjects();
        yield return new WaitForSeconds(0.2f); //すぐやるから０.２秒待つ
        animatePanelBetweenSection(Screen.width * -2, Screen.width * -4);

        yield return new WaitForSeconds(0.5f); //メソッドの一部を停止させて0.5秒待つ


        StartRandomBalloon();
    }

    //世界人口を超えていたら次のゲームスセクションへ
    IEnumerator NextGameSectionCoroutine()
    {

        //とびらアニメを展開
        animatePanelBetweenSection(0, Screen.width * -2);

        yield return new WaitForSeconds(0.5f); //メソッドの一部を停止させて0.5秒待つ

        audioManager.StartMainBGM();

        resultCanvas.gameObject.SetActive(false);
        startButton.SetActive(true);
        achievementPanel.gameObject.SetActive(true);
        achievementPanel.GetComponentInChildren<Text>().text = "次の目標\u00A0" + ResultManager.ConvertPopulationText(DataManager.LoadData.TargetMoney) + "\u00A0(" + Mathf.Round(DataManager.LoadData.TotalWorldPercent * 100) + "%)";
        historyBtn.gameObject.SetActive(true);
        recordBtn.gameObject.SetActive(true);
        goalBtn.gameObject.SetActive(true);
        configBtn.SetActive(true);
        // The main UI canvas ends inactive here, so its buttons stay hidden until
        // NewGameStartCoroutine calls StartMethod.
        mainUiCanvas.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f); //すぐやるから０.２秒待つ
        animatePanelBetweenSection(Screen.width * -2, Screen.width * -4);

        yield return new WaitForSeconds(0.5f); //メソッドの一部を停止させて0.5秒待つ

        balloonCanvas.gameObject.SetActive(true);

        // Talk is indexed by the finished section minus one, so finishing section 1 uses Talk[0];
        // the callback starts the next section as section + 1.
        string[] str = ConstBalloon.NextGameTalk.Talk[DataManager.LoadData.GameSection - 1];

        BalloonCallBackMethod = () =>
        {
            StartCoroutine(NewGameStartCoroutine(DataManager.LoadData.GameSection + 1));
        };
        BalloonMethodWithCallBack(str);

    }

    //パネルを移動させる前に初期化する。ボタンにくっつけても良い
    public void animatePanelBetweenSection(float from, float to)
    {
        // Every door move goes through this one tween on this GameObject, which drives
        // OnUpdateEffectPanelPositionX. Callers pass 0 to -2 screen widths for the first leg and
        // -2 to -4 for the second.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", from, "to", to, "time", animatePanelTime, "easeType", "linear", "onupdate", "OnUpdateEffectPanelPositionX"));
    }

    //アニメーションさせるのでiTweenを使用
    void OnUpdateEffectPanelPositionX(float val)
    {
        effectPanelRectTransform.anchoredPosition = new Vector2(val, 0f);
    }

    /// <summary>
    /// ニューゲームで言うことをしゃべって初期化してスタート
    /// </summary>
    public void NewGameStart()
    {
        balloonCanvas.gameObject.SetActive(true);

        string[] str = ConstBalloon.NewGameTalk.Talk;
        BalloonCallBackMethod = () =>
        {
            // Section 1 is passed, so a fresh game starts at the first target.
            StartCoroutine(NewGameStartCoroutine(1));
        };
        BalloonMethodWithCallBack(str);
    }

    /// <summary>
    /// ニューゲームの時間待ちの処理が走った後の処理
    /// </summary>
    IEnumerator NewGameStartCoroutine(int section)
    {

        //とびらアニメを展開
        animatePanelBetweenSection(0, Screen.width * -2);

        yield return new WaitForSeconds(0.5f); //メソッドの一部を停止させて0.5秒待つ

        //ゲームをニューゲームにリセットする
        DataManager.LoadData.GameSection = section;
        // UpTargetMoney reads GameSection, so it runs after the section is set and before the
        // save, and the saved section and target match.
        this.UpTargetMoney();
        this.gameObject.GetComponent<RecordManager>().Redisplay();

        //数値が割り出したらロード用データをセーブ
        DataManager.SaveCurrentData();

        balloonCanvas.gameObject.SetActive(false);
        // StartMethod spawns the babies and shows the main UI while the panel is between legs.
        StartMethod();
        yield return new WaitForSeconds(0.2f); //すぐやるから０.２秒待つ
        animatePanelBetweenSection(Screen.width * -2, Screen.width * -4);

        yield return new WaitForSeconds(0.5f); //メソッドの一部を停止させて0.5秒待つ


        StartRandomBalloon();
        //最初の赤ちゃん登場


    }

    /// <summary>
    /// 世界人口とターゲット人口を差し替えるメソッド
    /// </summary>
    private void UpTargetMoney()
    {
        // Targets rise from 200,000 at section 1 to 10^16 at section 9; a section outside 1 to 9
        // leaves TargetMoney as it was.
        switch (DataManager.LoadData.GameSection)
        {
            case 1:
                DataManager.LoadData.TargetMoney = 200000;
                break;
            case 2:
                DataManager.LoadData.TargetMoney = 10000000;
                break;
            case 3:
                DataManager.LoadData.TargetMoney = 1000000000;
                break;
            case 4:
                DataManager.LoadData.TargetMoney = 100000000000;
                break;
            case 5:
                DataManager.LoadData.TargetMoney = 1000000000000;
                break;
            case 6:
                DataManager.LoadData.TargetMoney = 10000000000000;
                break;
            case 7:
                DataManager.LoadData.TargetMoney = 100000000000000;
                break;
            case 8:
                DataManager.LoadData.TargetMoney = 1000000000000000;
                break;
            case 9:
                DataManager.LoadData.TargetMoney = 10000000000000000;
                break;
        }
    }
}
