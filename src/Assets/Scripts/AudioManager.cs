/*
 * Plays music and sound effects through the AudioSource on the same object. Background music goes
 * through PlayBGM, which swaps the looping clip so the new track replaces the old one. Effects go
 * through PlayOneShot, which leaves the music running. The numbered effect groups take a number
 * counted from 1.
 */
using UnityEngine;

// BGMはループ、効果音はワンショットでAudioSourceから鳴らす
public class AudioManager : MonoBehaviour
{
	public AudioClip mainBGM;
	public AudioClip roadBGM;
	public AudioClip badSE;
	public AudioClip[] buttonSEs;	//名前がbuttonSEのキー
	public AudioClip[] whiteOutSEs;
	public AudioClip[] challengeSEs;
	public AudioClip[] stagingSEs;
	public AudioClip[] popUpStatusSEs;
	public AudioClip[] resultSEs;

	public void StartMainBGM() { PlayBGM(mainBGM); }
	public void StartRoadBGM() { PlayBGM(roadBGM); }
	public void StopBGM() { GetComponent<AudioSource>().Stop(); }

	/// <summary>
	/// Plays every clip in buttonSEs whose name equals key. A key with no match plays nothing, and
	/// two clips with the same name both play.
	/// </summary>
	public void buttonSE(string key)
	{
		foreach (AudioClip clip in buttonSEs)
		{
			if (clip.name == key) PlaySE(clip);
		}
	}

	public void BadSE() { PlaySE(badSE); }
	/// <summary>
	/// n counts from 1, so WhiteOut(1) plays whiteOutSEs[0]. n must be between 1 and the array
	/// length. The four methods below follow the same rule.
	/// </summary>
	public void WhiteOut(int n) { PlaySE(whiteOutSEs[n - 1]); }
	public void Challenge(int n) { PlaySE(challengeSEs[n - 1]); }
	public void Staging(int n) { PlaySE(stagingSEs[n - 1]); }
	public void PopUpStatus(int n) { PlaySE(popUpStatusSEs[n - 1]); }
	public void Result(int n) { PlaySE(resultSEs[n - 1]); }

	/// <summary>
	/// There is one AudioSource, so setting its clip ends whatever track was looping before.
	/// StopBGM stops that same source.
	/// </summary>
	private void PlayBGM(AudioClip clip)
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clip;
		source.loop = true;
		source.Play();
	}

	private void PlaySE(AudioClip clip)
	{
		GetComponent<AudioSource>().PlayOneShot(clip);
	}
}
