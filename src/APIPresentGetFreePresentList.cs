/// <summary>
/// present/get_free_present_list 今日の無料プレゼント一覧
/// </summary>
public class APIPresentGetFreePresentList : APIBase
{
	public struct PresentItem
	{
		public string PresentId;
		public string CategoryId;
		public string SubCategoryId;
		public string ItemId;
		public string ItemName;
		public int Count;
	}

	/// <summary>
	/// Static and replaced by each reply, so only the latest page of presents is kept.
	/// </summary>
	public static PresentItem[] PresentItems { get; private set; }

	public static APIPresentGetFreePresentList Exec(IAPIBaseEventHandler iHandler, int pnum, int rnum)
	{
		// Both paging numbers are sent as decimal strings, for example 1 becomes "1".
		return Create<APIPresentGetFreePresentList>(iHandler, CreateParams("pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/present/get_free_present_list.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The count comes first, then six values per present; 0 gives an empty list.
		int lCount = GetIntParam();
		PresentItems = new PresentItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			PresentItem lItem = new PresentItem();
			lItem.PresentId = GetStrParam();
			lItem.CategoryId = GetStrParam();
			lItem.SubCategoryId = GetStrParam();
			lItem.ItemId = GetStrParam();
			lItem.ItemName = GetStrParam();
			lItem.Count = GetIntParam();
			PresentItems[i] = lItem;
		}
	}
}
