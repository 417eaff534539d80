/*
 * Renders one inventory cell from skeltonref. disp clears the thumbnail and counters, then fills
 * the cell from the first non-null of topping, noodle, soup recipe or part-timer data. Toppings
 * and noodles show name, umasa points, held count, type icon and thumbnail, while soup recipes
 * show everything except the count. Part-timers show only the name and an icon with sub-category
 * 0. The thumbnail placeholder stays up until OnAssetLoaded reports success, and refreshHaveCount
 * redraws just the count for toppings and noodles.
 */
using System;
using UnityEngine;

public class RamenInventoryInventoryItem : MonoBehaviour
{
	public RamenShopTypeIcon typeIcon;

	public UILabel labelItemName;

	public UISprite itemBase;

	public RamenInventoryInventoryItemSkelton skeltonref;

	public GameObject thumbnailBase;

	public GameObject thumbnailAttachTarget;

	public GameObject keptObject;

	public UILabel labelUmasaPoint;

	public GameObject umasaPointBase;

	public UILabel labelHaveCount;

	public GameObject haveCountBase;
	
	public int haveCount;

	/// <summary>
	/// disp sets this back to true each time a cell is drawn.
	/// </summary>
	public bool selectable = true;

	/// <summary>
	/// -999 marks "no load pending"; cancelSpriteLaod returns the field to this value.
	/// </summary>
	public int loadID = -999;

	public RamenInventoryInventoryItem()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void disp()
	{
		// The grid adapter reuses pooled cells, so leftovers from the previous item must be
		// cleared before drawing the next.
		this.selectable = true;
		this.resetThumbnail();
		this.resetCounter();
		if (this.skeltonref.itemToppingDataRef != null)
		{
			this.dispName(this.skeltonref.itemToppingDataRef.ItemName);
			this.dispUmasa(this.skeltonref.itemToppingDataRef.Umasa);
			this.dispHaveCount(this.skeltonref.itemHaveCount);
			// int.Parse throws if ItemSubCategory is not an integer string, and that aborts the
			// rest of the cell.
			this.typeIcon.dispIcon(ItemStatus.ITEMTYPE.TOPPING, int.Parse(this.skeltonref.itemToppingDataRef.ItemSubCategory), false);
			TextureLoader.LoadTexture(this.thumbnailAttachTarget, this.skeltonref.itemToppingDataRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(this.OnAssetLoaded), 1, true);
		}
		else if (this.skeltonref.itemNoodleDataRef != null)
		{
			this.dispName(this.skeltonref.itemNoodleDataRef.ItemName);
			this.dispUmasa(this.skeltonref.itemNoodleDataRef.Umasa);
			this.dispHaveCount(this.skeltonref.itemHaveCount);
			this.typeIcon.dispIcon(ItemStatus.ITEMTYPE.NOODLE, int.Parse(this.skeltonref.itemNoodleDataRef.ItemSubCategory), false);
			TextureLoader.LoadTexture(this.thumbnailAttachTarget, this.skeltonref.itemNoodleDataRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(this.OnAssetLoaded), 1, true);
		}
		else if (this.skeltonref.itemSoupRecepiDataRef != null)
		{
			this.dispName(this.skeltonref.itemSoupRecepiDataRef.ItemName);
			this.dispUmasa(this.skeltonref.itemSoupRecepiDataRef.Umasa);
			this.typeIcon.dispIcon(ItemStatus.ITEMTYPE.SOUPRECIPE, int.Parse(this.skeltonref.itemSoupRecepiDataRef.ItemSubCategory), false);
			TextureLoader.LoadTexture(this.thumbnailAttachTarget, this.skeltonref.itemSoupRecepiDataRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(this.OnAssetLoaded), 1, true);
		}
		else if (this.skeltonref.itemPartTimerRef != null)
		{
			this.dispName(this.skeltonref.itemPartTimerRef.ItemName);
			this.typeIcon.dispIcon(ItemStatus.ITEMTYPE.PARTTIMER, 0, false);
		}
	}

	private void OnDestroy()
	{
		this.cancelSpriteLaod();
	}

	private void resetThumbnail()
	{
		this.thumbnailBase.SetActive(true);
		this.cancelSpriteLaod();
	}

	private void cancelSpriteLaod()
	{
		if (this.loadID != -999)
		{
			this.loadID = -999;
		}
	}

	public void refreshHaveCount()
	{
		if (this.skeltonref.itemToppingDataRef != null)
		{
			this.dispHaveCount(this.skeltonref.itemHaveCount);
		}
		else if (this.skeltonref.itemNoodleDataRef != null)
		{
			this.dispHaveCount(this.skeltonref.itemHaveCount);
		}
	}

	public void OnAssetLoaded(bool success, UnityEngine.Object obj)
	{
		if (!success)
		{
			return;
		}
		// keptObject becomes null if the loaded object is not a GameObject.
		this.keptObject = (obj as GameObject);
		// Any exception from hiding the placeholder is swallowed, so the callback never throws.
		try
		{
			this.thumbnailBase.SetActive(false);
		}
		catch
		{
		}
	}

	private void dispName(string str)
	{
		RamenLabelUtils.setLabelOfItemName2lines(this.labelItemName, str, 23);
	}

	private void dispUmasa(int n)
	{
		this.labelUmasaPoint.gameObject.SetActive(true);
		this.umasaPointBase.SetActive(true);
		// Negative values are clamped, so -3 displays as 0.
		if (n < 0)
		{
			n = 0;
		}
		RamenLabelUtils.setLabelOfUmasaPoint(this.labelUmasaPoint, n);
	}

	private void dispHaveCount(int n)
	{
		this.labelHaveCount.gameObject.SetActive(true);
		this.haveCountBase.SetActive(true);
		if (n < 0)
		{
			n = 0;
		}
		RamenLabelUtils.setLabelOfItemHaveCount(this.labelHaveCount, n, null);
		// Records the clamped count that is shown, not the raw argument.
		haveCount = n;
	}

	private void resetCounter()
	{
		this.labelUmasaPoint.gameObject.SetActive(false);
		this.umasaPointBase.SetActive(false);
		this.labelHaveCount.gameObject.SetActive(false);
		this.haveCountBase.SetActive(false);
	}
}
