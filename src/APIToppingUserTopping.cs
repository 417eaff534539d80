/// <summary>
/// topping/user_topping 所持トッピング取得
/// </summary>
public class APIToppingUserTopping : APIBase
{
	/// <summary>
	/// Being nested, this type is distinct from APIToppingShopTopping.ToppingItem despite the
	/// shared name.
	/// </summary>
	public struct ToppingItem
	{
		public string ItemId;
		public string CategoryId;
		public string SubCategoryId;
		public string ItemName;
		public int Count;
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
	/// <param name="cid">サブカテゴリ("0"で全て)</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APIToppingUserTopping Exec(IAPIBaseEventHandler iHandler, string cid, int pnum, int rnum)
	{
		// pnum and rnum are sent as decimal strings through ToString.
		return Create<APIToppingUserTopping>(iHandler, CreateParams("cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/topping/user_topping.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Each item is five reads in a fixed order: id, category, sub category, name, count; a
		// count of 0 leaves an empty array.
		ItemCount = GetIntParam();
		ToppingItems = new ToppingItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			ToppingItem lItem = new ToppingItem();
			lItem.ItemId = GetStrParam();
			lItem.CategoryId = GetStrParam();
			lItem.SubCategoryId = GetStrParam();
			lItem.ItemName = GetStrParam();
			lItem.Count = GetIntParam();
			ToppingItems[i] = lItem;
		}
	}
}
