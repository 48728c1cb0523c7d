/*
 * Starts the game from a save whose fun entry holds a chosen last cleaning time, clicks the
 * litterbox, and checks the PP reward, how many dirt objects show, the effects and the saved
 * count. Shown dirt is only re-evaluated when the Home screen is entered again. So the test writes
 * lastCleanTime on the cached data and then leaves for the Field and comes back.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LitterboxTests : TestBase
{

    /// <summary>
    /// Current PP is read from the money item of the cached countable items data.
    /// </summary>
    static int pp { get { return DataFinder.Cached<ICountableItemsData>().Money().count; } }
    /// <summary>
    /// Counts how many of Fun1, Fun2 and Fun3 exist under Litterbox, giving a value from 0 to 3.
    /// </summary>
    static int shown { get { return new[] { "Fun1", "Fun2", "Fun3" }.Count(n => GameScene.Find("Litterbox/" + n) != null); } }

    static string Fun(double hoursAgo)
    {
        // Returns a save fragment with a leading comma so it can be appended after other entries.
        // last_clean_time is the UTC time that many hours back, in DateTime.ToBinary form.
        return ",\"fun\":{\"count\":0,\"last_clean_time\":" + DateTime.UtcNow.AddHours(-hoursAgo).ToBinary() + "}";
    }

    static void ComeBackHome()
    {
        GameScene.Click("FieldButton/Unlocked");
        Host.RunFrames(2);
        GameScene.Click("FieldBackButton/Unlocked");
        Host.RunFrames(2);
    }

    [Fact]
    public void FunBuiltUpOverHoursIsCleanedForTwiceTheLitterboxNumber()
    {
        Scene.StartPastTutorial(Scene.loggedInToday + Fun(100));
        Assert.Equal(3, shown);
        int start = pp;
        GameScene.Click("Litterbox");
        Host.RunFrames(1);
        // After 100 hours, three dirt objects show and one click gives +2 PP, leaving two shown.
        Assert.Equal(start + 2, pp);
        Assert.Equal(2, shown);
        Assert.NotNull(GameScene.Find("Litterbox/Cleaning Particles(Clone)"));
        Assert.Equal("+2 PP", GameScene.Find("PP Effect(Clone)").GetComponentInChildren<UILabel>().text);
        var save = (IDictionary)MiniJSON.Json.Deserialize(File.ReadAllText(Path.Combine(dataPath, "game.json")));
        Assert.Equal(2L, ((IDictionary)save["fun"])["count"]);
        // The click sets lastCleanTime to about now, within a minute.
        Assert.True((DateTime.UtcNow - DataFinder.Cached<IFunData>().lastCleanTime.Value).TotalSeconds < 60);
        // Hours later, new dirt shows on coming back Home.
        DataFinder.Cached<IFunData>().lastCleanTime = DateTime.UtcNow.AddHours(-13);
        ComeBackHome();
        Assert.Equal(2, shown);
        // Less than six hours after a cleaning, nothing has built up yet.
        DataFinder.Cached<IFunData>().lastCleanTime = DateTime.UtcNow.AddHours(-5);
        ComeBackHome();
        Assert.Equal(0, shown);
    }
}
