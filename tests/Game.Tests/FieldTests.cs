/*
 * Drives the field screen from saved field_items JSON. Each sheep is placed in a numbered holder
 * with a birthtime set some seconds in the past, and screen drags between holders harvest them.
 * State and Sheep read the holders' statuses for comparison, and wool is checked in the cached
 * data and in game.json.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests : TestBase
{
    static Field field { get { return Field.finder.cached; } }
    static int wool { get { return DataFinder.Cached<ICountableItemsData>().Wool().count; } }
    /// <summary>
    /// Returns "-" for an empty holder, otherwise the name of the sheep's state.
    /// </summary>
    static string State(int holder) { var h = field.itemHolders[holder]; return h.isEmpty ? "-" : ((SheepStatus)h.item.status).state.ToString(); }
    /// <summary>
    /// Builds one entry per holder from the birthtime in binary form plus the state. Two snapshots
    /// match only if the same sheep, with the same birth times, sit in the same holders.
    /// </summary>
    static string Sheep() { return string.Join(",", field.itemHolders.Select(h => h.isEmpty ? "-" : ((SheepStatus)h.item.status).birthtime.ToBinary() + State(int.Parse(h.id)))); }
    /// <summary>
    /// Builds a Woolly "Normal" sheep for the given holder, born age seconds before now. For
    /// example, Saved("1", 45) has a birthtime 45 s in the past.
    /// </summary>
    static string Saved(string holder, double age) { return "{\"id\":\"Normal\",\"state\":\"Woolly\",\"holder\":\"" + holder + "\",\"birthtime\":" + DateTime.UtcNow.AddSeconds(-age).ToBinary() + "}"; }
    static void Drag(int from, int to) { GameScene.Drag(GameScene.ScreenPoint(field.itemHolders[from].gameObject), GameScene.ScreenPoint(field.itemHolders[to].gameObject)); }

    // Dragging over a row harvests only the grown sheep; shorn sheep leave and new ones grow in.
    [Fact]
    public void DragHarvestsGrownSheepAndNewSheepComeBack()
    {
        // Sheep are aged 120, 45 and 61 s. The drag harvests holders 0 and 2 but leaves holder 1
        // Woolly, so 61 s is grown while 45 s is not, and the two harvests give 5 wool each.
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"field_items\":[" + Saved("0", 120) + "," + Saved("1", 45) + "," + Saved("2", 61) + "]");
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        Drag(0, 2);
        Assert.Equal(10, wool);
        Assert.Equal(new[] { "Harvest", "Woolly", "Harvest" }, new[] { State(0), State(1), State(2) });
        // About 1.5 s after harvest, the shorn sheep has left holder 0.
        Host.RunSeconds(1.5f);
        Assert.Equal("-", State(0));
        Host.RunSeconds(15);
        Assert.Equal(new[] { "Woolly", "Woolly", "Woolly" }, new[] { State(0), State(1), State(2) });
        Drag(0, 2);
        // Only the middle sheep is harvested; it is now about 61.5 s old (45 + 1.5 + 15), while
        // the new sheep are younger. That adds 5 wool for a total of 15.
        Assert.Equal(15, wool);
        Assert.Equal(new[] { "Woolly", "Harvest", "Woolly" }, new[] { State(0), State(1), State(2) });
        Assert.Contains("\"wool\":15", File.ReadAllText(Path.Combine(dataPath, "game.json")));
    }

    // The field's clock keeps up with real time across a pause: a sheep that grew while the app was paused gives wool on resume.
    [Fact]
    public void SheepGrowWhileTheAppIsPaused()
    {
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"field_items\":[" + Saved("0", 58) + "]");
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        Host.Pause();
        // The host advances no time while paused, so the sheep, aged 58 s plus about 2.5 s of real
        // sleep, can only give wool if the field's clock catches up from the real time.
        System.Threading.Thread.Sleep(2500);
        Host.Resume();
        Drag(0, 0);
        Assert.Equal(5, wool);
    }

    // Leaving and re-entering the field, or restarting the game, brings back the same sheep; a sheep saved while shorn stays gone.
    [Fact]
    public void FieldIsSavedAndLoaded()
    {
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"field_items\":[" + Saved("3", 100) + "]");
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        var sheep = Sheep();
        GameScene.Click("FieldBackButton/Unlocked");
        Host.RunFrames(2);
        Assert.Equal("Home", GameScene.screenManager.stateManager.currentStateName);
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        Assert.Equal(sheep, Sheep());
        Drag(3, 3);
        // Quitting right after harvesting holder 3 saves while that sheep is shorn. The snapshot
        // is taken before the host is reset.
        Host.Quit();
        var saved = Sheep();
        Host.Reset();
        GameScene.Build();
        Host.RunFrames(1);
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        // Holder 3 is left out because it held the shorn sheep before the restart and is empty
        // after the reload.
        Assert.Equal(saved.Split(',').Where((s, i) => i != 3), Sheep().Split(',').Where((s, i) => i != 3));
        Assert.Equal("-", State(3));
        Assert.Equal(5, wool);
    }
}
