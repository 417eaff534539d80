/// <summary>
/// soup/user_soup_comp_we 所持完成スープ取得
/// </summary>
public class APISoupUserSoupCompWe : APIBase
{
	/// <summary>
	/// One finished soup the player holds: its id, subcategory and count.
	/// </summary>
	public struct UserSoupItem
	{
		public string ItemId;
		public string SubCategoryId;
		public int HasCount;
	}

	/// <summary>
	/// Static and replaced by each reply; its length is the number of soups on the page.
	/// </summary>
	public static UserSoupItem[] UserSoupItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APISoupUserSoupCompWe Exec(IAPIBaseEventHandler iHandler, string shop_id, int pnum, int rnum)
	{
		// shop_id is sent as given, and both paging numbers as decimal strings.
		return Create<APISoupUserSoupCompWe>(iHandler, CreateParams("shop_id", shop_id, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/soup/user_soup_comp_we.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The count comes first, then three values per soup in the order below; 0 gives an empty
		// array.
		int lCount = GetIntParam();
		UserSoupItems = new UserSoupItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			UserSoupItem lItem = new UserSoupItem();
			lItem.ItemId = GetStrParam();
			lItem.SubCategoryId = GetStrParam();
			// HasCount is the last value of each entry, read as an int.
			lItem.HasCount = GetIntParam();
			UserSoupItems[i] = lItem;
		}
	}
}
