/*
 * Tests the game's rewarded video, store, price, sharing, promo, social and analytics features
 * through the Play harness. Each test starts the game and drives it by pressing named buttons or
 * by calling the WelvaLor component's callbacks directly. It then checks PlayerPrefs, gm's lives
 * counter, on-screen text and visibility, and how often a given line was logged. Purchases are
 * tested in two halves: a buy press must only log the native request, and content arrives only
 * when a callback is invoked.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
    /// <summary>
    /// Store and Activity are joined into the exact native-call lines that the Logged counts must
    /// match, so any change to either string breaks several tests.
    /// </summary>
    const string Store = "Android: com.nerd.androidpnp.NerdAndroidIAP.";
    const string Activity = "com.unity3d.player.UnityPlayer.currentActivity";

    [Fact]
    public void WatchedVideoGivesTenLivesEachTime()
    {
        // Lives starts at 0, so the first video reward alone accounts for the 10 lives and the
        // "x10" label.
        Pref("Lives", 0);
        Start();
        Press("video");
        Assert.Equal(10, PlayerPrefs.GetInt("Lives", 0));
        Assert.Equal("x10", Text("lives"));
        Assert.True(On("play icon"));
        Assert.False(On("video"));
        Assert.Equal(1, Logged("sfx plays one shot shing"));
        // Lives go back to zero before the second press, so that press must again give exactly 10,
        // and the reward log line must reach 2.
        gm.livesActual = 0;
        gm.playButton.CheckLives();
        Engine.Frame();
        Press("video");
        Assert.Equal(10, gm.livesActual);
        Assert.Equal(2, Logged("got live rewards"));
    }

    [Fact]
    public void BuyingAsksTheStoreThatAnswersUnpaid()
    {
        Start();
        Press("buy30");
        Press("buy130");
        Press("noads");
        Assert.Equal(1, Logged(Store + "StartPurchase(" + Activity + ", hhh_30lives)"));
        Assert.Equal(1, Logged(Store + "StartPurchase(" + Activity + ", hhh_130lives)"));
        Assert.Equal(1, Logged(Store + "StartPurchase(" + Activity + ", hhh_removeads)"));
        // No purchase callback arrives during the second of play, so lives stay at the default 10
        // and the no-ads button stays visible.
        Engine.Run(1);
        Assert.Equal(10, gm.livesActual);
        Assert.True(On("noads"));
    }

    [Fact]
    public void EachProductGivesItsOwnContent()
    {
        Start();
        WelvaLor store = Find<WelvaLor>();
        // The content adds up as 10 + 30 = 40, then the 130 pack (still matched despite its dotted
        // suffix) gives 170. Remove-ads adds 30 more for 200, and the unknown product changes
        // nothing.
        store.GetPurchaseCallback("hhh_30lives");
        Assert.Equal("x40", Text("lives"));
        store.GetPurchaseCallback("hhh_130lives.underground");
        Assert.Equal(170, PlayerPrefs.GetInt("Lives", 0));
        store.GetPurchaseCallback("hhh_removeads");
        Assert.Equal(200, PlayerPrefs.GetInt("Lives", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds", 0));
        Assert.False(AppLovinManager.instance.bannerShown);
        Assert.False(On("noads"));
        store.GetPurchaseCallback("another_product");
        Assert.Equal(200, gm.livesActual);
    }

    [Fact]
    public void RestoreReplaysTheOwnedItemsOnly()
    {
        Start();
        // With nothing owned yet, restore leaves lives at 10 and logs the empty case.
        Press("restore");
        Assert.Equal(10, gm.livesActual);
        Assert.Equal(1, Logged("no items to restore"));
        // An owned-item callback grants its content at once (10 + 130 = 140), and the next restore
        // replays it (270).
        Find<WelvaLor>().GetOwnedItemCallback("hhh_130lives");
        Assert.Equal(140, gm.livesActual);
        Press("restore");
        Assert.Equal(270, PlayerPrefs.GetInt("Lives", 0));
        Assert.Equal(1, Logged("ShowAlert(" + Activity + ", " + Activity + ".getApplicationContext(), Loading...)"));
    }

    [Fact]
    public void PricesAreAskedForOnceTheStoreIsReady()
    {
        Start();
        WelvaLor store = Find<WelvaLor>();
        // No price request may go out before the ready signal.
        Assert.Equal(0, Logged("FetchPrices"));
        store._GPiapRequestReady("ready");
        Assert.Equal(1, Logged(Store + "FetchPrices(" + Activity + ", hhh_30lives<>hhh_130lives<>hhh_removeads, GetPricesCallback)"));
        // Replies take the form "id<>price", and a dotted id suffix still maps to its label; the
        // unanswered product keeps "...".
        store.GetPricesCallback("hhh_130lives<>$4.99");
        store.GetPricesCallback("hhh_removeads.underground<>$1.99");
        Assert.Equal("$4.99", Text("price 130 lives"));
        Assert.Equal("$1.99", Text("price remove ads"));
        Assert.Equal("...", Text("price 30 lives"));
    }

    [Fact]
    public void SharingPanelSharesTheScoreWithThePromoImage()
    {
        Start();
        Game(12, 12);
        // Both buttons issue the same share call with the saved promo image path, so it is logged
        // twice, while each button logs its own label once.
        Press("twitter");
        Press("facebook");
        string share = "Android: com.nerd.androidpnp.SaveSS.ShareGame(" + Activity + ", " + Path.Combine(data, "HHH promo")
            + ", I just got 12 with 100% on HHH! Can you beat my highscore?  LINK)";
        Assert.Equal(2, Logged(share));
        Assert.Equal(1, Logged("Twitter Share Button"));
        Assert.Equal(1, Logged("FB Share Button"));
    }

    [Fact]
    public void PromoIconOpensItsGameInTheStore()
    {
        Start();
        Press("promo 2");
        // Promo index 2 shows the title "Game 3" and only its own icon.
        Assert.True(On("confirm dialog") && On("icon 2"));
        Assert.False(On("icon 0"));
        Assert.Equal("Game 3", Text("promo title"));
        Press("confirm");
        Assert.False(On("confirm dialog"));
        Assert.Equal(1, Logged("Loading..."));
        Assert.Equal(1, Logged("SaveSS.DownloadGame(" + Activity + ", market://details?id=com.example.KickballLegend, "));
        WelvaLor.AmazonPlatform = true;
        Press("promo 0");
        Press("confirm");
        Assert.Equal(1, Logged("SaveSS.DownloadGame(" + Activity + ", amzn://apps/android?p=com.example.BoomBunny.underground, "));
    }

    [Fact]
    public void WebsiteButtonOpensTheSocialPage()
    {
        Start();
        Press("website instagram");
        Assert.Equal(1, Logged("Android: com.Nerd.NerdAndroidPlugin.Social.OpenNerdSocialPage(instagram)"));
        Assert.Equal(1, Logged("sfx plays one shot button click"));
    }

    [Fact]
    public void ButtonPressesAreLoggedToAnalytics()
    {
        Start();
        Press("shop");
        Press("moregames");
        Assert.Equal(1, Logged("Analytics: sent event Button Press / Clicked / IAP Button / 1"));
        Assert.Equal(1, Logged("Analytics: sent event Button Press / Clicked / More Games Button / 1"));

        Start(0);
        WelvaLor plugin = Find<WelvaLor>();
        GameObject analytics = new GameObject("analytics");
        analytics.transform.SetParent(plugin.transform);
        plugin.googleAnalyticsPublic = analytics.AddComponent<GoogleAnalyticsV4>();
        // The component is attached after start, and after 2.1 seconds of play it must have been
        // copied into the static googleAnalytics field.
        Engine.Run(2.1f);
        Assert.Same(plugin.googleAnalyticsPublic, WelvaLor.googleAnalytics);
    }

    [Fact]
    public void PromoImageIsSavedAsAPngOnlyAtTheFirstStart()
    {
        Start();
        string path = Path.Combine(data, "HHH promo");
        Assert.Equal(path, PlayerPrefs.GetString("promoImage", ""));
        byte[] png = File.ReadAllBytes(path);
        // The first four bytes must match the PNG signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
        File.Delete(path);
        // With the file deleted, the second start must neither recreate it nor log a save.
        Start();
        Assert.False(File.Exists(path));
        Assert.Equal(0, Logged("saving promo image"));
    }
}
