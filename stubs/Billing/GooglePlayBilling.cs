// Stand-in for the Google Play billing plugin (outside code, not served by any registry).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GooglePlayBilling {
    // The products set up for the app on Google Play; the host fills it.
    public static readonly List<GoogleSkuInfo> catalog = new List<GoogleSkuInfo>();
    // Every purchase is answered unpaid (cancelled) unless a test sets this; it pays one purchase.
    public static bool payNextPurchaseForTest;

    static GooglePlayBilling() {
        Host.onReset += () => {
            catalog.Clear();
            payNextPurchaseForTest = false;
        };
    }

    public static void queryInventory(string[] skus, Action<List<GoogleSkuInfo>> answered) {
        Debug.Log("billing: query inventory " + string.Join(",", skus));
        answered(catalog.Where(s => skus.Contains(s.productId)).ToList());
    }

    public static void purchaseProduct(string sku, Action<bool> answered) {
        bool paid = payNextPurchaseForTest && catalog.Any(s => s.productId == sku);
        payNextPurchaseForTest = false;
        Debug.Log("billing: purchase " + sku + (paid ? " paid" : " cancelled"));
        answered(paid);
    }
}
