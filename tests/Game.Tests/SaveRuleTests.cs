/*
 * Builds a bare data scene with settings, save manager, storage and data components, and checks
 * when game.json is or is not written.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveRuleTests : TestBase
{
    /// <summary>
    /// load true runs one frame so the storage loads; load false lets a test act before that.
    /// </summary>
    internal static SaveManager BuildDataScene(bool load = true)
    {
        new GameObject("App Settings") { tag = "AppSettingsManager" }.AddComponent<AppSettingsManager>();
        var go = new GameObject("Save Manager") { tag = "SaveManager" };
        var manager = go.AddComponent<SaveManager>();
        manager.storage = go.AddComponent<GameStorage>();
        go.AddComponent<CountableItemsData>();
        go.AddComponent<LoginBonusData>();
        go.AddComponent<LevelData>();
        go.AddComponent<CageItemsData>();
        if (load)
            Host.RunFrames(1);
        return manager;
    }

    string savePath { get { return Path.Combine(dataPath, "game.json"); } }

    [Fact]
    public void NothingIsWrittenBeforeLoadingOrWhileLocked()
    {
        var manager = BuildDataScene(load: false);
        int saving = 0, saved = 0;
        manager.saving += (s, e) => saving++;
        manager.saved += (s, e) => saved++;
        // Before the first frame has loaded the game, Save raises neither saving nor saved.
        manager.Save();
        Assert.Equal(0, saving + saved);
        Host.RunFrames(1);
        manager.storage.locker.Lock();
        manager.Save();
        // While the storage locker is held, Save still raises saved but writes no file. After
        // Unlock it writes.
        Assert.Equal(1, saved);
        Assert.False(File.Exists(savePath));
        manager.storage.locker.Unlock();
        manager.Save();
        Assert.True(File.Exists(savePath));
    }

    [Fact]
    public void CorruptFileLeavesGameUnloadedAndTheFileUntouched()
    {
        // Truncated JSON fails to load. Neither a later Save nor Quit overwrites it.
        File.WriteAllText(savePath, "{\"level\": ");
        var manager = BuildDataScene();
        Assert.False(manager.storage.hasGameLoaded);
        manager.Save();
        Host.Quit();
        Assert.Equal("{\"level\": ", File.ReadAllText(savePath));
    }
}
