/*
 * A reward slot that either shows an obtained item through ItemGetPanel with its count and
 * category icon, or hides the item panel and shows the not-obtained object.
 */
using UnityEngine;

public class DeliveryItemGetPanel : ItemGetPanel
{
	public GameObject itemPanel;
	public GameObject notGet;
	public DeliveryItemGetPanel() {
	}

	public void SetItemEx(string iCategoryId, string iItemId, int iCount, bool iIsNew, bool isOldStyle = false, bool isGet = false) {
		if (isGet) {
			notGet.SetActive(false);
			base.SetItem(iCategoryId, iItemId, isOldStyle, -1);
			
			UILabel tasteLabel = SGUtils.FindRecursive<UILabel>(base.gameObject, "Taste");
			// If the taste label reads "-1" after SetItem, it is hidden through HideTaste.
			if (tasteLabel.text == "-1") {
				base.HideTaste();
			}
			base.HasCount = iCount;
			CategoryIcon.SetIconActive(base.gameObject, iCategoryId, iItemId, iIsNew);
		}
		else {
			itemPanel.SetActive(false);
			notGet.SetActive(true);
			// なしテキスト表示する
		}
	}
}
