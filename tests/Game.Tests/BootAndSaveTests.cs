/*
 * Checks that boot goes to Home with the tutorial phase chosen by the save, and that money reaches
 * game.json after the start reward, on pause and on quit.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BootAndSaveTests : TestBase
{

    /// <summary>
    /// MiniJSON gives integers back as long, hence the cast; a missing section or key throws.
    /// </summary>
    long Saved(string section, string key)
    {
        var game = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(dataPath, "game.json")));
        return (long)((Dictionary<string, object>)game[section])[key];
    }

    [Theory]
    [InlineData(null, "Go To Field")]
    [InlineData("{\"tutorial\":{\"progress\":100}}", "No Phase")]
    public void BootLeadsToTheTutorialOrHome(string save, string phase)
    {
        if (save != null) File.WriteAllText(Path.Combine(dataPath, "game.json"), save);
        GameScene.Build();
        Host.RunFrames(1);
        Assert.Equal("Boot>Home", GameScene.screenManager.stateManager.lastStateName + ">" + GameScene.screenManager.stateManager.currentStateName);
        Assert.Equal(phase, GameScene.tutorialManager.GetComponent<StateManager>().currentStateName);
    }

    [Fact]
    public void TheSaveIsLoadedAndWrittenAfterARewardAndOnPauseAndQuit()
    {
        Scene.StartPastTutorial(",\"countable_items\":{\"money\":50}");
        var money = DataFinder.Cached<ICountableItemsData>().Money();
        Host.RunFrames(2);
        // The save has none of the logged-in-today fields, and after two frames money has gone
        // from 50 to 60 and is saved.
        Assert.Equal(60, money.count);
        Assert.Equal(60, Saved("countable_items", "money"));
        money.Acquire(5);
        Host.Pause();
        Assert.Equal(65, Saved("countable_items", "money"));
        Host.Resume();
        money.Acquire(5);
        Host.Quit();
        Assert.Equal(70, Saved("countable_items", "money"));
    }
}
