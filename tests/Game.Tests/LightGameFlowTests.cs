using UnityEngine;
using Xunit;

public class LightGameFlowTests : TestBase
{
    static ExampleGame game { get { return Object.FindObjectOfType<ExampleGame>(); } }
    static LightGameRankingDataManager ranking { get { return Object.FindObjectOfType<LightGameRankingDataManager>(); } }

    static LightGameRankingDataManager.RequestResponse Ranked()
    {
        LightGameRankingDataManager.RequestResponse r = null;
        ranking.RequestRankedInfo(x => r = x, null);
        return r;
    }

    static void ToMenu()
    {
        LightGameScene.Build();
        Host.RunSeconds(3.5f);
    }

    // The splash gives way to the menu behind the curtain; a round of taps ends in results, ranking and an unlock; retry and menu follow.
    [Fact]
    public void SplashMenuRoundsAndResults()
    {
        LightGameScene.Build();
        Host.RunSeconds(1.9f);
        Assert.Contains("view=Splash \"Splash\" curtain=0.00 game=not loaded", LightGameScene.Status());
        Host.RunSeconds(1.4f);
        Assert.Contains("view=Menu curtain=0.00 game=idle", LightGameScene.Status());
        Assert.False(LightGameScene.curtain.gameObject.activeSelf);

        GameScene.Click("StartButton");
        Host.RunFrames(1);
        for (int i = 0; i < 12; i++) { GameScene.Click("TapButton"); Host.RunFrames(1); }
        Assert.Contains("view=- curtain=0.00 game=playing taps=12", LightGameScene.Status());
        Host.RunSeconds(5);
        Assert.Contains("view=Result \"12 taps\"", LightGameScene.Status());
        Assert.Contains("best=12 (1 games) unlocked=True", LightGameScene.Status());

        GameScene.Click("RetryButton");
        Host.RunSeconds(5.1f);
        Assert.Contains("view=Result \"0 taps\"", LightGameScene.Status());
        Assert.Contains("best=12 (2 games)", LightGameScene.Status());
        GameScene.Click("MenuButton");
        Host.RunFrames(1);
        Assert.Contains("view=Menu", LightGameScene.Status());
    }

    // Pausing stops the round's clock until unpaused; quitting goes back to the menu without a result.
    [Fact]
    public void PauseStopsTheRoundAndQuitReturnsToTheMenu()
    {
        ToMenu();
        GameScene.Click("StartButton");
        Host.RunSeconds(1);
        GameScene.Click("PauseButton");
        Host.RunSeconds(10);
        Assert.Equal(0, Time.timeScale);
        Assert.InRange(game.timeLeft, 3.9f, 4.1f);
        GameScene.Click("UnpauseButton");
        Host.RunSeconds(1);
        Assert.InRange(game.timeLeft, 2.9f, 3.1f);
        GameScene.Click("QuitButton");
        Host.RunSeconds(5);
        Assert.Contains("view=Menu", LightGameScene.Status());
        Assert.Empty(Ranked().rankedUsers);
    }

    // A missing splash prefab is logged and the flow still reaches a playable menu.
    [Fact]
    public void AMissingSplashStillLeadsToTheMenu()
    {
        LightGameScene.Build();
        GameScene.Set(LightGameUIController.SharedInstance, "splash", null);
        Assert.Contains("View wasn't defined", Scene.Log(() => Host.RunSeconds(1.5f)));
        Assert.Contains("view=Menu", LightGameScene.Status());
        GameScene.Click("StartButton");
        Host.RunFrames(1);
        Assert.True(game.playing);
    }

    // Curtain fades run on real time (so during a pause) and a new fade starts from the current alpha.
    [Fact]
    public void CurtainFadesOnRealTimeFromItsCurrentAlpha()
    {
        ToMenu();
        var c = LightGameScene.curtain;
        var w = c.GetComponent<UIWidget>();
        Time.timeScale = 0;
        c.FadeIn();
        Host.RunSeconds(0.25f);
        float mid = w.alpha;
        Assert.InRange(mid, 0.3f, 0.7f);
        bool finished = false;
        c.FadeOut(() => finished = true);
        Host.RunFrames(2);
        Assert.InRange(w.alpha, mid - 0.1f, mid - 0.01f);
        Host.RunSeconds(0.5f);
        Assert.False(c.gameObject.activeSelf);
        Assert.True(finished);
    }

    // The stored best score and name are loaded; a tie is a new record; lower scores keep the best, each entry holding the best so far.
    [Fact]
    public void RankingKeepsTheBestScore()
    {
        PlayerPrefs.SetString("LocalUsersName", "Mika");
        PlayerPrefs.SetFloat("LocalUsersScore", 7);
        ToMenu();
        Assert.True(ranking.IsNewRecord(7));
        Assert.False(ranking.IsNewRecord(6.9f));
        ranking.SubmitScore(3);
        ranking.SubmitScore(9);
        var r = Ranked();
        Assert.Equal(new[] { "Mika 7", "Mika 9" }, System.Array.ConvertAll(r.rankedUsers, u => u.name + " " + u.score));
        Assert.Equal(9, r.localUser.score);
    }

    [Fact]
    public void BestScoreSurvivesARestart()
    {
        ToMenu();
        ranking.SubmitScore(12);
        Host.Reset();
        ToMenu();
        Assert.Equal(12, Ranked().localUser.score);
    }

    // Unlocked items stay unlocked after a restart; only the value 1 counts; debugUnlockAll opens everything.
}
