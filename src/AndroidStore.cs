/*
 * Holds Google Play products for productIds. RefreshProducts clears readiness and queries the
 * billing plugin, whose callback replaces the whole product map and sets ready again. Until then,
 * or for an unknown id, GetProduct returns null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The Google Play store, reached through the billing plugin.
public class AndroidStore : MonoBehaviour, IStore {
    public string[] productIds;

    private Dictionary<string, AndroidStoreProduct> _products = new Dictionary<string, AndroidStoreProduct>();
    private bool _ready;

    public bool ready {
        get { return _ready; }
    }

    public IStoreProduct GetProduct(string id) {
        AndroidStoreProduct product;
        return _ready && _products.TryGetValue(id, out product) ? product : null;
    }

    public void RefreshProducts() {
        _ready = false;
        GooglePlayBilling.queryInventory(productIds, skus => {
            _products = skus.ToDictionary(s => s.productId, s => new AndroidStoreProduct(s));
            _ready = true;
        });
    }
}
