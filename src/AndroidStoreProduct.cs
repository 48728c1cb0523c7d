using UnityEngine;

public class AndroidStoreProduct : IStoreProduct {
    private GoogleSkuInfo _sku;

    public AndroidStoreProduct(GoogleSkuInfo sku) {
        _sku = sku;
    }

    public string id { get { return _sku.productId; } }
    public string title { get { return _sku.title; } }
    public string description { get { return _sku.description; } }
    public string price { get { return _sku.price; } }

    // A purchase that Google Play answers as paid is applied and saved at once.
    public void Buy() {
        GooglePlayBilling.purchaseProduct(id, paid => {
            if (paid) {
                AppSettingsManager.cachedSettings.iapSettings.ApplyProduct(id);
                SaveManager.finder.cached.Save();
            }
        });
    }
}
