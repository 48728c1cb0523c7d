/*
 * Checks the shop's room background screen: buying "Sea" after a confirmation dialog, placing
 * owned backgrounds for free, and refusals that change nothing. Open starts past the tutorial with
 * the given PP, sets Sea's unlock level in the cached settings and walks through Shop to the
 * backgrounds grid; cells are found by id and tapped by sending OnClick directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CageBackgroundsTests : TestBase
{
    static int money { get { return DataFinder.Cached<ICountableItemsData>().Money().count; } }
    static CageItemType backgrounds { get { return DataFinder.Cached<ICageItemsData>().GetBackground(); } }
    /// <summary>
    /// Single throws when no cell or more than one cell has the id.
    /// </summary>
    static CageBackgroundsViewItem Cell(string id) { return Object.FindObjectsOfType(typeof(CageBackgroundsViewItem)).Cast<CageBackgroundsViewItem>().Single(i => i.id == id); }
    static string dialogText { get { return GameScene.dialogManager.current.GetComponentInChildren<UILabel>().text; } }
    /// <summary>
    /// OnClick is sent straight to the cell without a screen press; the frame lets the dialog or
    /// selection update.
    /// </summary>
    static void Tap(Component c) { c.SendMessage("OnClick"); Host.RunFrames(1); }

    // Opens the backgrounds screen; the shipped background "Sea" (price 100) unlocks at the given level.
    static Texture2D Open(int money, int unlockLevel = 1)
    {
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"countable_items\":{\"money\":" + money + "}");
        // The unlock level is set before the grid is built, so the cells show the lock state from
        // the start.
        AppSettingsManager.cachedSettings.cageItems["Background"]["Sea"].unlockLevel = unlockLevel;
        // Loaded up front so the last assertion can check Home uses this very texture object.
        var texture = (Texture2D)Resources.Load("Cage Background Textures/Sea", typeof(Texture2D));
        GameScene.Click("ShopButton/Unlocked");
        Host.RunFrames(1);
        GameScene.Click("CageBackgroundsButton");
        Host.RunFrames(2);
        return texture;
    }

    // A background is bought with PP after confirmation and placed, owned ones are placed free, and Home shows the placed one.
    [Fact]
    public void BuySelectAndShowAtHome()
    {
        var sea = Open(150);
        Assert.True(Cell("Cat").checkedSprite.enabled);
        Assert.Equal("100 PP", Cell("Sea").tagLabel.text);
        Tap(Cell("Sea"));
        Assert.Equal("Buy Sea room?", dialogText);
        GameScene.Click("OKButton");
        Host.RunSeconds(0.5f);
        Assert.Equal(50, money);
        Assert.True(Cell("Sea").checkedSprite.enabled);
        Assert.Contains("\"current\":\"Sea\"", File.ReadAllText(Path.Combine(dataPath, "game.json")));
        Tap(Cell("Cat"));
        Assert.Equal("Cat", backgrounds.current);
        Tap(Cell("Sea"));
        // Tapping an owned background places it with no dialog and no charge.
        Assert.Null(GameScene.dialogManager.current);
        Assert.Equal(50, money);
        GameScene.Click("CageBackgroundsBackButton");
        Host.RunFrames(1);
        // Leaving the backgrounds grid is not enough: while the shop is still open Home's
        // background has no texture, and Sea appears only after leaving the shop.
        Assert.Null(Object.FindObjectOfType<CageBackground>().uiTexture.mainTexture);
        GameScene.Click("ShopBackButton");
        Host.RunFrames(1);
        Assert.Same(sea, Object.FindObjectOfType<CageBackground>().uiTexture.mainTexture);
    }

    // Cancelling, too little PP, or too low a level leave PP and the placed background alone.
    [Theory]
    [InlineData(150, 1, "CancelButton", "Buy Sea room?")]
    [InlineData(99, 1, "OKButton", "You do not have enough PP.")]
    [InlineData(150, 2, "OKButton", "Unlocks at level 2.")]
    public void PurchaseRefused(int pp, int unlockLevel, string answer, string message)
    {
        Open(pp, unlockLevel);
        // At level 1 the lock sprite shows only when Sea unlocks above level 1.
        Assert.Equal(unlockLevel > 1, Cell("Sea").lockedSprite.enabled);
        Tap(Cell("Sea"));
        Assert.Equal(message, dialogText);
        GameScene.Click(answer);
        Host.RunSeconds(0.5f);
        // PP is unchanged for each refusal, including the one with 99 PP against the price of 100.
        Assert.Equal(pp, money);
        Assert.Equal("Cat", backgrounds.current);
        Assert.False(backgrounds.IsItemOwned("Sea"));
    }
}
