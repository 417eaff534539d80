/*
 * Feeds the locker list: Locker fills items when the parts answer arrives, and GetView builds one
 * cell per item, reusing pooled units when it can. A cell is marked selected when the URL built
 * for the open tab's slot equals Locker.GetSelectedItemID, and that match also makes it the
 * Locker's selected item.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockerAdapter : LiteUIGridAdapter
{
	public Locker main;
	public GameObject lockerUnit;
	public List<ItemAvatar> items = new List<ItemAvatar>();

	public override Transform GetView(int position)
	{
		GameObject unit;
		if (PoolIsEmpty()) {
			unit = GameObject.Instantiate(lockerUnit) as GameObject;
		} else {
			unit = PopFromPool();
		}

		Transform item 							 = unit.transform.FindChild("Window").transform;
		LockerButton button 				 = item.GetComponent<LockerButton>();
		int i;
		// Unity's Destroy is deferred to the end of the frame, so childCount stays fixed during
		// this loop and every old child is removed.
		for (i = 0; item.childCount > i; i++) {
			GameObject.Destroy(item.GetChild(i).gameObject);
		}

		// アイテム画像更新
		string itemURL = string.Empty;
		// Tab-to-slot mapping matches Locker.selectedTab; hair uses slot "10".
		switch(main.selectType) {
			case 1:
				itemURL = URLs.GetAvatarURL(items[position].ItemId, 7, "10");
				break;
			case 2:
				itemURL = URLs.GetAvatarURL(items[position].ItemId, 7, "13");
				break;
			case 3:
				itemURL = URLs.GetAvatarURL(items[position].ItemId, 7, "14");
				break;
			case 4:
				itemURL = URLs.GetAvatarURL(items[position].ItemId, 7, "15");
				break;
			case 5:
				itemURL = URLs.GetAvatarURL(items[position].ItemId, 7, "16");
				break;
			case 6:
				itemURL = URLs.GetAvatarURL(items[position].ItemId, 7, "17");
				break;
			case 7:
				itemURL = URLs.GetAvatarURL(items[position].ItemId, 7, "80");
				break;
			case 8:
				itemURL = URLs.GetAvatarURL(items[position].ItemId, 7, "90");
				break;
		}

		if (main.GetSelectedItemID() == itemURL) {
			// 選択状態に設定 & 枠を表示する
			SGUtils.FindRecursive(unit, "SelectedFrame").SetActive(true);
			SGUtils.FindRecursive(unit, "SelectedIcon").SetActive(true);
			main.SelectedItem(SGUtils.FindRecursive(unit, "Window").GetComponent<LockerButton>());
		} else {
			// 未選択
			SGUtils.FindRecursive(unit, "SelectedFrame").SetActive(false);
			SGUtils.FindRecursive(unit, "SelectedIcon").SetActive(false);
		}
		string iconURL = items[position].IconURL;
		// Item names are cut to 24 by GetTrimmingText and end with "…".
		button.Initialize(items[position].ItemId, iconURL, SGUtils.GetTrimmingText(items[position].ItemName, 24, "…"));
		return unit.transform;
	}

	public override int GetItemCount()
	{
		return items.Count;
	}

	public void ClearItems()
	{
		items.Clear();
	}
}
