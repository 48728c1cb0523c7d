/*
 * Tests the rate-us popup. A launch at level 5, with today's login bonus already taken, shows it.
 * nextAnswer scripts the answer, which is applied on the next frame. The tests cover the rating
 * reward and store link, asking again on resume, and counting finished games across restarts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ReviewRequestTests : TestBase
{
    public override void Dispose()
    {
        // Answers Later and runs a frame so any open popup is dealt with before base teardown.
        AndroidRateUsPopUp.nextAnswer = AndroidDialogResult.REMIND;
        Host.RunFrames(1);
        base.Dispose();
    }

    /// <summary>
    /// True while any AndroidRateUsPopUp object exists.
    /// </summary>
    static bool popup { get { return UnityEngine.Object.FindObjectOfType<AndroidRateUsPopUp>(); } }
    static int boosters { get { return DataFinder.Cached<ICountableItemsData>().Booster().count; } }

    static void Answer(AndroidDialogResult answer)
    {
        AndroidRateUsPopUp.nextAnswer = answer;
        Host.RunFrames(1);
    }

    static void Launch()
    {
        // Level 5 plus a login bonus stamped now, so the popup and not the login bonus dialog
        // appears.
        Scene.StartPastTutorial(",\"level\":{\"level\":5},\"login_bonus\":{\"last_updated_at\":" + DateTime.UtcNow.ToBinary() + "}");
        Host.RunFrames(5);
    }

    [Fact]
    public void RatingAtLaunchGivesThreeBoostersOnce()
    {
        Launch();
        Assert.True(popup);
        Answer(AndroidDialogResult.RATED);
        // Rating grants 3 boosters, saves them under countable_items, shows a thanks dialog and
        // opens the store page.
        Assert.Equal(3, boosters);
        var game = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(dataPath, "game.json")));
        Assert.Equal(3L, ((Dictionary<string, object>)game["countable_items"])["booster"]);
        Assert.Equal("Thanks for your review! Here is your reward.", GameScene.dialogManager.current.GetComponent<MessageDialog>().text);
        Assert.Equal("market://details?id=com.example.cage", Host.openedURL);
        GameScene.dialogManager.current.Close(false);
        GameScene.Click("ConfigButton");
        // The Config screen's review button asks again, but a second rating gives no more
        // boosters. After a reset, a relaunch does not ask.
        GameScene.Click("ReviewButton");
        Host.RunFrames(1);
        Assert.True(popup);
        Answer(AndroidDialogResult.RATED);
        Assert.Equal(3, boosters);
        Host.Reset();
        Launch();
        Assert.False(popup);
    }

    [Theory]
    [InlineData(AndroidDialogResult.REMIND, true)]
    [InlineData(AndroidDialogResult.DECLINED, false)]
    public void OnlyLaterAsksAgainOnResume(AndroidDialogResult answer, bool asked)
    {
        Launch();
        Answer(answer);
        Host.Pause();
        Host.Resume();
        Host.RunFrames(2);
        // Only Later makes pause and resume ask again; neither answer gives boosters.
        Assert.Equal(asked, popup);
        Assert.Equal(0, boosters);
    }

    static void PlayGames(int n)
    {
        for (int i = 0; i < n; i++) {
            // Clicks Retry if it exists, otherwise Start, and waits 6.5 s for each game to finish.
            GameScene.Click(GameScene.Find("RetryButton") ? "RetryButton" : "StartButton");
            Host.RunSeconds(6.5f);
        }
    }

    [Theory]
    [InlineData(AndroidDialogResult.REMIND, true)]
    [InlineData(AndroidDialogResult.DECLINED, false)]
    public void TheReminderCountsResultsAcrossRestartsAndWaitsLongerAfterNever(AndroidDialogResult answer, bool askedAfterFive)
    {
        LightGameScene.Build();
        Host.RunSeconds(3);
        PlayGames(1);
        // One game in the first launch does not ask. One game after a reset does, so the count
        // survives the restart.
        Assert.False(popup);
        Host.Reset();
        LightGameScene.Build();
        Host.RunSeconds(3);
        PlayGames(1);
        Assert.True(popup);
        Answer(answer);
        // The next four games do not ask. The fifth asks again only after Later.
        PlayGames(4);
        Assert.False(popup);
        PlayGames(1);
        Assert.Equal(askedAfterFive, popup);
    }
}
