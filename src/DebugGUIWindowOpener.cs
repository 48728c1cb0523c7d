using UnityEngine;

// Opens a debug window with the settings' debug control for the screen named screenName (the
// Home and Field screens have one); clicking again shows the window again after it was closed.
public class DebugGUIWindowOpener : MonoBehaviour {
    public string screenName = "Home";

    private DebugGUI.Window _window;

    void OnClick() {
        if (!Debug.isDebugBuild)
            return;
        if (_window == null) {
            _window = gameObject.AddComponent<DebugGUI.Window>();
            _window.title = screenName;
            _window.controls.Add(AppSettingsManager.cachedSettings.GetDebugGUIControl(screenName));
        }
        _window.visible = true;
    }
}
