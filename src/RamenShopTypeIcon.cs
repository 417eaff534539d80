using UnityEngine;

/// <summary>
/// The small mark of an item's kind (topping kind, noodle, soup, staff, avatar part, shop rights)
/// on the item cells and detail dialogs. It draws through the UISprite on the same object.
/// </summary>
public class RamenShopTypeIcon : MonoBehaviour
{
	// 具材 1:肉 2:魚介 3:野菜 4:薬味 5:スパイス (6:その他 and anything else show SPRITE_OTHER)
	private static readonly string[] GUZAI_SPRITES = {
		"kyo_icon_guzai_niku",
		"kyo_icon_guzai_gyokai",
		"kyo_icon_guzai_yasai",
		"kyo_icon_guzai_yakumi",
		"kyo_icon_guzai_tyoumiryou",
	};
	private const string SPRITE_OTHER = "kyo_icon_sonota";

	public float typeIconScale = 1.0f;

	/// <summary>
	/// Set once the icon has been sized, so a reused cell is not scaled again. Clearing it sizes the
	/// icon again on the next dispIcon.
	/// </summary>
	public bool scaledonce = false;

	/// <summary>
	/// Sizes the icon from the sprite's own bounds (pixel perfect) instead of the frame that the
	/// prefab gives it.
	/// </summary>
	public bool useBoundWidth = false;

	/// <summary>
	/// iCategory is the item's type id ("1" soup recipe, "2" noodle, "3" soup, "4" topping, "6"
	/// staff, "7" avatar, "8" shop rights); any other id shows the "other" mark.
	/// </summary>
	public void dispIcon(string iCategory, string iSubCategory, bool iSoupKind = false)
	{
		int lSub = APIBase.ParseInt(iSubCategory);
		switch (iCategory)
		{
		case ItemType.TYPE_ID__SOUP_RECIPE:
			dispIcon(ItemStatus.ITEMTYPE.SOUPRECIPE, lSub, iSoupKind);
			break;
		case ItemType.TYPE_ID__NOODLE:
			dispIcon(ItemStatus.ITEMTYPE.NOODLE, lSub, iSoupKind);
			break;
		case ItemType.TYPE_ID__SOUP:
			dispIcon(ItemStatus.ITEMTYPE.SOUP, lSub, iSoupKind);
			break;
		case ItemType.TYPE_ID__TOPPING:
			dispIcon(ItemStatus.ITEMTYPE.TOPPING, lSub, iSoupKind);
			break;
		case ItemType.TYPE_ID__LABOR:
			dispIcon(ItemStatus.ITEMTYPE.PARTTIMER, lSub, iSoupKind);
			break;
		case ItemType.TYPE_ID__AVATAR:
			dispIcon(ItemStatus.ITEMTYPE.AVATARPARTS, lSub, iSoupKind);
			break;
		case "8":
			dispIcon(ItemStatus.ITEMTYPE.RIGHTS, lSub, iSoupKind);
			break;
		default:
			setSprite(SPRITE_OTHER);
			break;
		}
	}

	/// <summary>
	/// iSoupKind is set where soup recipes and finished soups are listed together (the gacha lists):
	/// a recipe then gets a mark of its own instead of its soup's mark.
	/// </summary>
	public void dispIcon(ItemStatus.ITEMTYPE iType, int iSubCategory, bool iSoupKind)
	{
		string lName = SPRITE_OTHER;
		switch (iType)
		{
		case ItemStatus.ITEMTYPE.TOPPING:
			if (iSubCategory >= 1 && iSubCategory <= GUZAI_SPRITES.Length)
			{
				lName = GUZAI_SPRITES[iSubCategory - 1];
			}
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			lName = "kyo_icon_men" + iSubCategory;
			break;
		case ItemStatus.ITEMTYPE.SOUPRECIPE:
			lName = (iSoupKind ? "kyo_icon_recipe" : "kyo_icon_soup") + iSubCategory;
			break;
		case ItemStatus.ITEMTYPE.SOUP:
			lName = "kyo_icon_soup" + iSubCategory;
			break;
		case ItemStatus.ITEMTYPE.PARTTIMER:
			lName = "kyo_icon_baito";
			break;
		case ItemStatus.ITEMTYPE.AVATARPARTS:
			lName = "kyo_icon_avatar";
			break;
		case ItemStatus.ITEMTYPE.RIGHTS:
			lName = "kyo_icon_tenpo";
			break;
		}
		setSprite(lName);
	}

	private void setSprite(string iName)
	{
		UISprite lSprite = GetComponent<UISprite>();
		lSprite.spriteName = iName;
		if (scaledonce)
		{
			return;
		}
		if (useBoundWidth)
		{
			lSprite.MakePixelPerfect();
		}
		Vector3 lScale = transform.localScale;
		transform.localScale = new Vector3(lScale.x * typeIconScale, lScale.y * typeIconScale, lScale.z);
		scaledonce = true;
	}
}
