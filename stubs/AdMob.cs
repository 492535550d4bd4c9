// Stand-in for the AdMob plug-in: logs the ad that would show, and shows nothing.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() { return instance; }

    public void ShowBannerAd() { Debug.Log("AdMob: banner ad"); }
    public void ShowInterstitialAd() { Debug.Log("AdMob: interstitial ad"); }
}
