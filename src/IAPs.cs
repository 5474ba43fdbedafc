/*
 * Connects WelvaLor's store and video-reward callbacks to lives and ad settings. Start subscribes
 * to the price, purchase and finished-video events, asks for prices only on Android and iPhone
 * players, and hides the remove-ads button if it is already owned. Each product has a plain id and
 * a '.underground' id; the latter is bought when WelvaLor.AmazonPlatform is set, and both ids give
 * the same reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPs : MonoBehaviour {
	public GM gm;
	public AudioManagement audioMan;

	public Text priceOf30;
	public Text priceOf130;
    public Text priceOfRemoveAds;

	public GameObject removeAdsButton;
    public PlayButton playbuttonSCript;
    public LivesCounter liveCounter;

	void Start () {

        WelvaLor._Adcolony_didFinishVideo += RewardVideoLives;
        WelvaLor._IAPS_didGetPurchase += ProvideContent;

        WelvaLor._IAPS_didGetPrice += SetPrices;

        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            WelvaLor.IAPS_RequestProductPrices();
        }

        // gm.removeAds is already loaded here because GM reads prefs in Awake, before any Start.
        if (gm.removeAds == 1) RemoveRemoveAdsButton();

	}

	void RemoveRemoveAdsButton ()
	{
		removeAdsButton.SetActive (false);
	}



	void SetPrices (string product, string price)
	{
		// Prices for ids not listed below are ignored.
		if (product == "hhh_removeads" || product == "hhh_removeads.underground") {
			priceOfRemoveAds.text = price;
		}

		if (product == "hhh_30lives" || product == "hhh_30lives.underground") {
			priceOf30.text = price;
        }
		 
		if (product == "hhh_130lives" || product == "hhh_130lives.underground") {
			priceOf130.text = price;
		}
	}


	public void RestoreIAP ()
	{        
        WelvaLor.GoogleAnalytics_LogClick("Restore Purchase Button");
        WelvaLor.IAPS_RestorePurchases();
    }

	public void Purchase30()
	{
        WelvaLor.GoogleAnalytics_LogClick("Bought 30 Lives");
        if (WelvaLor.AmazonPlatform)
        {
            WelvaLor.IAPS_BuyProduct("hhh_30lives.underground");
        }
        else {
            WelvaLor.IAPS_BuyProduct("hhh_30lives");
        }
	}

	public void Purchase130()
	{
        WelvaLor.GoogleAnalytics_LogClick("Bought 130 Lives");
        if (WelvaLor.AmazonPlatform)
        {
            WelvaLor.IAPS_BuyProduct("hhh_130lives.underground");
        }
        else {
            WelvaLor.IAPS_BuyProduct("hhh_130lives");
        }
	}


	public void PurchaseNoAds()
	{
        WelvaLor.GoogleAnalytics_LogClick("Bought Remove Ads");
        if (WelvaLor.AmazonPlatform)
        {
            WelvaLor.IAPS_BuyProduct("hhh_removeads.underground");
        }
        else {
            WelvaLor.IAPS_BuyProduct("hhh_removeads");
        }
	}

	public void PurchasedNoAds()
	{
		gm.removeAds = 1;

        WelvaLor.GoogleAnalytics_LogClick("RemoveAds Owned");

        AppLovinManager.instance.HideBannerAd();

        RemoveRemoveAdsButton ();

		// Removing ads also grants 30 lives, and the saved removeAds flag keeps banners off on
		// later launches.
		RewardLives (30);

		gm.Save();
	}

    public void WatchVideoAd()
    {
        WelvaLor.NewAdcolony_ShowAd();
    }

    void RewardVideoLives ()
    {
        print("got live rewards");

        audioMan.Shing();

        // A finished video adds 10 lives to any that remain, then saves.
        gm.livesActual += 10;

        // The PlayButton reference may be unassigned, so it is checked; PlayButton also subscribes
        // GotsLives to the same event itself.
        if (playbuttonSCript) playbuttonSCript.GotsLives();
        liveCounter.Display();

        gm.Save();
    }

    public void ProvideContent(string product)
    {
        // Unknown product ids grant nothing.
        if (product == "hhh_30lives" || product == "hhh_30lives.underground")
        {
            RewardLives(30);
        }
        else if (product == "hhh_130lives" || product == "hhh_130lives.underground")
        {
            RewardLives(130);
        }
        else if(product == "hhh_removeads" || product == "hhh_removeads.underground")
        {
            PurchasedNoAds();
        }
    }

	void RewardLives (int lives)
	{
		audioMan.Shing ();
		gm.livesActual += lives;
		// Saving right away keeps the granted lives if the app closes.
		gm.Save ();

        liveCounter.Display();
    }
}
