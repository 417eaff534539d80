/// <summary>
/// labor/user_labor 所持バイト取得
/// </summary>
public class APILaborUserLabor : APIBase
{
	public struct LaborItem
	{
		public string ItemId;
		public int HasCount;
	}

	/// <summary>
	/// After each parse this equals the length of LaborItems, since the array is sized from it.
	/// </summary>
	public static int ItemCount { get; private set; }
	public static LaborItem[] LaborItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APILaborUserLabor Exec(IAPIBaseEventHandler iHandler, string shop_id, int pnum, int rnum)
	{
		// This sends the same three parameters as the shop labor list, but to user_labor, and pnum
		// and rnum are sent as decimal text.
		return Create<APILaborUserLabor>(iHandler, CreateParams("shop_id", shop_id, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/user_labor.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// ItemCount is set before the array is built, so it gives both the array size and the loop
		// bound. A zero count leaves an empty array, and the next response replaces both statics.
		ItemCount = GetIntParam();
		LaborItems = new LaborItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			LaborItem lItem = new LaborItem();
			lItem.ItemId = GetStrParam();
			lItem.HasCount = GetIntParam();
			LaborItems[i] = lItem;
		}
	}
}
