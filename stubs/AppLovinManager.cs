// Stand-in for the AppLovin banner and interstitial ad network: shows nothing, writes to the
// log what would be shown or hidden.
using UnityEngine;

public class AppLovinManager
{
    public static AppLovinManager instance = new AppLovinManager();
    public bool bannerShown;

    public void ShowBannerAd()
    {
        bannerShown = true;
        Debug.Log("AppLovin: banner shown");
    }

    public void HideBannerAd()
    {
        bannerShown = false;
        Debug.Log("AppLovin: banner hidden");
    }

    public void ShowInterstitial()
    {
        Debug.Log("AppLovin: interstitial shown");
    }
}
