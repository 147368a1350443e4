/*
 * Lets the player choose exactly five statuses from the buttons. InitializeCanvasManager must run
 * first: it clears the previous choice, shows every button with its label and hides the decide
 * button. Each PushStatusButton records a key, hides its button, and shows the decide button at
 * five. PushAddStatusButton then adds 1 to each chosen status and copies the five keys into
 * CurrentState.addStatus.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// 名付けの後、素質を5つ選ぶキャンバス
public class SelectCanvasManager : MonoBehaviour
{
	public GameObject[] statusButtons;	//25個。SentenceManager.SwitchStatusTextの順
	public GameObject decideButton;	//決定ボタン(MainManager.PushNewLifeButton)
	public Text selectedText;	//選んだ素質

	private List<string> selectedStatus = new List<string>();

	//前回の選択を消して25個を表示
	public void InitializeCanvasManager()
	{
		selectedStatus.Clear();
		for (int i = 0; i < statusButtons.Length; i++)
		{
			statusButtons[i].SetActive(true);
			statusButtons[i].GetComponentInChildren<Text>().text = SentenceManager.ConvertStatusText(SentenceManager.SwitchStatusText(i));
		}
		selectedText.text = string.Empty;
		decideButton.SetActive(false);
	}

	//素質ボタンタップメソッド。5つまで
	public void PushStatusButton(string key)
	{
		// A sixth press is ignored, so the list never holds more than five keys.
		if (selectedStatus.Count >= 5) return;

		selectedStatus.Add(key);
		for (int i = 0; i < statusButtons.Length; i++)
		{
			// Hiding the matching button keeps the same status from being picked twice by tapping.
			if (SentenceManager.SwitchStatusText(i) == key) statusButtons[i].SetActive(false);
		}
		// The chosen labels are joined with a no-break space (U+00A0).
		selectedText.text = string.Join("\u00A0", selectedStatus.ConvertAll(SentenceManager.ConvertStatusText));

		if (selectedStatus.Count == 5)
		{
			decideButton.SetActive(true);
		}
	}

	//選んだ素質を1ずつ足して記録
	public void PushAddStatusButton()
	{
		// Reads selectedStatus[0] to [4], so all five picks must already be made.
		for (int i = 0; i < 5; i++)
		{
			// The fixed 25 matches the status count given for statusButtons.
			for (int no = 0; no < 25; no++)
			{
				if (SentenceManager.SwitchStatusText(no) == selectedStatus[i]) SentenceManager.PlusStatus(no, 1);
			}
			CurrentState.addStatus[i] = selectedStatus[i];
		}
	}
}
