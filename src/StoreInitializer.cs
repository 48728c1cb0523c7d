/*
 * On Start, switches the store StateManager to its "Android" state and gives that state's
 * AndroidStore component the configured product ids as an array.
 */
using UnityEngine;
using System.Linq;

public class StoreInitializer : MonoBehaviour
{
    public StateManager store;

    private static IAPSettings iapSettings
    {
        get
        {
            return AppSettingsManager.cachedSettings.iapSettings;
        }
    }

    void Start()
    {
        GameObject storeImpl = store.ChangeState("Android");
        var androidStore = storeImpl.GetComponent<AndroidStore>();
        androidStore.productIds = iapSettings.productIds.ToArray();
    }
}
