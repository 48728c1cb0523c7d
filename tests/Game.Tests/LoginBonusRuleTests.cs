/*
 * Builds a minimal data scene, a dialog manager and a login bonus dialog prefab. It then sets the
 * stored last login time, streak and total and calls CheckLoginBonus. Each test checks the return
 * value, the counters, the items granted, the dialog text and whether last_updated_at moved.
 * Several bonuses on one login queue one dialog each, shown one after another as each closes.
 */
using System;
using UnityEngine;
using Xunit;

public class LoginBonusRuleTests : TestBase
{
    LoginBonusManager Build()
    {
        // Runs one frame so the save data is loaded before the manager is created.
        SaveRuleTests.BuildDataScene();
        new GameObject("Dialogs") { tag = "DialogManager" }.AddComponent<DialogManager>();
        // The prefab gets a child UILabel named message, wired into LoginBonusDialog.message,
        // which shownMessage reads.
        var prefab = Host.NewPrefab("Dialogs/LoginBonusDialog");
        prefab.AddComponent<Dialog>();
        var label = new GameObject("message");
        label.transform.parent = prefab.transform;
        prefab.AddComponent<LoginBonusDialog>().message = label.AddComponent<UILabel>();
        return new GameObject("Login Bonus").AddComponent<LoginBonusManager>();
    }

    static ILoginBonusData data { get { return DataFinder.Cached<ILoginBonusData>(); } }
    static int Count(string type) { return DataFinder.Cached<ICountableItemsData>().GetItem(type).count; }
    /// <summary>
    /// Reads the text of the dialog the dialog manager is currently showing.
    /// </summary>
    static string shownMessage { get { return DialogManager.finder.cached.current.GetComponent<LoginBonusDialog>().message.text; } }

    [Fact]
    public void FirstLoginStartsTheStreakAndSaves()
    {
        var manager = Build();
        // An empty save grants on the first call: streak 1, total 1 and 10 PP. A second call on
        // the same day returns false and leaves the total at 1.
        Assert.True(manager.CheckLoginBonus());
        Assert.Equal(1, data.continuousLoginDays);
        Assert.Equal(1, data.totalLoginDays);
        Assert.Equal(10, Count("money"));
        Assert.Equal("Logged in 1 days in a row: 10 PP and 0 boosters!", shownMessage);
        Assert.InRange((DateTime.UtcNow - data.lastUpdatedAt.Value).TotalSeconds, 0, 5);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dataPath, "game.json")));
        Assert.False(manager.CheckLoginBonus());
        Assert.Equal(1, data.totalLoginDays);
    }

    /// <summary>
    /// Each row is days away, stored streak and total, then whether a bonus is granted and the
    /// expected streak, total, PP and boosters. For example, 1 day after a streak of 6 and a total
    /// of 9 gives streak 7 and total 10, with 100 PP and 3 boosters. 0 or negative days change
    /// nothing. 3 days resets the streak to 0 and raises the total to 5 with no reward. 8 days does
    /// the same but grants 300 PP and 1 booster.
    /// </summary>
    [Theory]
    [InlineData(1, 6, 9, true, 7, 10, 100, 3)]
    [InlineData(1, 7, 3, true, 8, 4, 10, 0)]
    [InlineData(0, 4, 4, false, 4, 4, 0, 0)]
    [InlineData(-2, 4, 4, false, 4, 4, 0, 0)]
    [InlineData(3, 4, 4, false, 0, 5, 0, 0)]
    [InlineData(8, 4, 4, true, 0, 5, 300, 1)]
    public void DaysAwayDecideTheBonus(int daysAway, int streak, int total, bool granted, int newStreak, int newTotal, int money, int boosters)
    {
        var manager = Build();
        var last = DateTime.UtcNow.AddDays(-daysAway);
        data.lastUpdatedAt = last;
        data.continuousLoginDays = streak;
        data.totalLoginDays = total;
        Assert.Equal(granted, manager.CheckLoginBonus());
        Assert.Equal(newStreak, data.continuousLoginDays);
        Assert.Equal(newTotal, data.totalLoginDays);
        Assert.Equal(money, Count("money"));
        Assert.Equal(boosters, Count("booster"));
        // The timestamp is checked only for granted rows (it must move) and for zero or future
        // rows (it must stay). The 3-day row is not checked.
        if (granted || daysAway <= 0)
            Assert.Equal(granted, data.lastUpdatedAt != last);
    }

    [Fact]
    public void BonusesQueueOneDialogEach()
    {
        var manager = Build();
        data.lastUpdatedAt = DateTime.UtcNow.AddDays(-1);
        data.continuousLoginDays = 6;
        data.totalLoginDays = 9;
        manager.CheckLoginBonus();
        // The streak dialog comes first and closing it shows the total dialog. After the second
        // close none is current, and isDialogShowing clears one frame later.
        Assert.True(manager.isDialogShowing);
        Assert.Equal("Logged in 7 days in a row: 100 PP and 0 boosters!", shownMessage);
        DialogManager.finder.cached.current.Close(false);
        Assert.Equal("Logged in 10 days in total: 0 PP and 3 boosters!", shownMessage);
        DialogManager.finder.cached.current.Close(false);
        Assert.Null(DialogManager.finder.cached.current);
        Host.RunFrames(1);
        Assert.False(manager.isDialogShowing);
    }

    [Fact]
    public void ALaunchAfterAGapCountsOnce()
    {
        var manager = Build();
        data.lastUpdatedAt = DateTime.UtcNow.AddDays(-3);
        data.totalLoginDays = 4;
        manager.CheckLoginBonus();
        // A second check in the same launch does not count another day, so the total goes from 4
        // to 5 once.
        manager.CheckLoginBonus();
        Assert.Equal(5, data.totalLoginDays);
    }
}
