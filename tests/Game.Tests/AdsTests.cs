using System;
using System.IO;
using UniArchives;
using UniRx;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : TestBase
{
    // Starts past the tutorial (a first login unless today's bonus is taken) with the controller answering rapc (null: not found); returns the log.
    string Start(string rapc, SystemLanguage language = SystemLanguage.English, bool firstLogin = false)
    {
        var config = Path.Combine(dataPath, "ads.json");
        File.WriteAllText(config, rapc == null ? "{}" : "{\"wadctrl.php\":{\"default\":\"0\"},\"rapc.php\":{\"default\":\"" + rapc + "\"}}");
        Scene.AdControllerConfig(config);
        Host.systemLanguage = language;
        return Scene.Log(() => { Scene.StartPastTutorial(firstLogin ? "" : Scene.loggedInToday); Host.RunFrames(10); });
    }

    public override void Dispose() { Scene.AdControllerConfig(null); base.Dispose(); }

    static string Ad(string container) { return GameScene.managers.transform.Find(container).GetComponent<ServiceContainerBehaviour>().GetService(typeof(IAd)).GetType().Name; }

    static string Ads() { return string.Join(" ", Array.ConvertAll(new[] { "Banner Ad", "Interstitial Ad", "Text Popup Ad", "Video Ad" }, Ad)); }

    // The controller's answer picks each format's network; banner, interstitial and text popup show, the shop's reward button plays the video; the fixed flags show icons and LINE store.
    [Fact]
    public void EveryFormatShowsItsNetworkAndTheControllerFlagsShowIconsAndLineStore()
    {
        var log = Start("ie(cb=100) v(unityads=100)", firstLogin: true);
        Assert.Equal("AdMobBannerAd ChartboostInterstitialAd ImobileTextPopupAd UnityAdsVideoAd", Ads());
        Assert.Contains("show AdMobBannerAd", log);
        Assert.Contains("show ChartboostInterstitialAd", log);
        Assert.Contains("show ImobileTextPopupAd", Scene.Log(() => { Host.Pause(); Host.Resume(); Host.RunFrames(2); }));
        Assert.True(GameScene.Find("AdIcons").activeSelf);
        GameScene.Click("ShopButton/Unlocked");
        Host.RunFrames(1);
        Assert.True(GameScene.Find("MenuWithLineStore") && !GameScene.Find("Base/Menu"));
        GameScene.Click("ShopRewardButton/Unlocked");
        Host.RunFrames(2);
        Assert.Equal(1, Host.adsShown);
    }

    // Japanese devices roll banner and interstitial from bj/ij, others get AdMob and roll ie; unknown or missing names and an unreachable controller fall back.
    [Theory]
    [InlineData(SystemLanguage.Japanese, "bj(imobile=100) ij(imobile=100) v(unityads=100)", "ImobileBannerAd ImobileInterstitialAd ImobileTextPopupAd UnityAdsVideoAd")]
    [InlineData(SystemLanguage.Japanese, "bj(nend=100) ij(nend=100) v(cb=100)", "NendBannerAd NendInterstitialAd ImobileTextPopupAd ChartboostVideoAd")]
    [InlineData(SystemLanguage.Japanese, "bj(other=100) ie(admob=100)", "NendBannerAd NendInterstitialAd ImobileTextPopupAd UnityAdsVideoAd")]
    [InlineData(SystemLanguage.English, "ie(admob=100) v(other=100)", "AdMobBannerAd AdMobInterstitialAd ImobileTextPopupAd UnityAdsVideoAd")]
    [InlineData(SystemLanguage.Japanese, null, "NendBannerAd NendInterstitialAd ImobileTextPopupAd UnityAdsVideoAd")]
    public void ControllerAnswerPicksTheNetworks(SystemLanguage language, string rapc, string ads)
    {
        Start(rapc, language);
        Assert.Equal(ads, Ads());
    }

    // A "vungle" video roll never picks Vungle: it goes to Unity Ads or Chartboost.
    [Fact]
    public void VungleRollSplitsBetweenUnityAdsAndChartboost()
    {
        var seen = "";
        for (int seed = 0; seed < 4; seed++) {
            if (seed > 0) Host.Reset();
            UnityEngine.Random.InitState(seed);
            Start("v(vungle=100)");
            seen += Ad("Video Ad") + " ";
        }
        Assert.Contains("UnityAdsVideoAd", seen);
        Assert.Contains("ChartboostVideoAd", seen);
        Assert.DoesNotContain("Vungle", seen);
    }

    // Unity Ads reports Finished only for a video watched to the end, and nothing when no ad is ready.
    [Theory]
    [InlineData(true, ShowResult.Finished, "Finished")]
    [InlineData(true, ShowResult.Skipped, "NotFinished")]
    [InlineData(false, ShowResult.Finished, "")]
    public void UnityAdsVideoReportsWhetherItWasWatched(bool ready, ShowResult watched, string result)
    {
        Host.adReady = ready;
        Host.adResult = watched;
        Start("v(unityads=100)");
        var got = "";
        VideoAdServices.Current.Show().Subscribe(r => got += r);
        Host.RunFrames(2);
        Assert.Equal(ready ? "" : result, got);
        Host.Resume();
        Assert.Equal(result, got);
    }

    // Error counts as True for the ad icons, the LINE store menu and the SNS label; False hides them.
    [Theory]
    [InlineData(AdControllerRequest.Result.Error, true)]
    [InlineData(AdControllerRequest.Result.False, false)]
    public void ControllerFlagsShowOrHideIconsLineStoreAndSnsLabel(AdControllerRequest.Result flag, bool shown)
    {
        Start("");
        var checker = AdControllerChecker.finder.cached;
        foreach (var f in new[] { "_adIcons", "_lineStore", "_snsReward" }) GameScene.Set(checker, f, flag);
        GameScene.Click("ShopButton/Unlocked");
        Host.RunFrames(1);
        Assert.Equal(shown, GameScene.Find("MenuWithLineStore") != null);
        Assert.Equal(!shown, GameScene.Find("Base/Menu") != null);
        GameScene.Click("ShopBackButton");
        Host.RunFrames(1);
        Assert.Equal(shown, GameScene.Find("AdIcons") != null);
        var label = new GameObject("SNSLabel");
        label.AddComponent<SNSLabel>();
        Assert.Equal(shown, label.activeSelf);
    }
}
