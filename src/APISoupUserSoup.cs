/// <summary>
/// soup/user_soup スープスロット取得
/// </summary>
public class APISoupUserSoup : APIBase
{
	/// <summary>
	/// 作製中、作製済みのスープ
	/// </summary>
	public struct SoupItem
	{
		/// <summary>
		/// SlotNo says which slot the entry is in, because the list skips empty slots and array
		/// indices don't line up with slot numbers.
		/// </summary>
		public int SlotNo;
		public string ItemId;
		public string CategoryId;
		public string SubCategoryId;
		public string ItemName;
		/// <summary>
		/// MakeTime and LeftTime are read as longs, in that order.
		/// </summary>
		public long MakeTime;
		public long LeftTime;
	}

	// スープレベル
	public static int Level { get; private set; }
	public static long Gold { get; private set; }
	public static int Coin { get; private set; }
	/// <summary>
	/// SlotCount is read but doesn't size anything here; ItemCount sizes SoupItems. For example
	/// SlotCount 3 with ItemCount 2 and SlotNos 1 and 3 means slot 2 is empty.
	/// </summary>
	public static int SlotCount { get; private set; }
	public static int ItemCount { get; private set; }
	public static SoupItem[] SoupItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	public static APISoupUserSoup Exec(IAPIBaseEventHandler iHandler, string shop_id)
	{
		return Create<APISoupUserSoup>(iHandler, CreateParams("shop_id", shop_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/soup/user_soup.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Only the occupied slots are listed; SlotNo is 1-based.
	/// </summary>
	protected override void process()
	{
		// Five header values (level, gold, coins, slot count, entry count) come before the entries
		// and must be read in this order.
		Level = GetIntParam();
		Gold = GetLongParam();
		Coin = GetIntParam();
		SlotCount = GetIntParam();
		ItemCount = GetIntParam();
		// The array is sized from ItemCount, so SoupItems.Length equals ItemCount after each
		// reply.
		SoupItems = new SoupItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			SoupItem lItem = new SoupItem();
			lItem.SlotNo = GetIntParam();
			lItem.ItemId = GetStrParam();
			lItem.CategoryId = GetStrParam();
			lItem.SubCategoryId = GetStrParam();
			lItem.ItemName = GetStrParam();
			lItem.MakeTime = GetLongParam();
			lItem.LeftTime = GetLongParam();
			SoupItems[i] = lItem;
		}
	}
}
