/// <summary>
/// avatar/avatar_parts ショップで売っているアバターパーツ(部位ごと)
/// </summary>
public class APIAvatarAvatarParts : APIBase
{
	/// <summary>
	/// One part on sale, filled by process from three values in a row: item id, part id, then
	/// whether the player already owns it.
	/// </summary>
	public struct PartsItem
	{
		public string ItemId;
		public string PartsId;
		public bool HasItem;
	}

	/// <summary>
	/// Set by process to the count that leads the reply, and PartsItems is sized from it, so the
	/// two agree after each call; both are static, so the next reply replaces them.
	/// </summary>
	public static int ItemCount { get; private set; }
	public static PartsItem[] PartsItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="cid">部位("1"から"8")</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APIAvatarAvatarParts Exec(IAPIBaseEventHandler iHandler, string shop_id, string cid, int pnum, int rnum)
	{
		// Arguments go to CreateParams as alternating name and value; the page numbers go as
		// decimal text, e.g. pnum 2 and rnum 20 become "2" and "20".
		return Create<APIAvatarAvatarParts>(iHandler, CreateParams("shop_id", shop_id, "cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/avatar/avatar_parts.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		ItemCount = GetIntParam();
		PartsItems = new PartsItem[ItemCount];
		// Each pass takes the next three values in the reply's order, so the read order must match
		// the server's field order or every later entry shifts.
		for (int i = 0; i < ItemCount; i++)
		{
			PartsItem lItem = new PartsItem();
			lItem.ItemId = GetStrParam();
			lItem.PartsId = GetStrParam();
			lItem.HasItem = GetBoolParam();
			PartsItems[i] = lItem;
		}
	}
}
