/*
 * Exercises the in-game debug window. Each test opens it through the debug button and presses its
 * GUI buttons by name through Host.clickedGUIButton. The results are checked both in the cached
 * game data and in game.json on disk. The window's title follows the current screen, and corner
 * drags resize it.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class DebugWindowTests : TestBase
{
    static CountableItem money { get { return DataFinder.Cached<ICountableItemsData>().Money(); } }

    /// <summary>
    /// Clicks the debug button and runs a frame. It returns the Window component on the button's
    /// object, which the tests later compare by reference.
    /// </summary>
    static DebugGUI.Window Open()
    {
        GameScene.Click("DebugButton");
        Host.RunFrames(1);
        return GameScene.Find("DebugButton").GetComponent<DebugGUI.Window>();
    }

    /// <summary>
    /// The named GUI button counts as pressed during the next frame run. A press made while the
    /// window is hidden is not acted on.
    /// </summary>
    static void Gui(string button)
    {
        Host.clickedGUIButton = button;
        Host.RunFrames(1);
    }

    /// <summary>
    /// Reads game.json from the data path rather than the cache, so a matching value proves the
    /// change was saved. Convert.ToInt64 accepts whatever numeric type the JSON parser returned.
    /// </summary>
    long Saved(string table, string key)
    {
        var game = (IDictionary)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(dataPath, "game.json")));
        return Convert.ToInt64(((IDictionary)game[table])[key]);
    }

    // The Home debug window grants PP and exp (with the level-up dialog), switches the cat, and saves.
    [Fact]
    public void HomeWindowGrantsPPAndExpAndSwitchesTheCat()
    {
        Scene.StartPastTutorial();
        var window = Open();
        Assert.Equal("Home", window.title);
        int pp = money.count;
        Gui("PP +1000");
        Assert.Equal(pp + 1000, money.count);
        Assert.Equal(pp + 1000, Saved("countable_items", "money"));
        // Four presses give 400 exp. Ending at level 2 with 100 exp means 300 was spent going from
        // level 1 to 2.
        for (int i = 0; i < 4; i++) Gui("Exp +100");
        Assert.Equal(2, DataFinder.Cached<ILevelData>().level);
        Assert.Equal(100, DataFinder.Cached<ILevelData>().exp);
        Assert.Equal(2, Saved("level", "level"));
        Assert.Equal(100, Saved("level", "exp"));
        Assert.Contains("dialog=LevelUpDialog", GameScene.Status());
        Gui("Afro");
        Assert.Equal("Afro", DataFinder.Cached<ICharacterData>().current);
    }

    // Closing the window hides its buttons (a click on one is lost); the debug button shows the same window again.
    [Fact]
    public void ClosedWindowReopensOnClick()
    {
        Scene.StartPastTutorial();
        var window = Open();
        Gui("x");
        Assert.False(window.visible);
        int pp = money.count;
        Gui("PP +1000");
        // Reopening shows the same component again rather than adding a second window.
        Assert.Same(window, Open());
        Assert.True(window.visible);
        Assert.Single(window.GetComponents<DebugGUI.Window>());
        // One more frame would apply any pending "PP +1000" press, so unchanged money shows the
        // click made while hidden was lost.
        Host.RunFrames(1);
        Assert.Equal(pp, money.count);
    }

    // The Field debug window grants wool and boosters (saved) and starts the fever.
    [Fact]
    public void FieldWindowGrantsWoolAndBoostersAndStartsFever()
    {
        Scene.StartPastTutorial();
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        Assert.Equal("Field", Open().title);
        Gui("Wool +100");
        Gui("Booster +1");
        Assert.Equal(100, Saved("countable_items", "wool"));
        Assert.Equal(1, Saved("countable_items", "booster"));
        Gui("Start fever");
        Assert.True(FeverManager.finder.cached.isRunning);
    }

    // Dragging the window's bottom-right corner resizes it, never below 100 units a side.
    [Fact]
    public void CornerDragResizesTheWindowDownTo100()
    {
        Scene.StartPastTutorial();
        var window = Open();
        Assert.Equal(new Rect(20, 160, 320, 320), window.rect);
        // The drag moves 200 left and 200 up in screen space, where y grows upward, which shrinks
        // both sides from 320 to 220.
        GameScene.Drag(new Vector3(680, 320), new Vector3(480, 520), 10);
        Assert.Equal(220, window.rect.width, 3);
        Assert.Equal(220, window.rect.height, 3);
        // A drag far past the minimum clamps both sides at 100 while the position stays at 20,160.
        GameScene.Drag(new Vector3(480, 520), new Vector3(100, 1200), 10);
        Assert.Equal(new Rect(20, 160, 100, 100), window.rect);
        // A drag that starts away from the corner leaves the size unchanged.
        GameScene.Drag(new Vector3(300, 700), new Vector3(700, 100), 10);
        Assert.Equal(new Rect(20, 160, 100, 100), window.rect);
    }
}
