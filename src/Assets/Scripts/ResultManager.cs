/*
 * Plays the end-of-game result sequence and formats yen amounts. StagingCalculateScore clears the
 * labels and starts resultCoroutine, which on a fixed schedule spawns floating texts through
 * CreateIns. It also tweens a counter to the square root of the score, which OnUpdateTotalScore
 * squares back for display. It then writes the final amount, reveals the rank and hands off to
 * ViewUiButtonCoroutine for the buttons, ad counting and saving. The static formatters split
 * numbers into Japanese four-digit units and are also used by RecordManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ResultManager : MonoBehaviour
{
	/// <summary>
	/// Found in Start from the object named "AudioSource". CreateIns and resultCoroutine call it,
	/// so staging must begin after Start has run.
	/// </summary>
	private AudioManager audioManager;
	
	public Canvas resultCanvas;
	public GameObject movingScore;
	public Text totalScore;
	public Text rankText;
	public GameObject resultOkButton;
	public GameObject resultShareButton;
	
	public float movingScoreTime = 3f;
	
	/// <summary>
	/// The last font size written to totalScore; OnUpdateTotalScore compares against it so the size
	/// is reassigned only when its band changes.
	/// </summary>
	private int currentFontSize = 0;
	
	private void Start()
	{
		audioManager = GameObject.Find("AudioSource").GetComponent<AudioManager>();
	}
	
	public void StagingCalculateScore(int lv, long score, string job, string life)
	{
		totalScore.text = "";
		totalScore.fontSize = currentFontSize = Screen.height / 10;
		rankText.text = "";
		
		StartCoroutine(resultCoroutine(lv, score, job, life));
	}
	
	IEnumerator resultCoroutine(int lv, long score, string job, string life)
	{
		// The tween runs over the square root because the display squares it back, so the shown
		// amount climbs slowly at first. A score of 1,000,000 tweens to 1,000, and a midway value
		// of 500 displays 250,000.
		int FinalScore = Mathf.RoundToInt(Mathf.Sqrt(score));
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(CreateIns("総合Lv" + lv.ToString()));
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(CreateIns(job));
		yield return new WaitForSeconds(0.15f);
		iTween.ValueTo(gameObject,
			iTween.Hash(
				"from", 0, 
				"to", FinalScore,
				"time", 3f,
				"easeType", "easeInCubic",
				"onupdate", "OnUpdateTotalScore",
				"oncomplete", "OnCompleteTotalScore",
				"oncompletetarget", gameObject,
				"oncompleteparams", ConvertPopulationText(score)
			));
		yield return new WaitForSeconds(0.6f);
		StartCoroutine(CreateIns(life));
		yield return new WaitForSeconds(0.75f);
		StartCoroutine(CreateIns("ボーナス"));
		yield return new WaitForSeconds(1.55f);
		// The waits up to here add up to 4.3 s from the start. At that point the final amount, the
		// sound, the rank scale-in and the rank fade-in all begin together.
		totalScore.text = ConvertPopulationText(score);
		totalScore.GetComponent<Animator>().SetTrigger("ScaleUp");
		audioManager.Result(2);
		iTween.ScaleFrom(rankText.gameObject, 
		iTween.Hash(
			"scale", new Vector3(5f, 5f, 1),
			"time", 1.05f,
			"easeType", "easeInOutBack"
		));
		iTween.ValueTo(gameObject,
			iTween.Hash(
				"from", 0f, 
				"to", 1f,
				"time", 1.3f,
				"easeType", "linear",
				"onupdate", "OnUpdateRankTextAlpha"
			));
		
		yield return null;
		rankText.text = DecideRank(score);
		StartCoroutine(ViewUiButtonCoroutine());
	}
	
	/// <summary>
	/// Spawns a copy of movingScore on the result canvas showing str, and destroys it after 1.6 s.
	/// The font shrinks in steps as str grows by five characters. On a 1,920-pixel screen, a
	/// 12-character string gets 1920 / 6 = 320, and one of ten or fewer characters gets 400.
	/// </summary>
	IEnumerator CreateIns(string str)
	{
		audioManager.Result(1);
		GameObject lvIns = Instantiate(movingScore);
		lvIns.GetComponent<Text>().text = str;
		lvIns.transform.SetParent(resultCanvas.transform, false);
		lvIns.GetComponent<Animator>().SetBool("MovingScore", true);
		if (str.Length > 60)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 30f);
		}
		else if (str.Length > 55)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 24f);
		}
		else if (str.Length > 50)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 21.81f);
		}
		else if (str.Length > 45)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 20f);
		}
		else if (str.Length > 40)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 18.46f);
		}
		else if (str.Length > 35)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 16f);
		}
		else if (str.Length > 30)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 13.33f);
		}
		else if (str.Length > 25)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 12f);
		}
		else if (str.Length > 20)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 9.6f);
		}
		else if (str.Length > 15)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 7.5f);
		}
		else if (str.Length > 10)
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 6f);
		}
		else
		{
			lvIns.GetComponent<Text>().fontSize = Mathf.RoundToInt(Screen.height / 4.8f);
		}
		yield return new WaitForSeconds(1.6f);
		Destroy(lvIns);
	}
	
	/// <summary>
	/// The bands use a strict greater-than, so exactly 1,000,000 ranks B and 1,000,001 ranks A. A
	/// score of 150 gives E, 25 gives H, and anything up to 10 gives J.
	/// </summary>
	private string DecideRank(long score)
	{
		if (score > 1000000000) return "SSS"; //10億
		if (score > 100000000)  return "SS"; //1億
		if (score > 10000000)   return "S"; //1000万
		if (score > 1000000)    return "A"; //100万
		if (score > 100000)     return "B"; //10万
		if (score > 10000)      return "C"; //1万
		if (score > 1000)       return "D"; //1000
		if (score > 100)        return "E"; //100
		if (score > 100)        return "F"; //100
		if (score > 30)         return "G"; //30
		if (score > 20)         return "H"; //20
		if (score > 10)         return "I"; //10
		return "J";
	}
	
	/// <summary>
	/// Squares the tweened value, formats it, and steps the font down as the text grows. Texts of
	/// eleven characters or fewer keep the current size. On a 1,920-pixel screen, a text over 27
	/// characters gets 64.
	/// </summary>
	private void OnUpdateTotalScore(float val)
	{
		// The cast truncates, so 2.7 squared (7.29) shows as 7円.
		string temp = ConvertPopulationText((long)Mathf.Pow(val, 2));
		
		if (temp.Length > 27)
		{
			if (currentFontSize != Mathf.RoundToInt(Screen.height / 30f))
			{
				totalScore.fontSize = currentFontSize = Mathf.RoundToInt(Screen.height / 30f);
			}
		}
		else if (temp.Length > 24)
		{
			if (currentFontSize != Mathf.RoundToInt(Screen.height / 26.666f))
			{
				totalScore.fontSize = currentFontSize = Mathf.RoundToInt(Screen.height / 26.666f);
			}
		}
		else if (temp.Length > 21)
		{
			if (currentFontSize != Mathf.RoundToInt(Screen.height / 22.857f))
			{
				totalScore.fontSize = currentFontSize = Mathf.RoundToInt(Screen.height / 22.857f);
			}
		}
		else if (temp.Length > 19)
		{
			if (currentFontSize != Mathf.RoundToInt(Screen.height / 20f))
			{
				totalScore.fontSize = currentFontSize = Mathf.RoundToInt(Screen.height / 20f);
			}
		}
		else if (temp.Length > 16)
		{
			if (currentFontSize != Mathf.RoundToInt(Screen.height / 17.142f))
			{
				totalScore.fontSize = currentFontSize = Mathf.RoundToInt(Screen.height / 17.142f);
			}
		}
		else if (temp.Length > 14)
		{
			if (currentFontSize != Mathf.RoundToInt(Screen.height / 15f))
			{
				totalScore.fontSize = currentFontSize = Mathf.RoundToInt(Screen.height / 15f);
			}
		}
		else if (temp.Length > 11)
		{
			if (currentFontSize != Mathf.RoundToInt(Screen.height / 13.333f))
			{
				totalScore.fontSize = currentFontSize = Mathf.RoundToInt(Screen.height / 13.333f);
			}
		}
		
		totalScore.text = temp;
	}
	
	private void OnCompleteTotalScore(string score)
	{
		totalScore.text = score;
	}
	
	private void OnUpdateRankTextAlpha(float val)
	{
		Color temp = rankText.color;
		temp.a = val;
		rankText.color = temp;
	}
	
	/// <summary>
	/// Splits the decimal digits into four-digit groups from the right, labelled 円, 万, 億, 兆, 京 or
	/// 垓. Each lower group is parsed as int to drop leading zeros and disappears when zero, except
	/// that a zero lowest group leaves just 円. The leading group keeps its digits as written. For
	/// example, 123,450,000 becomes 1億2345万円 and 1,234 becomes 1234円.
	/// </summary>
	public static string ConvertPopulationText(long population)
	{
		string[] tans = {"", "", "", "", "", ""};
		string str = population.ToString();
		
		if (str.Length > 4) // 5桁以上だったら
		{
			tans[0] = int.Parse(str.Substring(str.Length-4, 4)).ToString() + "円";
			if (tans[0] == "0円") { tans[0] = "円"; }
			if (str.Length > 8) // 9桁以上だったら
			{
				tans[1] = int.Parse(str.Substring(str.Length-8, 4)).ToString() + "万";
				if (tans[1] == "0万"){ tans[1] = ""; }
				if (str.Length > 12) // 13桁以上だったら
				{
					tans[2] = int.Parse(str.Substring(str.Length-12, 4)).ToString() + "億";
					if (tans[2] == "0億"){ tans[2] = ""; }
					if (str.Length > 16) // 17桁以上だったら
					{
						tans[3] = int.Parse(str.Substring(str.Length-16, 4)).ToString() + "兆";
						if (tans[3] == "0兆"){ tans[3] = ""; }
						if (str.Length > 20) // 21桁以上だったら
						{
							tans[4] = int.Parse(str.Substring(str.Length-20, 4)).ToString() + "京";
							if (tans[4] == "0京"){ tans[4] = ""; }
							if (str.Length > 24) // 25桁以上だったら
							{
								tans[5] = int.Parse(str.Substring(str.Length-24, 4)).ToString() + "垓";
							}
							else // 25桁未満だったら
							{
								tans[5] = str.Substring(0, str.Length-20) + "垓";
							}
						}
						else // 21桁未満だったら
						{
							tans[4] = str.Substring(0, str.Length-16) + "京";
						}
					}
					else // 17桁未満だったら
					{
						tans[3] = str.Substring(0, str.Length-12) + "兆";
					}
				}
				else // 13桁未満だったら
				{
					tans[2] = str.Substring(0, str.Length-8) + "億";
				}
			}
			else // 9桁未満だったら
			{
				tans[1] = str.Substring(0, str.Length-4) + "万";
			}
		}
		else // 5桁未満だったら
		{
			tans[0] = str + "円";
		}
		return tans[5] + tans[4] + tans[3] + tans[2] + tans[1] + tans[0];
	}
	
	/// <summary>
	/// Keeps only the largest unit and drops the digits below it. So 123,450,000 gives 1億円, 98,765
	/// gives 9万円 and 500 gives 500円.
	/// </summary>
	public static string ConvertPopulationText2(long population)
	{
		string str = population.ToString();
		
		if (str.Length > 20)
		{
			return int.Parse(str.Substring(0, str.Length-20)).ToString() + "垓円";
		}
		if (str.Length > 16)
		{
			return int.Parse(str.Substring(0, str.Length-16)).ToString() + "京円";
		}
		if (str.Length > 12)
		{
			return int.Parse(str.Substring(0, str.Length-12)).ToString() + "兆円";
		}
		if (str.Length > 8)
		{
			return int.Parse(str.Substring(0, str.Length-8)).ToString() + "億円";
		}
		if (str.Length > 4)
		{
			return int.Parse(str.Substring(0, str.Length-4)).ToString() + "万円";
		}
		else return int.Parse(str).ToString() + "円";
	}
	
	#region ButtonSection
	/// <summary>
	/// Turns off the SubCamera-tagged camera and its effects, then shows the buttons after 0.5 s.
	/// After another 1.5 s it advances the ad counter and saves.
	/// </summary>
	public IEnumerator ViewUiButtonCoroutine()
	{
		// Disable ResultCamera
		GameObject subCamera = GameObject.FindGameObjectWithTag("SubCamera");
		subCamera.GetComponent<Camera>().enabled = false;
		subCamera.GetComponent<FlareLayer>().enabled = false;
		subCamera.GetComponent<GUILayer>().enabled = false;
		subCamera.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false; 
		
		yield return new WaitForSeconds(0.5f);
		resultOkButton.SetActive(true);
		resultShareButton.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);
		// The counter goes 1, 2, 3, 4, then resets to 0 at 5, and an interstitial shows at 2 and
		// 4, so two of every five results show an ad. Saving afterwards stores the updated count.
		DataManager.LoadData.AdsInterstitialCount++;
		
		if (DataManager.LoadData.AdsInterstitialCount == 5)
		{
			DataManager.LoadData.AdsInterstitialCount = 0;
		}
		
		if (DataManager.LoadData.AdsInterstitialCount == 2
			|| DataManager.LoadData.AdsInterstitialCount == 4)
		{
			SingletonMonoBehaviour<GoogleAdsScript>.Instance.displayInterstitial();
		}
		
		DataManager.SaveCurrentData();
	}
	
	/// <summary>
	/// Shows the buttons at once, skipping the camera shutdown, ad count and save that
	/// ViewUiButtonCoroutine performs.
	/// </summary>
	public void ViewUiButton()
	{
		resultOkButton.SetActive(true);
		resultShareButton.SetActive(true);
	}
	
	/// <summary>Hides the button</summary>
	public void hideUibutton()
	{
		resultOkButton.SetActive(false);
		resultShareButton.SetActive(false);
	}
	#endregion
}
