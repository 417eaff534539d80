/*
 * Drives a row of NGUI tab buttons for a shop, inventory, zukan or present box window. Start
 * records each button's sprite and depth, plus those of its paired index object, and then destroys
 * the index objects. Selecting a tab swaps its button onto the index sprite and depth. Clicks
 * arrive from RamenShopCategoryTabButton through tabClicked, which updates the look and reports
 * the tab kind and index to the root object for windowKind. show and hide toggle the whole row.
 */
using System.Collections.Generic;
using UnityEngine;

public class RamenShopCategoryTab : MonoBehaviour
{
	public enum WINDOW_KIND {
		SHOP,
		INVENTORY,
		ZUKAN,
		PRESENT_BOX
	};
	public WINDOW_KIND windowKind;

	public enum TAB_KIND {
		BIG,
		MID_SOUP_RECEPI,
		MID_NOODLE,
		MID_TOPPING,
		MID_AVATAR_PARTS,
		MID_SPECIAL,
	};
	public TAB_KIND tabKind;

	/// <summary>
	/// buttonList and indexList are paired by position, so every non-null button needs an index
	/// object at the same index.
	/// </summary>
	public List<GameObject> buttonList;
	public List<GameObject> indexList;
	private List<string> buttonSPList;
	private List<string> indexSPList;
	private List<int> buttonDepthList;
	private List<int> indexDepthList;

	/// <summary>
	/// -1 means that no tab is selected.
	/// </summary>
	public int selectedIndex = -1;

	public bool fitButtonPositionToIndex = true;

	void Start()
	{
		buttonSPList = new List<string>();
		indexSPList = new List<string>();
		buttonDepthList = new List<int>();
		indexDepthList = new List<int>();
		for(int i = 0; i < buttonList.Count; i++)
		{
			// Null buttons still get placeholder entries, which keeps the four recorded lists
			// aligned with buttonList positions.
			if(buttonList[i] == null) {
				buttonSPList.Add("");
				indexSPList.Add("");
				buttonDepthList.Add(0);
				indexDepthList.Add(0);
			} else {
				buttonList[i].GetComponent<RamenShopCategoryTabButton>().parentTab = this;

				if(fitButtonPositionToIndex) {
					RamenEditorTransformUtils.fitGameObjectPositionXY(buttonList[i], indexList[i]);
				}

				// collect index sp
				buttonSPList.Add(buttonList[i].GetComponent<UISprite>().spriteName);
				indexSPList.Add(indexList[i].GetComponent<UISprite>().spriteName);
				buttonDepthList.Add(buttonList[i].GetComponent<UISprite>().depth);
				indexDepthList.Add(indexList[i].GetComponent<UISprite>().depth);
				// delete index
				Destroy(indexList[i]);
			}
		}
		// SHOP starts with only the BIG row visible, while INVENTORY and ZUKAN show BIG and
		// MID_TOPPING. PRESENT_BOX selects tab 0 without calling show or hide.
		if(windowKind == WINDOW_KIND.SHOP) {
			if(tabKind == TAB_KIND.BIG) {
				show();
			} else {
				hide();
			}
		}
		if(windowKind == WINDOW_KIND.INVENTORY) {
			if(tabKind == TAB_KIND.BIG || tabKind == TAB_KIND.MID_TOPPING) {
				show();
			} else {
				hide();
			}
		}
		if(windowKind == WINDOW_KIND.ZUKAN) {
			if(tabKind == TAB_KIND.BIG || tabKind == TAB_KIND.MID_TOPPING) {
				show();
			} else {
				hide();
			}
		}
		if(windowKind == WINDOW_KIND.PRESENT_BOX) {
			dispTab(0);
		}

	}

	void Update()
	{
	}

	public void hide()
	{
		for(int i = 0; i < buttonList.Count; i++)
		{
			GameObject go = buttonList[i];
			if(go == null) {
				continue;
			}
			go.GetComponent<UISprite>().enabled = false;
			go.collider.enabled = false;
		}
	}

	public void show()
	{
		for(int i = 0; i < buttonList.Count; i++)
		{
			GameObject go = buttonList[i];
			if(go == null) {
				continue;
			}
			go.GetComponent<UISprite>().enabled = true;
			// The selected tab's collider stays off, so it cannot be clicked again.
			go.collider.enabled = (i == selectedIndex) ? false : true;
			dispOneSwitch(i, (i == selectedIndex) ? true : false);
		}
	}

	public void tabClicked(GameObject obj) {
		if(windowKind == WINDOW_KIND.SHOP) {
			// In the shop, clicks are ignored, with no sound, while an API call is running.
			if(RamenShopRoot.instance.isNowAccessingAPI) return;
		}
		// Click se
		SoundManager.PlaySE("se28");
		// If obj matches no button, selectedIndex stays -1, every tab is drawn unselected and -1
		// is reported. If the list holds duplicate entries, the last match wins.
		selectedIndex = -1;
		for(int i = 0; i < buttonList.Count; i++)
		{
			if(obj == buttonList[i]) {
				selectedIndex = i;
			}
		}
		dispTab(selectedIndex);

		if(windowKind == WINDOW_KIND.SHOP) {
			RamenShopRoot.instance.tabClicked(tabKind, selectedIndex);
		} else if (windowKind == WINDOW_KIND.INVENTORY) {
			RamenInventoryRoot.instance.tabClicked(tabKind, selectedIndex);
		} else if(windowKind == WINDOW_KIND.ZUKAN) {
			RamenZukanRoot.instance.tabClicked(tabKind, selectedIndex);
		} else if(windowKind == WINDOW_KIND.PRESENT_BOX) {
			RamenPresentBoxDialog.instance.tabClicked(tabKind, selectedIndex);
		}
	}

	public void dispTab(int n)
	{
		// The sprite lists are only built in Start, so calls made before then do nothing.
		if(buttonSPList == null) return;
		for(int i = 0; i < buttonList.Count; i++)
		{
			if(buttonList[i] == null) {
				continue;
			}
			dispOneSwitch(i, (n == i) ? true : false);
		}
	}
	public void dispOneSwitch(int i, bool b)
	{
		if(buttonSPList == null) return;
		if(indexSPList == null) return;
		if(indexDepthList == null) return;

		if(buttonList[i] == null) return;

		// With a bottom-right pivot, MakePixelPerfect resizes the sprite to its new art while
		// keeping that corner in place. AddWidgetCollider then refits the collider to the new
		// size.
		buttonList[i].GetComponent<UISprite>().pivot = UIWidget.Pivot.BottomRight;
		// A selected tab takes the index look and loses its collider, while an unselected one gets
		// its button look and collider back.
		if(b)
		{
			buttonList[i].GetComponent<UISprite>().spriteName = indexSPList[i];
			buttonList[i].GetComponent<UISprite>().depth = indexDepthList[i];
			buttonList[i].collider.enabled = false;
		}
		else
		{
			buttonList[i].GetComponent<UISprite>().spriteName = buttonSPList[i];
			buttonList[i].GetComponent<UISprite>().depth = buttonDepthList[i];
			buttonList[i].collider.enabled = true;
		}
		// PIXEL PERFECT
		buttonList[i].GetComponent<UISprite>().MakePixelPerfect();
		NGUITools.AddWidgetCollider(buttonList[i]);
	}
}
