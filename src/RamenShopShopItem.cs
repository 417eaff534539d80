using UnityEngine;

/// <summary>
/// One cell of the store grid, filled from skeltonref by disp(). Pooled views are reused for other
/// items, so disp resets the cell first.
/// </summary>
public class RamenShopShopItem : MonoBehaviour
{
	public RamenShopTypeIcon typeIcon;
	public UILabel labelItemName;

	public GameObject thumbnailBase;
	public GameObject thumbnailAttachTarget;
	public GameObject keptObject;

	public UILabel labelUmasaPoint;
	public GameObject umasaPointBase;

	public UILabel labelHaveCount;
	public GameObject haveCountBase;

	public UILabel labelPrice;
	public UISprite spritePriceIcon;
	public GameObject priceBase;

	public UILabel labelLevelLock;
	public GameObject levelLockBase;

	public GameObject alreadyHaveObject;
	public GameObject newIcon;

	public RamenShopShopItemSkelton skeltonref;

	/// <summary>
	/// Checked in a fixed order and only the first non-null reference is shown. Toppings and noodles
	/// show their held count (read from the master item, which a buy updates); recipes, staff and
	/// avatar parts show whether they are owned.
	/// </summary>
	public void disp()
	{
		resetThumbnail();
		resetCounter();

		if (skeltonref.itemToppingDataRef != null)
		{
			ItemTopping lData = skeltonref.itemToppingDataRef;
			dispItem(lData);
			dispUmasa(lData.Umasa);
			dispHaveCount(lData.HaveCount);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.TOPPING, int.Parse(lData.ItemSubCategory), false);
		}
		else if (skeltonref.itemNoodleDataRef != null)
		{
			ItemNoodle lData = skeltonref.itemNoodleDataRef;
			dispItem(lData);
			dispUmasa(lData.Umasa);
			dispHaveCount(lData.HaveCount);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.NOODLE, int.Parse(lData.ItemSubCategory), false);
		}
		else if (skeltonref.itemSoupRecepiDataRef != null)
		{
			ItemSoupRecipe lData = skeltonref.itemSoupRecepiDataRef;
			dispItem(lData);
			dispUmasa(lData.Umasa);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.SOUPRECIPE, int.Parse(lData.ItemSubCategory), false);
			dispAlreadyHave(skeltonref.isAlreadyHave);
		}
		else if (skeltonref.itemLaborRef != null)
		{
			ItemLabor lData = skeltonref.itemLaborRef;
			dispItem(lData);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.PARTTIMER, 0, false);
			dispAlreadyHave(skeltonref.isAlreadyHave);
		}
		else if (skeltonref.itemAvatarPartsRef != null)
		{
			ItemAvatar lData = skeltonref.itemAvatarPartsRef;
			dispItem(lData);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.AVATARPARTS, 0, false);
			dispAlreadyHave(skeltonref.isAlreadyHave);
		}

		dispLimitLevel(skeltonref.isLocked ? skeltonref.intOfLevelLock : -1);
		newIcon.SetActive(skeltonref.isNew);
	}

	public void OnAssetLoaded(bool success, Object obj)
	{
		// On failure the placeholder base stays visible.
		if (!success)
		{
			return;
		}
		keptObject = obj as GameObject;
		thumbnailBase.SetActive(false);
	}

	void resetThumbnail()
	{
		thumbnailBase.SetActive(true);
	}

	void resetCounter()
	{
		labelUmasaPoint.gameObject.SetActive(false);
		umasaPointBase.SetActive(false);
		labelHaveCount.gameObject.SetActive(false);
		haveCountBase.SetActive(false);
		alreadyHaveObject.SetActive(false);
		priceBase.SetActive(true);
	}

	/// <summary>
	/// The name, thumbnail and price that every kind of item shows.
	/// </summary>
	void dispItem(ItemBaseItem iItem)
	{
		RamenLabelUtils.setLabelOfItemName2lines(labelItemName, iItem.ItemName, 23);
		TextureLoader.LoadTexture(thumbnailAttachTarget, iItem.IconURL, OnAssetLoaded, 1, true);
		dispPrice(iItem.PriceType, iItem.PriceType == ItemStatus.CURRENCY_TYPE.GOLD ? iItem.PriceGold : iItem.PriceCoin);
	}

	void dispUmasa(int n)
	{
		labelUmasaPoint.gameObject.SetActive(true);
		umasaPointBase.SetActive(true);
		if (n < 0)
		{
			n = 0;
		}
		RamenLabelUtils.setLabelOfUmasaPoint(labelUmasaPoint, n);
	}

	void dispHaveCount(int n)
	{
		labelHaveCount.gameObject.SetActive(true);
		haveCountBase.SetActive(true);
		if (n < 0)
		{
			n = 0;
		}
		RamenLabelUtils.setLabelOfItemHaveCount(labelHaveCount, n, null);
	}

	/// <summary>
	/// A level of -1 (no lock) hides the lock.
	/// </summary>
	void dispLimitLevel(int n)
	{
		levelLockBase.SetActive(n > 0);
		if (n > 0)
		{
			RamenLabelUtils.setLabelOfLevelLock(labelLevelLock, n);
		}
	}

	/// <summary>
	/// "kyo_coin1" is the gold mark and "kyo_coin0" the coin mark, as in the detail dialog.
	/// </summary>
	void dispPrice(ItemStatus.CURRENCY_TYPE cur, int n)
	{
		priceBase.SetActive(true);
		spritePriceIcon.spriteName = (cur == ItemStatus.CURRENCY_TYPE.GOLD) ? "kyo_coin1" : "kyo_coin0";
		labelPrice.text = n.ToString();
	}

	void hidePrice()
	{
		priceBase.SetActive(false);
	}

	/// <summary>
	/// An owned single item shows the owned mark in place of its price.
	/// </summary>
	void dispAlreadyHave(bool b)
	{
		alreadyHaveObject.SetActive(b);
		if (b)
		{
			hidePrice();
		}
	}
}
