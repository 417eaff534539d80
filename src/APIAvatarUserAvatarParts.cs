/// <summary>
/// avatar/user_avatar_parts 所持アバターパーツ取得
/// </summary>
public class APIAvatarUserAvatarParts : APIBase
{
	/// <summary>
	/// One owned part, read as item id, sub-category, then how many the player holds.
	/// </summary>
	public struct PartsItem
	{
		public string ItemId;
		public string SubCategoryId;
		public int HasCount;
	}

	/// <summary>
	/// process sizes PartsItems from this count, so it equals PartsItems.Length afterwards; both
	/// are static and the next reply replaces them.
	/// </summary>
	public static int ItemCount { get; private set; }
	public static PartsItem[] PartsItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="cid">サブカテゴリ("0"で全て)</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APIAvatarUserAvatarParts Exec(IAPIBaseEventHandler iHandler, string cid, int pnum, int rnum)
	{
		// The page number and page size go as decimal text, e.g. pnum 1 becomes "1".
		return Create<APIAvatarUserAvatarParts>(iHandler, CreateParams("cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/avatar/user_avatar_parts.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The count leads the list and sizes the array before the loop, so a count of 0 leaves an
		// empty array rather than null.
		ItemCount = GetIntParam();
		PartsItems = new PartsItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			// Three values per entry, in this order; if the server's field order changed, every
			// later value would shift.
			PartsItem lItem = new PartsItem();
			lItem.ItemId = GetStrParam();
			lItem.SubCategoryId = GetStrParam();
			lItem.HasCount = GetIntParam();
			PartsItems[i] = lItem;
		}
	}
}
