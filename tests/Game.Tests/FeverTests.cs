/*
 * Enters the field with a chosen booster count written into the saved game data. It then presses
 * the flower food button to check whether a fever starts and what the fever changes: the booster
 * count, the one playing BGM track, cloud speed, sheep growth and the back button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FeverTests : TestBase
{
    static FeverManager fever { get { return FeverManager.finder.cached; } }
    static int boosters { get { return DataFinder.Cached<ICountableItemsData>().Booster().count; } }
    /// <summary>
    /// Single throws unless exactly one AudioSource under the managers is playing, so each read
    /// also asserts that only one track plays.
    /// </summary>
    static string bgm { get { return GameScene.managers.GetComponentsInChildren<AudioSource>().Single(a => a.isPlaying).name; } }

    static void EnterField(int boosters)
    {
        // The booster count goes into the saved countable_items JSON that the scene loads.
        Scene.StartPastTutorial(Scene.loggedInToday + ",\"countable_items\":{\"booster\":" + boosters + "}");
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
    }

    // Cloud drift over 0.1 s, wrapped into the clouds' 2000-unit loop.
    static float Drift(string cloud)
    {
        float x = GameScene.Find(cloud).transform.localPosition.x;
        Host.RunSeconds(0.1f);
        // Mathf.Repeat keeps the difference in the range 0 to 2000, so a cloud that wraps still
        // gives a positive drift. For example, going from 1995 to 5 gives Repeat(-1990, 2000) =
        // 10.
        return Mathf.Repeat(GameScene.Find(cloud).transform.localPosition.x - x, 2000);
    }

    // A booster starts a fever: sheep grow 100 times faster, Fever BGM, clouds 10 times faster, the back button locked until it ends.
    [Fact]
    public void BoosterStartsFever()
    {
        EnterField(2);
        Assert.Equal("Field", bgm);
        // Normal drift is 10 units per 0.1 s, compared to one decimal place; during the fever it
        // rises to 100.
        Assert.Equal(10, Drift("Cloud1"), 1);
        GameScene.Click("FlowerFoodButton");
        Host.RunFrames(1);
        Assert.True(fever.isRunning);
        Assert.Equal(1, boosters);
        Assert.Equal("Fever", bgm);
        Assert.Null(GameScene.Find("FieldBackButton/Unlocked"));
        Assert.Equal(100, Drift("Cloud1"), 1);
        // Within 0.6 s of fever, every sheep on the field has grown to harvestable.
        Host.RunSeconds(0.6f);
        Assert.True(field.items.All(i => i.GetComponent<Sheep>().isHarvestable));
        // A second press during a running fever does not use another booster.
        GameScene.Click("FlowerFoodButton");
        Assert.Equal(1, boosters);
        // After 15 s the fever has ended, and each item's timeScale is back to 1.
        Host.RunSeconds(15);
        Assert.False(fever.isRunning);
        Assert.Equal("Field", bgm);
        Assert.Equal(10, Drift("Cloud1"), 1);
        Assert.All(field.items, i => Assert.Equal(1, i.timeScale));
        GameScene.Click("FieldBackButton/Unlocked");
        Host.RunFrames(1);
        Assert.Equal("Home", GameScene.screenManager.stateManager.currentStateName);
    }

    static Field field { get { return Field.finder.cached; } }

    // Without a booster the button starts no fever.
    [Fact]
    public void NoBoosterNoFever()
    {
        EnterField(0);
        GameScene.Click("FlowerFoodButton");
        Host.RunFrames(1);
        Assert.False(fever.isRunning);
        Assert.Equal(0, boosters);
        Assert.NotNull(GameScene.Find("FieldBackButton/Unlocked"));
    }
}
