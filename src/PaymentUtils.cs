// =====================================================
// 課金系ユーティリティ
// =====================================================
public class PaymentUtils
{
	// =====================================================

	// 主SKUでの各値の文字列長
	private const string SKUID_ZERO = "0000000000000000000";
	/// <summary>
	/// These are the widths that CreateSKUPart pads or cuts each id to.
	/// </summary>
	private const int LENGTH_ITEM = 7;
	private const int LENGTH_SUBCATEGORY = 2;
	private const int LENGTH_CATEGORY = 2;
	private const int LENGTH_LOTCOUNT = 4;
	private const int LENGTH_LOTCOUNT_ALL = 6;
	private const int LENGHT_INSTANT_TYPE = 11;
	private const int LENGTH_EXPAND_SLOT_COUNT = 9;
	private const int LENGHT_GACHA_ITEM = 11;

	// 主SKUのプレフィックス
	private const string ID_NORMAL = "00";
	/// <summary>
	/// This two-character type code starts the SKU; for normal items it follows the two lot digits
	/// instead.
	/// </summary>
	private const string ID_INSTANT = "01";
	private const string ID_RELEASE_LOCK = "02";
	private const string ID_EXPAND_SLOT = "03";
	private const string ID_GACHA = "07";

	// SKU 主キータイプ
	public const string SKU_TYPE_NORMAL = "type_normal";
	/// <summary>
	/// CreateSKUId switches on these exact strings, and any other value leaves the SKU as
	/// string.Empty.
	/// </summary>
	public const string SKU_TYPE_INSTANT = "type_instant";
	public const string SKU_TYPE_RELEASE_LOCK = "type_release_lock";
	public const string SKU_TYPE_EXPAND_SLOT = "type_expand_slot";
	public const string SKU_TYPE_GACHA = "type_gacha";

	// いらっしゃい即売却する種類
	public const string INSTANT_TYPE_FINISH_SOUP = "1";
	
	// 拡張スロットの識別子
	public const string EXPAND_SLOT_TYPE_RAMEN = "1";
	/// <summary>
	/// Passed as iSlotType to ExecBuyExpandSlot, a code fills the two-digit category part, so "2"
	/// becomes "02".
	/// </summary>
	public const string EXPAND_SLOT_TYPE_SOUP = "2";
	public const string EXPAND_SLOT_SLOT_TOPPING = "3";

	public PaymentUtils()
	{
	}

	/// <summary>
	/// Left-pads iId with zeros and keeps the rightmost iLength characters. ("5", 2) gives "05",
	/// and ("123", 2) gives "23", dropping the leading digit. A null iId concatenates as empty,
	/// which gives all zeros.
	/// </summary>
	private static string CreateSKUPart(string iId, int iLength)
	{
		string tmpStr = "0000000000000000000" + iId;
		return tmpStr.Substring(tmpStr.Length - iLength);
	}

	/// <summary>
	/// SKUIDを作成する。
	/// </summary>
	/// <param name="iSKUType">SKU種別</param>
	/// <param name="iCategoryId">アイテムのカテゴリ / 購入タイプ</param>
	/// <param name="iSubCategoryId">アイテムのサブカテゴリ / 購入タイプの追加オプション</param>
	/// <param name="iItemId">アイテムID / 追加オプション</param>
	/// <param name="iLotId">ロット番号</param>
	/// <returns>SKUID</returns>
	public static string CreateSKUId(string iSKUType, string iCategoryId, string iSubCategoryId, string iItemId, int iLotId = 0)
	{
		string retVal = string.Empty;
		
		// The lot number is made two digits the same way: lot 7 gives "07" and lot 123 gives "23".
		string tmpLotIdStr = ID_NORMAL + iLotId.ToString();
		tmpLotIdStr = tmpLotIdStr.Substring(tmpLotIdStr.Length - 2);

		string l_skuType = iSKUType;
		switch (l_skuType)
		{
			case SKU_TYPE_NORMAL:				
				// A normal SKU is 15 characters: lot, "00", category, subcategory, item. Lot 1,
				// category "3", subcategory "4" and item "56" give "010003040000056".
				retVal = tmpLotIdStr + ID_NORMAL + CreateSKUPart(iCategoryId, LENGTH_CATEGORY) + CreateSKUPart(iSubCategoryId, LENGTH_SUBCATEGORY) + CreateSKUPart(iItemId, LENGTH_ITEM);
				break;
			case SKU_TYPE_INSTANT:
				// Instant, release-lock and expand-slot SKUs share this 13-character layout and
				// differ only in the leading type code.
				retVal = ID_INSTANT + CreateSKUPart(iCategoryId, LENGTH_CATEGORY) + CreateSKUPart(iSubCategoryId, LENGTH_SUBCATEGORY) + CreateSKUPart(iItemId, LENGTH_ITEM);
				break;
			case SKU_TYPE_RELEASE_LOCK:
				retVal = ID_RELEASE_LOCK + CreateSKUPart(iCategoryId, LENGTH_CATEGORY) + CreateSKUPart(iSubCategoryId, LENGTH_SUBCATEGORY) + CreateSKUPart(iItemId, LENGTH_ITEM);
				break;
			case SKU_TYPE_EXPAND_SLOT:
				retVal = ID_EXPAND_SLOT + CreateSKUPart(iCategoryId, LENGTH_CATEGORY) + CreateSKUPart(iSubCategoryId, LENGTH_SUBCATEGORY) + CreateSKUPart(iItemId, LENGTH_ITEM);
				break;
			case SKU_TYPE_GACHA:
				// A gacha SKU is "07" plus the item id padded to 11 characters, 13 characters in
				// all.
				retVal = ID_GACHA + CreateSKUPart(iItemId, LENGHT_GACHA_ITEM);
				break;
		}
		return retVal;
	}
}
