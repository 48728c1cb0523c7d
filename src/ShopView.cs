/*
 * On Awake, shows either menu or menuWithLineStore based on the cached AdControllerChecker's
 * lineStore result, then activates the base object.
 */
using UnityEngine;

public class ShopView : MonoBehaviour
{
    public GameObject baseObject;
    public GameObject menu;
    public GameObject menuWithLineStore;

    void Awake()
    {
        ApplyResult(AdControllerChecker.finder.cached.lineStore);
    }

    void ApplyResult(AdControllerRequest.Result result)
    {
        switch(result)
        {
            case AdControllerRequest.Result.True:
            // An Error result is treated like True, so the menuWithLineStore variant is shown.
            case AdControllerRequest.Result.Error:
                menu.SetActive(false);
                menuWithLineStore.SetActive(true);
                break;
            default:
                menu.SetActive(true);
                menuWithLineStore.SetActive(false);
                break;
        }
        baseObject.SetActive(true);
    }
}
