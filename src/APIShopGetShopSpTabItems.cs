/// <summary>
/// shop/get_shop_sp_tab_items ショップの新着タブの商品取得
/// </summary>
public class APIShopGetShopSpTabItems : APIBase
{
	/// <summary>
	/// One product on the tab: its category, item id and how many the player holds.
	/// </summary>
	public struct TabItem
	{
		public string CategoryId;
		public string ItemId;
		public int HasCount;
	}

	/// <summary>
	/// ItemCount equals TabItems.Length after each reply.
	/// </summary>
	public static int ItemCount { get; private set; }
	public static TabItem[] TabItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="pnum">ページ</param>
	public static APIShopGetShopSpTabItems Exec(IAPIBaseEventHandler iHandler, string shop_id, int pnum)
	{
		// shop_id and the page number are the only parameters; pnum is sent as a decimal string.
		return Create<APIShopGetShopSpTabItems>(iHandler, CreateParams("shop_id", shop_id, "pnum", pnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/shop/get_shop_sp_tab_items.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The count comes first, then three values per product; 0 leaves an empty tab.
		ItemCount = GetIntParam();
		TabItems = new TabItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			TabItem lItem = new TabItem();
			lItem.CategoryId = GetStrParam();
			lItem.ItemId = GetStrParam();
			lItem.HasCount = GetIntParam();
			TabItems[i] = lItem;
		}
	}
}
