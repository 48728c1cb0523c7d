using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LeaderboardsTests : TestBase
{
    static List<bool> answers = new List<bool>();
    static void Answer(bool ok) { answers.Add(ok); }

    // From the Config screen the player signs in and opens the leaderboard and achievements.
    [Fact]
    public void ConfigScreenSignsInAndShowsTheSocialScreens()
    {
        Scene.StartPastTutorial();
        GameScene.Click("ConfigButton");
        Host.RunFrames(1);
        GameScene.Click("SignInButton");
        Assert.True(LeaderboardsAndAchievements.Authenticated);
        GameScene.Click("LeaderboardButton");
        Assert.Equal("leaderboard", Host.socialUIShown);
        GameScene.Click("AchievementsButton");
        Assert.Equal("achievements", Host.socialUIShown);
    }

    // Without a sign-in, scores and achievements answer false and nothing is sent.
    [Fact]
    public void FailedSignInReportsNothing()
    {
        Host.socialSignIn = false;
        answers.Clear();
        LeaderboardsAndAchievements.Authenticate(Answer);
        LeaderboardsAndAchievements.ReportScore(42, "best", Answer);
        LeaderboardsAndAchievements.UnlockAchievement("first_cat", Answer);
        Assert.Equal(new[] { false, false, false }, answers);
        Assert.False(LeaderboardsAndAchievements.Authenticated);
        Assert.Empty(Host.socialScores);
        Assert.Empty(Host.socialAchievements);
    }

    // Achievements completed at sign-in are not sent again; partly done ones are completed.
    [Fact]
    public void CompletedAchievementsAreNotSentAgain()
    {
        Host.socialAchievements["done"] = 100;
        Host.socialAchievements["half"] = 50;
        LeaderboardsAndAchievements.Authenticate(null);
        Host.socialAchievements.Clear();
        answers.Clear();
        LeaderboardsAndAchievements.UnlockAchievement("done", Answer);
        LeaderboardsAndAchievements.UnlockAchievement("half", Answer);
        Assert.Equal(new[] { true, true }, answers);
        Assert.Equal(new[] { "half" }, Host.socialAchievements.Keys);
    }
}
