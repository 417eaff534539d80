/// <summary>
/// noodle/user_noodle 所持麺取得
/// </summary>
public class APINoodleUserNoodle : APIBase
{
	/// <summary>
	/// Each owned entry has its sub category and a held count after the ID, read in that order.
	/// </summary>
	public struct UserNoodleItem
	{
		public string ItemId;
		public string SubCategoryId;
		public int HasCount;
	}

	public static int ItemCount { get; private set; }
	public static UserNoodleItem[] UserNoodleItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="cid">サブカテゴリ("0"で全て)</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APINoodleUserNoodle Exec(IAPIBaseEventHandler iHandler, string cid, int pnum, int rnum)
	{
		// Unlike the shop list, no shop_id is sent here. The all-categories cid is "0" here,
		// against "-1" for the shop list.
		return Create<APINoodleUserNoodle>(iHandler, CreateParams("cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/noodle/user_noodle.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The response is a count, then three values per item: two strings and an int. A zero
		// count leaves an empty array.
		ItemCount = GetIntParam();
		UserNoodleItems = new UserNoodleItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			UserNoodleItem lItem = new UserNoodleItem();
			lItem.ItemId = GetStrParam();
			lItem.SubCategoryId = GetStrParam();
			lItem.HasCount = GetIntParam();
			UserNoodleItems[i] = lItem;
		}
	}
}
