/*
 * Grants test points through the Tapjoy plugin and checks that they become PP with a message and
 * are saved. Points held at launch are spent once. Points earned while the offer wall is open
 * arrive only when the game resumes.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TapjoyTests : TestBase
{

    static CountableItem money { get { return DataFinder.Cached<ICountableItemsData>().Money(); } }

    /// <summary>
    /// Text of the current dialog, or null when no dialog is showing.
    /// </summary>
    static string message { get { var d = GameScene.dialogManager.current; return d ? d.GetComponent<MessageDialog>().text : null; } }

    // Points held at launch become PP once, with a message, and are saved.
    [Fact]
    public void PointsHeldAtStartBecomePPWithAMessageAndAreSaved()
    {
        // 1500 points held before launch become 1500 PP, a message and a saved value. After OK, a
        // pause and resume grants nothing more.
        TapjoyPlugin.GrantPointsForTest(1500);
        Scene.StartPastTutorial(Scene.loggedInToday);
        Host.RunFrames(3);
        Assert.Equal(1500, money.count);
        Assert.Equal("You have received 1,500 PP!", message);
        Assert.Contains("1500", File.ReadAllText(Path.Combine(dataPath, "game.json")));
        GameScene.Click("OKButton");
        Host.RunSeconds(0.5f);
        Host.Pause();
        Host.Resume();
        Host.RunFrames(2);
        Assert.Equal(1500, money.count);
        Assert.Null(message);
    }

    // The offer wall covers the game; points earned on it arrive when the player comes back, after its closing message.
    [Fact]
    public void PointsEarnedOnTheOfferWallArriveWhenItCloses()
    {
        Scene.StartPastTutorial(Scene.loggedInToday);
        Host.RunFrames(3);
        GameScene.Click("ShopButton/Unlocked");
        Host.RunFrames(1);
        GameScene.Click("TapjoyButton");
        TapjoyPlugin.GrantPointsForTest(200);
        Host.RunFrames(2);
        // While the offer wall is open, earned points are not applied yet.
        Assert.True(TapjoyManager.finder.cached.isViewOpen);
        Assert.Equal(0, money.count);
        // Resume closes the wall, adds the 200 PP and shows the closing message first. After OK,
        // the received message follows.
        Host.Resume();
        Assert.False(TapjoyManager.finder.cached.isViewOpen);
        Assert.Equal(200, money.count);
        Assert.Equal(Localization.Get("TAPJOY_VIEW_CLOSE_MESSAGE"), message);
        GameScene.Click("OKButton");
        Host.RunSeconds(0.5f);
        Assert.Equal("You have received 200 PP!", message);
    }
}
