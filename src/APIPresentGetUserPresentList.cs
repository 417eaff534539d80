/// <summary>
/// present/get_user_present_list プレゼントBOXの一覧。TypeId "0" is a message only, "99" a currency
/// (ItemId 1 gold, 2 fame, 3 coins).
/// </summary>
public class APIPresentGetUserPresentList : APIBase
{
	/// <summary>
	/// One entry of the present box, holding what it carries, how many, and the sender's nickname
	/// and message.
	/// </summary>
	public struct PresentItem
	{
		public string UGId;
		public string TypeId;
		public string ItemId;
		public string ItemName;
		public int ItemNum;
		public string NickName;
		public string Message;
	}

	/// <summary>
	/// Static and replaced whole by each reply.
	/// </summary>
	public static PresentItem[] PresentItems { get; private set; }

	public static APIPresentGetUserPresentList Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIPresentGetUserPresentList>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/present/get_user_present_list.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The count comes first, then seven values per present in the order below; a count of 0
		// gives an empty box.
		int lCount = GetIntParam();
		PresentItems = new PresentItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			PresentItem lItem = new PresentItem();
			lItem.UGId = GetStrParam();
			lItem.TypeId = GetStrParam();
			lItem.ItemId = GetStrParam();
			lItem.ItemName = GetStrParam();
			// ItemNum is read as an int, between the name string and the sender's nickname string.
			lItem.ItemNum = GetIntParam();
			lItem.NickName = GetStrParam();
			lItem.Message = GetStrParam();
			PresentItems[i] = lItem;
		}
	}
}
