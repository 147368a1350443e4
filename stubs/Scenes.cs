// Stand-in for the Unity scene files Main.unity and Road.unity: builds in code the objects each scene
// held, names and tags them, and sets every field the Inspector set. Art is blank: empty objects,
// a Text where the code writes one, AudioClips with only a name.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		EngineLoop.RegisterScene("Main", BuildMain);
		EngineLoop.RegisterScene("Road", BuildRoad);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		var t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A button is an object with its label Text on it.
	static GameObject Button(string name, GameObject parent, string label, bool active = true)
	{
		var go = Obj(name, parent, active);
		go.AddComponent<Text>().text = label;
		return go;
	}

	// A prefab is an asset: not in the scene until it is instantiated.
	static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		go.prefab = true;
		EngineLoop.roots.Remove(go);
		return go;
	}

	static AudioClip[] Clips(params string[] names) { return names.Select(n => new AudioClip(n)).ToArray(); }

	static void BuildMain()
	{
		var holder = Obj("MainManager");
		var main = holder.AddComponent<MainManager>();
		var record = holder.AddComponent<RecordManager>();
		var result = holder.AddComponent<ResultManager>();

		var audioObject = Obj("AudioSource");
		audioObject.AddComponent<AudioSource>();
		var audio = main.audioManager = audioObject.AddComponent<AudioManager>();
		audio.mainBGM = new AudioClip("mainBGM");
		audio.roadBGM = new AudioClip("roadBGM");
		audio.badSE = new AudioClip("bad");
		audio.buttonSEs = Clips("start", "nameOK", "buttonOK", "balloon", "openR", "closeR");
		audio.whiteOutSEs = Clips("whiteOut1", "whiteOut2");
		audio.challengeSEs = Clips("challenge1", "challenge2", "challenge3");
		audio.stagingSEs = Clips("staging1", "staging2", "staging3", "staging4", "staging5");
		audio.popUpStatusSEs = Clips("popUpStatus1");
		audio.resultSEs = Clips("result1", "result2");

		// 素質選択キャンバス
		var selectCanvas = Obj("SelectCanvas");
		selectCanvas.AddComponent<Canvas>();
		var select = main.selectCanvasManager = selectCanvas.AddComponent<SelectCanvasManager>();
		select.statusButtons = Enumerable.Range(0, 25)
			.Select(i => Button("Status_" + SentenceManager.SwitchStatusText(i), selectCanvas, "")).ToArray();
		select.selectedText = Label("SelectedStatus", selectCanvas);
		select.decideButton = Button("DecideButton", selectCanvas, "決定", false);

		// 吹き出し
		var balloonCanvas = Obj("BalloonCanvas");
		main.balloonCanvas = balloonCanvas.AddComponent<Canvas>();
		var balloonPanel = Obj("BalloonPanel", balloonCanvas);
		balloonPanel.AddComponent<Animator>();
		main.balloonText = Label("BalloonText", balloonPanel);
		main.balloonSankaku = Obj("BalloonSankaku", balloonPanel).AddComponent<Image>();
		record.balloonPanel = balloonPanel;

		// メインUI
		var ui = Obj("MainUiCanvas");
		main.mainUiCanvas = ui.AddComponent<Canvas>();
		main.startButton = record.startButton = Button("StartButton", ui, "はじめる");
		main.achievementPanel = Obj("AchievementPanel", ui).AddComponent<Image>();
		Label("AchievementText", main.achievementPanel.gameObject);
		main.historyBtn = Obj("HistoryButton", ui).AddComponent<Image>();
		main.recordBtn = Obj("RecordButton", ui).AddComponent<Image>();
		main.goalBtn = Obj("GoalButton", ui).AddComponent<Image>();
		main.configBtn = Obj("ConfigButton", ui);
		record.logButton = main.historyBtn.gameObject;
		record.trophyButton = main.goalBtn.gameObject;
		main.inputField = Obj("NameInputField", ui).AddComponent<InputField>();
		main.nameOK = Button("NameOKButton", ui, "OK", false);
		record.RecordPanel = Obj("RecordPanel", ui, false);
		foreach (var f in typeof(RecordManager).GetFields().Where(f => f.FieldType == typeof(Text)))
			f.SetValue(record, Label(f.Name, record.RecordPanel));

		// 結果
		var resultCanvas = Obj("ResultCanvas");
		main.resultCanvas = result.resultCanvas = resultCanvas.AddComponent<Canvas>();
		main.resultNameText = Label("ResultNameText", resultCanvas);
		main.resultMainText = Label("ResultMainText", resultCanvas);
		main.populationText = Label("PopulationText", resultCanvas);
		result.totalScore = Label("TotalScore", resultCanvas);
		result.totalScore.gameObject.AddComponent<Animator>();
		result.rankText = Label("RankText", resultCanvas);
		result.resultOkButton = Button("ResultOKButton", resultCanvas, "OK", false);
		result.resultShareButton = Button("ShareButton", resultCanvas, "シェア", false);
		result.movingScore = Prefab("MovingScore");
		result.movingScore.AddComponent<Text>();
		result.movingScore.AddComponent<Animator>();

		// とびらアニメ
		var effectCanvas = Obj("EffectCanvas");
		main.effectCanvas = effectCanvas.AddComponent<Canvas>();
		main.effectPanel = Obj("EffectPanel", effectCanvas);
		var relateBaby = Obj("EffectCanvasRelateBaby");
		main.effectCanvasRelateBaby = relateBaby.AddComponent<Canvas>();
		main.effectPanelRelateBaby = Obj("Panel", relateBaby);

		main.PointLight = Obj("PointLight").AddComponent<Light>();
		main.PointLightNearTable = Obj("PointLightNearTable").AddComponent<Light>();
		main.DirectionalLight = Obj("DirectionalLight").AddComponent<Light>();

		var cameraWrap = Obj("MainCameraWrap");
		cameraWrap.AddComponent<Animator>();
		record.mainCameraWrap = cameraWrap;
		var mainCamera = Obj("MainCamera", cameraWrap);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		var subCamera = Obj("SubCamera");
		subCamera.tag = "SubCamera";
		subCamera.AddComponent<Camera>();
		subCamera.AddComponent<FlareLayer>();
		subCamera.AddComponent<GUILayer>();
		subCamera.AddComponent<UnityStandardAssets.ImageEffects.Antialiasing>();

		main.babyObjects = Enumerable.Range(0, 16).Select(i => Prefab("Baby" + i)).ToArray();
		main.babyPosition = Enumerable.Range(0, 5).Select(i => Obj("BabyPosition" + i)).ToArray();
		main.babyPosition[0].AddComponent<Animator>();

		Obj("GoogleAds").AddComponent<GoogleAdsScript>();
	}

	static void BuildRoad()
	{
		var holder = Obj("StagingManager");
		var staging = holder.AddComponent<StagingManager>();
		holder.AddComponent<SentenceManager>();

		var canvas = Obj("RoadCanvas");
		canvas.AddComponent<Canvas>();
		staging.nameText = Label("NameText", canvas);
		staging.lvText = Label("LvText", canvas);
		typeof(StagingManager).GetField("subtitleText", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(staging, Label("SubtitleText", canvas));
		staging.nextButton = Button("NextButton", canvas, "次へ");
		staging.SorF_Button = new[] { Button("ConfidentButton", canvas, ""), Button("UnsureButton", canvas, "") };
		staging.effectPanel = Obj("EffectPanel", canvas);
		var testCanvas = Obj("TestCanvas");
		staging.testCanvas = testCanvas.AddComponent<Canvas>();
		var statusTextParent = Obj("StatusTextParent");
		staging.statusTextParent = statusTextParent.AddComponent<Canvas>();

		staging.statusText = Prefab("StatusText");
		staging.statusText.AddComponent<Text>();

		// キャラクターと3D演出とパネル: 残りのGameObjectは全てプレハブ
		foreach (var f in typeof(StagingManager).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(staging) == null))
		{
			var prefab = Prefab(f.Name);
			if (f.Name.StartsWith("nonChr") || f.Name == "chrParent") prefab.tag = "StagingObj";
			if (f.Name == "chrParent") Obj("test_car_base2_big", prefab);
			else if (!f.Name.StartsWith("chr") && !f.Name.StartsWith("nonChr")) Label(f.Name, prefab);
			f.SetValue(staging, prefab);
		}
	}
}
