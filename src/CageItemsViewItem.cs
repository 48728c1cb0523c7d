using System;
using UnityEngine;

// One cell of the cage items grid. Clicking it raises selected; the view decides what happens.
public class CageItemsViewItem : MonoBehaviour
{
	public enum State
	{
		Selected,
		Owned,
		Buyable,
		Locked
	}

	public int x;
	public int y;
	public CageItemMetadata metadata;

	public UISprite thumbnailSprite;
	public UISprite frameSprite;
	public UISprite tagSprite;
	public UILabel tagLabel;
	public UISprite lockedSprite;
	public UISprite checkedSprite;

	public event EventHandler selected;

	// The thumbnail sprite is named "<type>_<id>", like the item's localization keys.
	public void RefreshThumbnail()
	{
		thumbnailSprite.spriteName = string.Format("{0}_{1}", metadata.type, metadata.id);
	}

	public void UpdateState(State state)
	{
		switch (state)
		{
			case State.Selected:
				ChangeColor("Red");
				tagLabel.text = string.Empty;
				break;
			case State.Owned:
				ChangeColor("Blue");
				tagLabel.text = Localization.Get("SHOP_ITEM_PLACABLE");
				break;
			case State.Buyable:
				ChangeColor("Orange");
				tagLabel.text = string.Format("{0:N0} PP", metadata.price);
				break;
			case State.Locked:
				ChangeColor("Orange");
				tagLabel.text = "Lv. " + metadata.unlockLevel;
				break;
		}
		lockedSprite.enabled = state == State.Locked;
		checkedSprite.enabled = state == State.Selected;
		thumbnailSprite.color = state == State.Locked ? Color.grey : Color.white;
	}

	// NGUI sends OnClick here; the frame sprite on this object holds the collider.
	void OnClick()
	{
		if (selected != null) selected(this, EventArgs.Empty);
	}

	void ChangeColor(string color)
	{
		frameSprite.spriteName = "Frame_" + color;
		tagSprite.spriteName = "Tag_" + color;
	}
}
