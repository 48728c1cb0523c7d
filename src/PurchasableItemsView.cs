/*
 * Fills a shop grid with one row per configured product. Awake takes the IStore component on the
 * object tagged "Store", Start asks it to refresh, and Update polls until it is ready, then hides
 * the loading label and builds the rows. A row's purchase click opens a confirmation dialog before
 * buying.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchasableItemsView : MonoBehaviour
{
    public PurchasableItemsViewItem itemPrefab;
    public UIGrid grid;
    public UILabel loadingLabel;

    private IStore _store;
    private bool _purchasable;

    private List<PurchasableItemsViewItem> _items = new List<PurchasableItemsViewItem>();

    private static IAPSettings iapSettings
    {
        get
        {
            return AppSettingsManager.cachedSettings.iapSettings;
        }
    }

    private void Awake()
    {
        _store = (IStore)GameObject.FindWithTag("Store").GetComponent(typeof(IStore));
    }

    private void Start()
    {
        _store.RefreshProducts();
    }

    private void Update()
    {
        // _purchasable is never cleared, so the list is built only once, even if the store later
        // becomes ready again.
        if (_store.ready && !_purchasable)
        {
            loadingLabel.gameObject.SetActive(false);
            UpdateItems();
            _purchasable = true;
        }
    }

    private void UpdateItems()
    {
        ClearItems();

        IEnumerable<string> productIds = iapSettings.productIds;
        foreach (string productId in productIds)
        {
            IStoreProduct product = _store.GetProduct(productId);
            // Configured ids the store does not return are left out of the grid.
            if (product != null)
            {
                var itemInstance = Instantiate(itemPrefab) as PurchasableItemsViewItem;
                _items.Add(itemInstance);
                itemInstance.transform.parent = grid.transform;
                // Scale is reset after parenting because reparenting keeps world scale, and the
                // grid's scale would otherwise distort the row.
                itemInstance.transform.localScale = Vector3.one;
                itemInstance.iconSprite.spriteName = iapSettings.GetSpriteName(productId);
                itemInstance.nameText.text = product.title;
                itemInstance.subText.text = product.description;
                itemInstance.priceText.text = product.price;
                itemInstance.purchaseButton.SetActive(true);
                // The handler passes only the id, and StartPurchasing looks the product up again
                // from the store.
                itemInstance.purchasing += (sender, e) => StartPurchasing(product.id);
            }
        }

        grid.Reposition();
    }

    private void ClearItems()
    {
        foreach (var item in _items)
        {
            Destroy(item.gameObject);
        }
        _items.Clear();
    }

    private void StartPurchasing(string productId)
    {
        IStoreProduct product = _store.GetProduct(productId);
        var confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
        confirmDialog.text = string.Format(Localization.Get("SHOP_PURCHASE_CONFIRMATION"), product.title);
        // Buy runs only after the dialog closes with isOK set; closing it any other way does
        // nothing.
        confirmDialog.dialog.closed += (sender, e) =>
        {
            if (confirmDialog.isOK)
            {
                product.Buy();
            }
        };
    }
}
