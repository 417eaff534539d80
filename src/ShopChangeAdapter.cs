/*
 * Supplies rows for ShopChange's scrolling grid. ChangeList copies the controller's items of one
 * size into the local list. GetView builds or reuses a ShopChangeButton per position, fills it
 * from that list and marks the row whose ID matches the controller's selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopChangeAdapter : LiteUIGridAdapter
{
	public ShopChange main;
	public GameObject shopUnit;
	private string shopSize = string.Empty;

	private List<ItemShopInterior> items = new List<ItemShopInterior>();

	public override Transform GetView(int position)
	{
		GameObject gameObject;
		// A pooled row is reused when available; Init then refills its labels from the new item.
		if (this.PoolIsEmpty())
		{
			gameObject = (UnityEngine.Object.Instantiate(this.shopUnit) as GameObject);
		}
		else
		{
			gameObject = this.PopFromPool();
		}
		Transform transform = gameObject.transform.FindChild("SpriteWindow");
		ShopChangeButton component = gameObject.GetComponent<ShopChangeButton>();
		gameObject.GetComponent<ShopChangeButton>().Init(this.items[position]);
		// With no selection yet, the current shop layout counts as selected, so its row is
		// highlighted and registered through SetSelectItem.
		if (this.main.GetSelectedShopID() == string.Empty)
		{
			this.main.SetSelectedShopID(StatusAccessor.Status.MyStatus.ShopStatus.LayoutID);
		}
		if (this.main.GetSelectedShopID() == component.itemData.ItemId)
		{
			component.useIcon.SetActive(true);
			component.selectedFrame.SetActive(true);
			this.main.SetSelectItem(component);
		}
		else
		{
			component.useIcon.SetActive(false);
			component.selectedFrame.SetActive(false);
		}
		return gameObject.transform;
	}

	public override int GetItemCount()
	{
		return this.items.Count;
	}

	public void AddItem(ItemShopInterior item)
	{
		if (this.shopSize == item.Size)
		{
			this.items.Add(item);
		}
	}

	public void ClearItems()
	{
		this.items.Clear();
	}

	/// <summary>
	/// Size is compared as text, so size 3 matches items whose Size is "3". Items are appended
	/// without clearing; LoadShopSize calls this on a freshly created adapter.
	/// </summary>
	public void ChangeList(int size)
	{
		for (int i = 0; i < this.main.items.Count; i++)
		{
			ItemShopInterior itemShopInterior = this.main.items[i];
			if (itemShopInterior.Size == size.ToString())
			{
				this.items.Add(itemShopInterior);
			}
		}
	}
}
