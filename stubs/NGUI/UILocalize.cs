// Stand-in for NGUI's UILocalize (outside code, not served by any registry).
using UnityEngine;

// Shows Localization.Get(key) in the UILabel on the same object, when enabled and when key is set.
public class UILocalize : MonoBehaviour {
    [SerializeField] string mKey;

    public string key {
        get { return mKey; }
        set { mKey = value; OnLocalize(); }
    }

    void OnEnable() {
        OnLocalize();
    }

    void OnLocalize() {
        var label = GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(mKey)) label.text = Localization.Get(mKey);
    }
}
