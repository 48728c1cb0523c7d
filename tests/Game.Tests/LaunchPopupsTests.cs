/*
 * Checks which popups and ads appear on launch, on resume and when moving between screens. Each
 * test writes a game.json with tutorial progress, level and, optionally, a login bonus updated
 * now, then builds the game scene. Popups are detected through the login bonus dialog, the Android
 * rate-us popup, and log lines of the form "show <ad>".
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LaunchPopupsTests : TestBase
{

    /// <summary>
    /// Answers REMIND to the rate-us popup and runs a frame, so a popup left open by a test is
    /// answered before the base cleanup.
    /// </summary>
    public override void Dispose()
    {
        AndroidRateUsPopUp.nextAnswer = AndroidDialogResult.REMIND;
        Host.RunFrames(1);
        base.Dispose();
    }

    static void Launch(int tutorial, bool loggedInToday, int level = 1)
    {
        // Doubled braces are literal JSON braces. For example, tutorial 100, level 5 and logged in
        // today give
        // {"tutorial":{"progress":100},"level":{"level":5},"login_bonus":{"last_updated_at":...}}.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "game.json"), string.Format("{{\"tutorial\":{{\"progress\":{0}}},\"level\":{{\"level\":{1}}}{2}}}",
            tutorial, level, loggedInToday ? ",\"login_bonus\":{\"last_updated_at\":" + DateTime.UtcNow.ToBinary() + "}" : ""));
        GameScene.Build();
        Host.RunFrames(10);
    }

    /// <summary>
    /// The ad argument is a regex fragment; the result counts its "show" lines in the log.
    /// </summary>
    static int Shown(string log, string ad) { return Regex.Matches(log, "show " + ad).Count; }

    [Theory]
    [InlineData(100, false, 1, "login bonus")]
    [InlineData(100, true, 5, "review")]
    [InlineData(100, true, 1, "text ad")]
    [InlineData(0, false, 5, "")]
    public void LaunchShowsOnlyTheFirstDuePopup(int tutorial, bool loggedInToday, int level, string shown)
    {
        var log = Scene.Log(() => Launch(tutorial, loggedInToday, level));
        var dialog = GameScene.dialogManager.current;
        var seen = new[] { dialog && dialog.GetComponent<LoginBonusDialog>() ? "login bonus" : null,
            UnityEngine.Object.FindObjectOfType<AndroidRateUsPopUp>() ? "review" : null, Shown(log, "ImobileTextPopupAd") > 0 ? "text ad" : null };
        // The joined list must match exactly, so any second popup fails the case.
        Assert.Equal(shown, string.Join(",", seen.Where(s => s != null)));
    }

    [Theory]
    [InlineData("Home", false, 1)]
    [InlineData("PurchasableItems", false, 0)]
    [InlineData("Shop", true, 1)]
    public void ResumeShowsAPopupAgainExceptInTheStoreOrAfterAVideo(string screen, bool video, int shows)
    {
        Launch(100, true);
        GameScene.screenManager.GoTo(screen);
        Host.RunFrames(2);
        // Coming back from the video (it paused the game) shows no popup; the next real resume does.
        if (video) Assert.Equal(0, Shown(Scene.Log(() => { GameScene.Click("ShopRewardButton/Unlocked"); Host.Resume(); Host.RunFrames(3); }), "ImobileTextPopupAd"));
        var log = Scene.Log(() => { Host.Pause(); Host.Resume(); Host.RunFrames(3); });
        Assert.Equal(shows, Shown(log, "ImobileTextPopupAd"));
    }

    [Fact]
    public void InterstitialsShowOnHomeAndFieldAtMostEvery90Seconds()
    {
        Launch(100, true);
        var log = Scene.Log(() => {
            GameScene.Click("FieldButton/Unlocked");
            // The last interstitial is set to 89 s ago before leaving the field and to 91 s ago
            // before the shop trip. Across the whole sequence exactly one interstitial is shown.
            GameScene.Set(BootPopupManager.Current, "lastInterstitialTime", DateTime.UtcNow.AddSeconds(-89));
            GameScene.Click("FieldBackButton/Unlocked");
            GameScene.Set(BootPopupManager.Current, "lastInterstitialTime", DateTime.UtcNow.AddSeconds(-91));
            GameScene.Click("ShopButton/Unlocked");
            GameScene.Click("ShopBackButton");
            GameScene.Click("FieldButton/Unlocked");
            Host.RunFrames(2);
        });
        // The pattern matches any ad name ending in InterstitialAd.
        Assert.Equal(1, Shown(log, @"\w+InterstitialAd"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(100)]
    public void NoInterstitialDuringTheTutorialOrAnOpenOfferWall(int tutorial)
    {
        Launch(tutorial, true);
        if (tutorial == 100)
            TapjoyPlugin.ShowOffers();
        // The last interstitial is set to 91 s ago, so the interval alone would allow an ad. It is
        // then the tutorial or the open offer wall that stops it.
        GameScene.Set(BootPopupManager.Current, "lastInterstitialTime", DateTime.UtcNow.AddSeconds(-91));
        var log = Scene.Log(() => { GameScene.Click("FieldButton/Unlocked"); Host.RunFrames(2); });
        Assert.Equal("Field", GameScene.screenManager.stateManager.currentStateName);
        Assert.Equal(0, Shown(log, @"\w+InterstitialAd"));
    }
}
