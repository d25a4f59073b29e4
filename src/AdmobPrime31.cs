/*
 * On start, initializes the ad plugin, then shows a smart banner at bottom center.
 */
using UnityEngine;

public class AdmobPrime31 : MonoBehaviour
{
    private void Start()
    {
        AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
        AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.bottomCenter);
    }

    private void Update()
    {

    }

    
}
