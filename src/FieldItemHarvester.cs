/*
 * While the primary mouse button is held, casts a ray from the pointer into the NGUI layer each
 * frame. It tries to move the hit field item into the Harvest state. Only when that change
 * succeeds does the item's productCount go to its product item, followed by a save.
 */
using UnityEngine;

public class FieldItemHarvester : MonoBehaviour
{
	private static ICountableItemsData countableItemsData
	{
		get
		{
			return DataFinder.Cached<ICountableItemsData>();
		}
	}

	private void Update()
	{
		if (!Input.GetMouseButton(0))
		{
			return;
		}
		Ray ray = UICamera.list[0].camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity, 1 << LayerMask.NameToLayer("NGUI")))
		{
			FieldItem componentInParent = hitInfo.collider.GetComponentInParent<FieldItem>();
			// GetComponentInParent also finds a FieldItem on an ancestor of the hit collider.
			if ((bool)(Object)componentInParent && (bool)(Object)componentInParent.stateManager.ChangeState("Harvest", null))
			{
				AcquireProducts(componentInParent);
			}
		}
	}

	private void AcquireProducts(FieldItem item)
	{
		CountableItem item2 = countableItemsData.GetItem(item.metadata.productItemType);
		item2.Acquire(item.metadata.productCount);
		SaveManager.finder.cached.Save();
	}
}
