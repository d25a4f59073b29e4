// Plain stand-in for the AdMob ad plug-in: shows no ad, logs what it was asked to do, and keeps whether an
// interstitial is ready.
using UnityEngine;

public enum AdMobAndroidAd { smartBanner, Banner, IABBanner, MediumRect }

public enum AdMobAdPlacement { bottomCenter, TopRight, MiddleBottom }

public static class AdMobAndroid
{
	static bool ready;

	public static void init(string publisherId)
	{
		Debug.Log("ads: init");
	}

	public static void createBanner(AdMobAndroidAd kind, AdMobAdPlacement placement)
	{
		Debug.Log("ads: banner " + kind + " at " + placement);
	}

	public static void destroyBanner()
	{
		Debug.Log("ads: banner removed");
	}

	public static void requestInterstital(string id)
	{
		ready = true;
		Debug.Log("ads: interstitial asked");
	}

	public static bool isInterstitalReady()
	{
		return ready;
	}

	public static void displayInterstital()
	{
		ready = false;
		Debug.Log("ads: interstitial shown");
	}
}
