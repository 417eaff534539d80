/// <summary>
/// noodle/shop_noodle ショップで売っている麺
/// </summary>
public class APINoodleShopNoodle : APIBase
{
	/// <summary>
	/// The response sends only an ID for each shop noodle, with no names or prices.
	/// </summary>
	public struct NoodleItem
	{
		public string ItemId;
	}

	/// <summary>
	/// This equals the length of NoodleItems after each parse, and the next response replaces both.
	/// </summary>
	public static int ItemCount { get; private set; }
	public static NoodleItem[] NoodleItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="cid">サブカテゴリ("-1"で全て)</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APINoodleShopNoodle Exec(IAPIBaseEventHandler iHandler, string shop_id, string cid, int pnum, int rnum)
	{
		// Unlike the owned noodle list, this request also carries shop_id. cid is already a
		// string, so only pnum and rnum are converted.
		return Create<APINoodleShopNoodle>(iHandler, CreateParams("shop_id", shop_id, "cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/noodle/shop_noodle.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The response is one count, then one ID string per noodle. A zero count leaves an empty
		// array.
		ItemCount = GetIntParam();
		NoodleItems = new NoodleItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			NoodleItem lItem = new NoodleItem();
			lItem.ItemId = GetStrParam();
			NoodleItems[i] = lItem;
		}
	}
}
