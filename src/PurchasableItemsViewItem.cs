/*
 * Holds the UI references of one shop row and turns its purchase-button click into a purchasing
 * event.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class PurchasableItemsViewItem : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel nameText;
    public UILabel subText;
    public GameObject purchaseButton;
    public UILabel priceText;

    public event EventHandler purchasing;

    public void OnPurchaseButtonClick()
    {
        OnPurchasing(EventArgs.Empty);
    }

    protected virtual void OnPurchasing(EventArgs e)
    {
        // Copied to a local so an unsubscribe between the null check and the call cannot leave it
        // null.
        var handler = purchasing;
        if (handler != null)
        {
            handler(this, e);
        }
    }
}
