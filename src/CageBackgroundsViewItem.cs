/*
 * Shows one cage background choice. UpdateState maps each of four states to frame and tag colors,
 * tag text, the lock and check icons and the thumbnail tint. The UI's OnClick message is passed on
 * to listeners as a clicked event.
 */
using System;
using UnityEngine;

public class CageBackgroundsViewItem : MonoBehaviour
{
    public enum State
    {
        Selected,
        Owned,
        Buyable,
        Locked
    }

    public string id;

    public UISprite thumbnailSprite;
    public UISprite frameSprite;
    public UISprite tagSprite;
    public UILabel nameLabel;
    public UILabel tagLabel;

    public UISprite lockedSprite;
    public UISprite checkedSprite;

    public event EventHandler clicked;

    /// <summary>
    /// The Buyable and Locked states read price and unlock level from the cached settings under
    /// "Background" and this item's id, so id must be a key there before either state is shown.
    /// </summary>
    public void UpdateState(State state)
    {
        switch (state) {
            case CageBackgroundsViewItem.State.Selected:
                ChangeColor("Red");
                tagLabel.text = string.Empty;

                lockedSprite.enabled = false;
                checkedSprite.enabled = true;

                thumbnailSprite.color = Color.white;
                break;
            case CageBackgroundsViewItem.State.Owned:
                ChangeColor("Blue");
                tagLabel.text = Localization.Get("SHOP_ITEM_PLACABLE");

                lockedSprite.enabled = false;
                checkedSprite.enabled = false;

                thumbnailSprite.color = Color.white;
                break;
            case CageBackgroundsViewItem.State.Buyable:
                ChangeColor("Orange");
                // {0:N0} adds group separators and no decimals, e.g. a price of 1500 shows as
                // "1,500 PP" in a culture that groups with commas.
                tagLabel.text = string.Format("{0:N0} PP", AppSettingsManager.cachedSettings.cageItems["Background"][id].price);

                lockedSprite.enabled = false;
                checkedSprite.enabled = false;

                thumbnailSprite.color = Color.white;
                break;
            case CageBackgroundsViewItem.State.Locked:
                ChangeColor("Orange");
                tagLabel.text = "Lv. " + AppSettingsManager.cachedSettings.cageItems["Background"][id].unlockLevel;

                lockedSprite.enabled = true;
                checkedSprite.enabled = false;

                // Only Locked greys the thumbnail; every other state sets it back to white,
                // because one item can move between states.
                thumbnailSprite.color = Color.grey;
                break;
        }
    }

    protected void OnClicked(EventArgs e)
    {
        if (clicked != null)
            clicked(this, e);
    }

    void OnClick()
    {
        OnClicked(EventArgs.Empty);
    }

    /// <summary>
    /// Sprite names are built from the color, so "Red" needs sprites named Frame_Red and Tag_Red.
    /// </summary>
    void ChangeColor(string color)
    {
        frameSprite.spriteName = "Frame_" + color;
        tagSprite.spriteName = "Tag_" + color;
    }
}
