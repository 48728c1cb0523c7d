using UnityEngine;

// The LINE store button in the shop's menu (ShopView.menuWithLineStore).
public class LineStoreButton : MonoBehaviour {
    void OnClick() {
        Application.OpenURL(AppSettingsManager.cachedSettings.lineStoreURL);
    }
}
