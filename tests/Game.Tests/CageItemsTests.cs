/*
 * Checks the shop's cage items screen: tabs per item type, buying ball R1 with PP after
 * confirmation, placing owned balls for free, and refusals that leave PP and the placed ball
 * unchanged. Open starts past the tutorial with the given PP and walks through Shop to the grid;
 * cells are looked up among view.items by id and tapped by sending OnClick.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CageItemsTests : TestBase
{
    static CageItemsView view { get { return Object.FindObjectOfType<CageItemsView>(); } }
    static int money { get { return DataFinder.Cached<ICountableItemsData>().Money().count; } }
    static CageItemType balls { get { return DataFinder.Cached<ICageItemsData>().Ball(); } }
    /// <summary>
    /// Inactive cells are skipped, so an id only matches among the cells currently shown.
    /// </summary>
    static CageItemsViewItem Cell(string id) { return view.items.First(i => i.gameObject.activeSelf && i.metadata.id == id); }
    static string dialogText { get { return GameScene.dialogManager.current.GetComponentInChildren<UILabel>().text; } }

    static void Tap(Component c) { c.SendMessage("OnClick"); Host.RunFrames(1); }

    /// <summary>
    /// The half second lets the dialog close and the purchase or refusal take effect.
    /// </summary>
    static void Answer(string button) { GameScene.Click(button); Host.RunSeconds(0.5f); }

    static void Open(int money)
    {
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"countable_items\":{\"money\":" + money + "}");
        GameScene.Click("ShopButton/Unlocked");
        Host.RunFrames(1);
        GameScene.Click("CageItemsButton");
        Host.RunFrames(2);
    }

    // Tabs list each item type; a ball is bought with PP after confirmation, owned ones are placed free, and Home shows the placed ball.
    [Fact]
    public void BuyAndPlaceBall()
    {
        Open(150);
        Assert.True(Cell("DEFAULT").checkedSprite.enabled);
        Assert.Equal("100 PP", Cell("R1").tagLabel.text);
        Tap(Cell("R1"));
        Assert.Equal("Buy Red wool ball?", dialogText);
        Answer("OKButton");
        Assert.Equal(50, money);
        Assert.Equal("R1", balls.current);
        Assert.True(Cell("R1").checkedSprite.enabled);
        // Switching back to an owned ball needs no dialog and costs nothing, as the PP check after
        // tapping R1 again confirms.
        Tap(Cell("DEFAULT"));
        Assert.Null(GameScene.dialogManager.current);
        Assert.Equal("DEFAULT", balls.current);
        Tap(Cell("R1"));
        Assert.Equal("R1", balls.current);
        Assert.Equal(50, money);
        GameScene.Click("TowerTab");
        Host.RunFrames(1);
        // The Tower tab shows exactly these two thumbnails in this order, and its frame, the
        // second one, turns red.
        Assert.Equal(new[] { "Tower_DEFAULT", "Tower_T1" }, view.items.Where(i => i.gameObject.activeSelf).Select(i => i.thumbnailSprite.spriteName));
        Assert.Equal("tab_frame_red", view.tabFrames[1].spriteName);
        GameScene.Click("CageItemsBackButton");
        Host.RunFrames(1);
        GameScene.Click("ShopBackButton");
        Host.RunFrames(1);
        Assert.Equal("R1", GameScene.Find("BallSprite").GetComponent<UISprite>().spriteName);
        // Pausing writes the save, so the owned list can be read from game.json.
        Host.Pause();
        Assert.Contains("\"owned\":[\"R1\"]", File.ReadAllText(Path.Combine(dataPath, "game.json")));
    }

    // Cancelling, too little PP, or too low a level leave PP and the placed ball alone; a level reached after the grid was built counts.
    [Theory]
    [InlineData(150, 1, "CancelButton", "Buy Red wool ball?")]
    [InlineData(99, 1, "OKButton", "You do not have enough PP.")]
    [InlineData(150, 3, "OKButton", "Unlocks at level 3.")]
    public void PurchaseRefused(int pp, int unlockLevel, string answer, string message)
    {
        Open(pp);
        // Raised after the grid is built; switching to Tower and back to Ball makes the Ball cells
        // show the new lock state.
        AppSettingsManager.cachedSettings.cageItems["Ball"]["R1"].unlockLevel = unlockLevel;
        GameScene.Click("TowerTab");
        GameScene.Click("BallTab");
        Host.RunFrames(1);
        Assert.Equal(unlockLevel > 1, Cell("R1").lockedSprite.enabled);
        Tap(Cell("R1"));
        Assert.Equal(message, dialogText);
        Answer(answer);
        Assert.Equal(pp, money);
        Assert.Equal("DEFAULT", balls.current);
        Assert.False(balls.IsItemOwned("R1"));
        // Reaching the unlock level afterwards counts: with 150 PP the next tap asks to buy, while
        // with 99 PP it still reports too little PP.
        DataFinder.Cached<ILevelData>().level = unlockLevel;
        Tap(Cell("R1"));
        Assert.Equal(pp < 100 ? message : "Buy Red wool ball?", dialogText);
    }
}
