/// <summary>
/// Item types as the shop, inventory and collection screens tell them apart, and the currencies
/// an item is bought with.
/// </summary>
public class ItemStatus
{
	public enum ITEMTYPE
	{
		TOPPING,		// トッピング
		SOUPRECIPE,		// スープレシピ
		NOODLE,			// 麺
		SP_NEW,			// ショップの新着
		PARTTIMER,		// バイト
		SOUP,			// スープ
		AVATARPARTS,	// アバターパーツ
		RIGHTS,			// 店舗テンプレート権利
	}

	// PriceType
	public enum CURRENCY_TYPE
	{
		GOLD,	// キンカ
		COIN,	// ラーコイン
	}

	/// <summary>
	/// The master category of the item type. A soup is kept in the master as its recipe, so SOUP
	/// gives the recipe's category. Empty for SP_NEW, which is no item type.
	/// </summary>
	public static string GetItemTypeStr(ITEMTYPE iType)
	{
		switch (iType) {
		case ITEMTYPE.SOUPRECIPE:
		case ITEMTYPE.SOUP:
			return ItemType.TYPE_ID__SOUP_RECIPE;
		case ITEMTYPE.NOODLE:
			return ItemType.TYPE_ID__NOODLE;
		case ITEMTYPE.TOPPING:
			return ItemType.TYPE_ID__TOPPING;
		case ITEMTYPE.PARTTIMER:
			return ItemType.TYPE_ID__LABOR;
		case ITEMTYPE.AVATARPARTS:
			return ItemType.TYPE_ID__AVATAR;
		case ITEMTYPE.RIGHTS:
			return "8";
		}
		return string.Empty;
	}
}
