// Stand-in for SocialConnector (the phone's share sheet plug-in). The game calls it only on iPhone
// and Android, which this platform never is; were it reached, it would log what it was handed.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath)
	{
		Debug.Log("share: " + text + " " + url + " " + imagePath);
	}
}
