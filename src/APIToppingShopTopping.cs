/// <summary>
/// topping/shop_topping ショップで売っているトッピング
/// </summary>
public class APIToppingShopTopping : APIBase
{
	/// <summary>
	/// Shop entries carry only an item id, unlike APIToppingUserTopping's struct of the same name,
	/// which adds categories, name and count.
	/// </summary>
	public struct ToppingItem
	{
		public string ItemId;
	}

	/// <summary>
	/// After process, ItemCount equals ToppingItems.Length.
	/// </summary>
	public static int ItemCount { get; private set; }
	public static ToppingItem[] ToppingItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="cid">サブカテゴリ("-1"で全て)</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APIToppingShopTopping Exec(IAPIBaseEventHandler iHandler, string cid, int pnum, int rnum)
	{
		// pnum and rnum are sent as decimal strings; cid goes unchanged, and here the
		// all-categories value differs from the "0" the user lists take.
		return Create<APIToppingShopTopping>(iHandler, CreateParams("cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/topping/shop_topping.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// A count followed by one id per item; a count of 0 gives an empty array.
		ItemCount = GetIntParam();
		ToppingItems = new ToppingItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			ToppingItem lItem = new ToppingItem();
			lItem.ItemId = GetStrParam();
			ToppingItems[i] = lItem;
		}
	}
}
