/*
 * Toggles a record panel that shows the money earned in each of twenty-five categories and the
 * progress toward the next target, all read from DataManager.LoadData. PushOpenRecordView picks
 * the direction from whether the panel is active. Opening refreshes the labels, hides ads and the
 * main buttons, pulls the camera wrapper back and grows the panel; closing reverses this and shows
 * ads again. A string flag blocks presses until the running coroutine finishes, and the camera and
 * balloon Animators are switched off meanwhile so iTween can drive their transforms.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RecordManager : MonoBehaviour
{
	public GameObject RecordPanel;
	public GameObject mainCameraWrap;
	public GameObject startButton;
	public GameObject logButton;
	public GameObject trophyButton;
	public GameObject balloonPanel;
	
	public Text TitleText;
	public Text TotalWorld;
	public Text TotalWorldPlus;
	public Text PedigreeWorld;
	public Text SportsWorld;
	public Text MusicWorld;
	public Text IllustWorld;
	public Text LiteratureWorld;
	public Text MachineWorld;
	public Text CommunicationWorld;
	public Text EducationWorld;
	public Text MedicineWorld;
	public Text EntertainmentWorld;
	public Text NatureWorld;
	public Text CraftsmanWorld;
	public Text PhysicalWorld;
	public Text ServantWorld;
	public Text BrainWorld;
	public Text FoodWorld;
	public Text CreatorWorld;
	public Text ForeignCoWorld;
	public Text AestheticsWorld;
	public Text BusinessWorld;
	public Text MathematicsWorld; 
	public Text LawWorld;
	public Text IndividualWorld;
	public Text CuriosityWorld;
	public Text FantasyWorld;
	
	
	/// <summary>
	/// "OK" means idle. PushOpenRecordView sets "Stop", and only the end of OpenCoroutine or
	/// CloseCoroutine sets it back, so any press in between returns early.
	/// </summary>
	private string state = "OK";
	public float animateTime = 0.5f;
	
	public void PushOpenRecordView()
	{
		// When MainManager.created is true, the wrapper is looked up by name on every press,
		// replacing the assigned reference. This happens even for presses that the gate below
		// rejects.
		if (MainManager.created == true)
		{
			mainCameraWrap = GameObject.Find("MainCameraWrap").gameObject;
		}
		
		if (state != "OK") return;
		state = "Stop";
		
		if (RecordPanel.activeSelf == true)
		{
			StartCoroutine(CloseCoroutine());
		}
		else
		{
			Redisplay();
			StartCoroutine(OpenCoroutine());
		}
	}
	
	public void Redisplay()
	{
		ViewCount(PedigreeWorld,      DataManager.LoadData.PedigreeWorld);
		ViewCount(SportsWorld,        DataManager.LoadData.SportsWorld);
		ViewCount(MusicWorld,         DataManager.LoadData.MusicWorld);
		ViewCount(IllustWorld,        DataManager.LoadData.IllustWorld);
		ViewCount(LiteratureWorld,    DataManager.LoadData.LiteratureWorld);
		ViewCount(MachineWorld,       DataManager.LoadData.MachineWorld);
		ViewCount(CommunicationWorld, DataManager.LoadData.CommunicationWorld);
		ViewCount(EducationWorld,     DataManager.LoadData.EducationWorld);
		ViewCount(MedicineWorld,      DataManager.LoadData.MedicineWorld);
		ViewCount(EntertainmentWorld, DataManager.LoadData.EntertainmentWorld);
		ViewCount(NatureWorld,        DataManager.LoadData.NatureWorld);
		ViewCount(CraftsmanWorld,     DataManager.LoadData.CraftsmanWorld);
		ViewCount(PhysicalWorld,      DataManager.LoadData.PhysicalWorld);
		ViewCount(ServantWorld,       DataManager.LoadData.ServantWorld);
		ViewCount(BrainWorld,         DataManager.LoadData.BrainWorld);
		ViewCount(FoodWorld,          DataManager.LoadData.FoodWorld);
		ViewCount(CreatorWorld,       DataManager.LoadData.CreatorWorld);
		ViewCount(ForeignCoWorld,     DataManager.LoadData.ForeignCoWorld);
		ViewCount(AestheticsWorld,    DataManager.LoadData.AestheticsWorld);
		ViewCount(BusinessWorld,      DataManager.LoadData.BusinessWorld);
		ViewCount(MathematicsWorld,   DataManager.LoadData.MathematicsWorld);
		ViewCount(LawWorld,           DataManager.LoadData.LawWorld);
		ViewCount(IndividualWorld,    DataManager.LoadData.IndividualWorld);
		ViewCount(CuriosityWorld,     DataManager.LoadData.CuriosityWorld);
		ViewCount(FantasyWorld,       DataManager.LoadData.FantasyWorld);
		// The cast to double avoids integer division, which would give 0 for any total below the
		// target. For example, 2,500 earned against a target of 10,000 gives 0.25, shown as 25%,
		// and the ratio is also stored back into TotalWorldPercent.
		float a = (float)((double)DataManager.LoadData.TotalWorldPlus / DataManager.LoadData.TargetMoney);
		DataManager.LoadData.TotalWorldPercent = a;
		TitleText.text = "次の目標金額(Lv" + DataManager.LoadData.GameSection.ToString() + ")" + 
			"\u00A0" + ResultManager.ConvertPopulationText(DataManager.LoadData.TargetMoney);
		TotalWorld.text = "今まで稼いだお金" + "\u00A0" + 
			ResultManager.ConvertPopulationText(DataManager.LoadData.TotalWorldPlus);
		TotalWorldPlus.text = "達成度" + "\u00A0" + Mathf.Round(a * 100f).ToString() + "%";
		// Blue rises and red falls with the ratio, while green and alpha are kept; at 0.25 the
		// label gets blue 0.25 and red 0.75.
		Color temp = TotalWorldPlus.color;
		temp.b = a;
		temp.r = 1f - a;
		TotalWorldPlus.color = temp;
	}
	
	/// <summary>
	/// Writes the amount in its largest unit only, and tints the label by the amount's ratio to
	/// TargetMoney times 25, capped at 10. For example, 200 against 10,000 gives 0.02 × 25 = 0.5,
	/// so blue and red are both 0.5; full blue is reached at 4% of the target.
	/// </summary>
	private void ViewCount(Text originComp, long val)
	{
		float colorVal = (float)((double)val / DataManager.LoadData.TargetMoney) * 25f;
		
		if (colorVal >= 10f)
		{
			colorVal = 10f;
		}
		
		originComp.text = ResultManager.ConvertPopulationText2(val);
		Color temp = originComp.color;
		temp.b = colorVal;
		temp.r = 1f - colorVal;
		originComp.color = temp;
	}
	
	/// <summary>
	/// Hides ads and the main buttons and moves and turns the camera wrapper over animateTime. It
	/// then shows the panel and grows it from zero over 0.15 s before releasing the press gate.
	/// </summary>
	IEnumerator OpenCoroutine()
	{
		SingletonMonoBehaviour<GoogleAdsScript>.Instance.adsHide();
		GetComponent<MainManager>().audioManager.buttonSE("openR");
		// プログラムから操作できるように一度黒板のなめらか移動をOFFにする.
		mainCameraWrap.GetComponent<Animator>().enabled = false;
		balloonPanel.GetComponent<Animator>().enabled = false;
		
		OtherObjectClose();
		
		// 後ろに下がる
		iTween.MoveTo (mainCameraWrap, iTween.Hash(
			"position", new Vector3(15.59157f, 52.4f, -59.41f),
			"time", animateTime,
			"easeType", "easeInQuart"
		));
		
		// ちょっと横向きにする
		iTween.RotateTo (mainCameraWrap, iTween.Hash(
			"rotation", new Vector3(49.70023f, 345f, 0f),
			"time", animateTime,
			"easeType", "easeInQuart"
		));
		yield return new WaitForSeconds(animateTime);
		RecordPanel.SetActive(true);
		// CloseCoroutine leaves the panel at zero scale, and ScaleFrom animates from zero up to
		// the current scale. The scale must be reset to one first, or the panel would stay
		// invisible.
		RecordPanel.transform.localScale = Vector3.one;
		
		// アニメーション
		iTween.ScaleFrom(RecordPanel.gameObject,
			iTween.Hash(
				"scale", Vector3.zero,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		// The gate reopens as soon as the 0.15 s grow starts, not when it ends.
		state = "OK";
	}
	
	/// <summary>
	/// Returns the camera wrapper to its default pose, shrinks the panel, and restores the buttons
	/// and balloon. Only after the 0.3 s wait, which outlasts the 0.15 s shrink, does it deactivate
	/// the panel and hand the transforms back to their Animators.
	/// </summary>
	IEnumerator CloseCoroutine()
	{
		GetComponent<MainManager>().audioManager.buttonSE("closeR");
		// 後ろに下がる
		iTween.MoveTo (mainCameraWrap, iTween.Hash(
			"position", new Vector3(8.88f, 23.5f, -67.28f),
			"time", animateTime,
			"easeType", "easeInBack"
		));
		
		// ちょっと横向きにする
		iTween.RotateTo (mainCameraWrap, iTween.Hash(
			"rotation", new Vector3(10f, 350f, 0f),
			"time", animateTime,
			"easeType", "easeInBack"
		));
		yield return new WaitForSeconds(animateTime);
		
		// アニメーション
		iTween.ScaleTo(RecordPanel.gameObject,
			iTween.Hash(
				"scale", Vector3.zero,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		OtherObjectOpen();
		
		yield return new WaitForSeconds(0.3f);
		RecordPanel.SetActive(false);
		// プログラムから操作できるように一度黒板のなめらか移動をONにする.
		mainCameraWrap.GetComponent<Animator>().enabled = true;
		balloonPanel.GetComponent<Animator>().enabled = true;
		
		state = "OK";
		SingletonMonoBehaviour<GoogleAdsScript>.Instance.adsShow();
	}
	
	/// <summary>
	/// Shrinks the start, log and trophy buttons and the balloon to zero over 0.15 s. The balloon
	/// is also driven by a value tween from 1 to 0, whose OnUpdateBalloonPanel callback keeps its z
	/// scale at 1.
	/// </summary>
	private void OtherObjectClose()
	{
		// スタートボタン
		iTween.ScaleTo(startButton.gameObject,
			iTween.Hash(
				"scale", Vector3.zero,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		// ログボタン
		iTween.ScaleTo(logButton.gameObject,
			iTween.Hash(
				"scale", Vector3.zero,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		// トロフィーボタン
		iTween.ScaleTo(trophyButton.gameObject,
			iTween.Hash(
				"scale", Vector3.zero,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		// 吹き出し
		iTween.ScaleTo(balloonPanel.gameObject,
			iTween.Hash(
				"scale", Vector3.zero,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		iTween.ValueTo(gameObject,
			iTween.Hash(
				"from", 1, 
				"to", 0,
				"time", 0.15f,
				"easeType", "linear",
				"onupdate", "OnUpdateBalloonPanel"
			));
	}
	
	/// <summary>
	/// Scales the same four objects back to one and tweens the balloon value from 0 to 1.
	/// </summary>
	private void OtherObjectOpen()
	{
		// スタートボタン
		iTween.ScaleTo(startButton.gameObject,
			iTween.Hash(
				"scale", Vector3.one,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		// ログボタン
		iTween.ScaleTo(logButton.gameObject,
			iTween.Hash(
				"scale", Vector3.one,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		// トロフィーボタン
		iTween.ScaleTo(trophyButton.gameObject,
			iTween.Hash(
				"scale", Vector3.one,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		// 吹き出し
		iTween.ScaleTo(balloonPanel.gameObject,
			iTween.Hash(
				"scale", Vector3.one,
				"time", 0.15f,
				"easeType", "linear"
			));
		
		iTween.ValueTo(gameObject,
			iTween.Hash(
				"from", 0, 
				"to", 1,
				"time", 0.15f,
				"easeType", "linear",
				"onupdate", "OnUpdateBalloonPanel"
			));
	}
	
	/// <summary>
	/// Receives the interpolated value on each tween update; for example, 0.5 gives the balloon a
	/// scale of (0.5, 0.5, 1).
	/// </summary>
	private void OnUpdateBalloonPanel(float val)
	{
		balloonPanel.GetComponent<RectTransform>().localScale = new Vector3(val, val, 1f);
	}
}
