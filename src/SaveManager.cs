/*
 * Loads the game storage at Start and saves it when the app pauses or quits, raising saving before
 * each write and saved after it. A save before the game has loaded does nothing and raises no
 * events.
 */
using System;
using UnityEngine;
using MiniJSON;

public class SaveManager : MonoBehaviour {
    public event EventHandler saving;
    public event EventHandler saved;

    public static readonly ComponentFinderWithTag<SaveManager> finder =
        new ComponentFinderWithTag<SaveManager>("SaveManager");

    public GameStorage storage;

    public void Save()
    {
        if (storage.hasGameLoaded) {
            OnSaving(EventArgs.Empty);
            // saved is still raised when GameStorage skips the write because its locker is locked.
            storage.SaveGame();
            OnSaved(EventArgs.Empty);
        }
    }

    protected virtual void OnSaving(EventArgs e)
    {
        if (saving != null)
            saving(this, e);
    }

    protected virtual void OnSaved(EventArgs e)
    {
        if (saved != null)
            saved(this, e);
    }

    void Start()
    {
        storage.LoadGame();
    }

    void OnApplicationPause(bool paused)
    {
        // Only the switch into pause saves; resuming does nothing.
        if (paused) {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }
}
