// Stand-in for GoogleAdsScript (the ad service): it shows no ads and keeps only what was asked,
// whether the banner is shown and how many interstitials were shown, for the whole app as the
// real banner outlives scenes.
using UnityEngine;

public class GoogleAdsScript : MonoBehaviour
{
	public static bool bannerShown;
	public static int interstitialsShown;

	public void adsShow() { bannerShown = true; }
	public void adsHide() { bannerShown = false; }
	public void displayInterstitial() { interstitialsShown++; }
}
