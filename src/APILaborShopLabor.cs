/// <summary>
/// labor/shop_labor 店で雇えるバイト一覧取得
/// </summary>
public class APILaborShopLabor : APIBase
{
	public struct LaborItem
	{
		public string ItemId;
		public int HasCount;
	}

	/// <summary>
	/// Static, so each parsed response replaces the array for every caller; it stays null until the
	/// first response has been processed.
	/// </summary>
	public static LaborItem[] LaborItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iShopId">店舗ID</param>
	/// <param name="iPnum">ページ</param>
	/// <param name="iRnum">ページの件数</param>
	public static APILaborShopLabor Exec(IAPIBaseEventHandler iHandler, string iShopId, int iPnum, int iRnum)
	{
		// CreateParams takes alternating key and value arguments, so page number and page size are
		// turned into decimal text first.
		return Create<APILaborShopLabor>(iHandler, CreateParams("shop_id", iShopId, "pnum", iPnum.ToString(), "rnum", iRnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/shop_labor.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The response is read in order: a count, then an ID and a held count for each item.
		// Reading out of this order shifts every later field, and a count of zero gives an empty
		// array.
		int lCount = GetIntParam();
		LaborItems = new LaborItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			LaborItem lItem = new LaborItem();
			lItem.ItemId = GetStrParam();
			lItem.HasCount = GetIntParam();
			LaborItems[i] = lItem;
		}
	}
}
