/*
 * On each enable, keeps this GameObject active or deactivates it, based on the cached adIcons
 * result from AdControllerChecker.
 */
using UnityEngine;

public class AdIconsSwitch : MonoBehaviour {
    
    private void OnEnable()
    {
        var c = AdControllerChecker.finder.cached;
        var result = c.adIcons;
        // True and Error keep the icons visible, so a failed lookup still shows them. None and
        // False hide them.
        switch (result) {
        case AdControllerRequest.Result.True:
        case AdControllerRequest.Result.Error:
            gameObject.SetActive(true);
            break;
        default:
            gameObject.SetActive(false);
            break;
        }
    }
}
