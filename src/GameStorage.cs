/*
 * Keeps the whole saved game as one Hashtable. It is read from a JSON file in the app's persistent
 * data folder on the first load and written back whole on save. A save is skipped, with a log
 * message, before loading or while the locker is locked.
 */
using System.IO;
using System.Collections;
using UnityEngine;

public class GameStorage : MonoBehaviour
{
    Hashtable _game;
    public Hashtable game {
        get { return _game; }
    }

    public bool hasGameLoaded {
        get { return _game != null; }
    }

    Locker _locker = new Locker();
    public Locker locker {
        get { return _locker; }
    }

    static string savePath {
        get {
            return Path.Combine(Application.persistentDataPath, "game.json");
        }
    }

    public void LoadGame()
    {
        // A second load keeps the data in memory, so unsaved changes are not replaced from disk.
        if (_game != null) return;

        if (File.Exists(savePath)) {
            // The parsed top-level JSON object is copied into a new Hashtable; if there is no
            // file, the game starts empty.
            _game = new Hashtable((IDictionary)MiniJSON.Json.Deserialize(File.ReadAllText(savePath)));
        } else {
            _game = new Hashtable();
        }

        Debug.Log("Game loaded.", this);
    }

    public void SaveGame()
    {
        if (!hasGameLoaded) {
            Debug.LogError("SaveGame failed！ The game has not yet loaded.", this);
            return;
        }
        if (_locker.isLocked) {
            Debug.Log("The game cannot be saved because GameStorage is currently locked.", this);
            return;
        }

        File.WriteAllText(savePath, MiniJSON.Json.Serialize(_game));
        Debug.Log("Game saved.", this);
    }
}
