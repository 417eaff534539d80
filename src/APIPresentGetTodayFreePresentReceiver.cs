/// <summary>
/// present/get_today_free_present_receiver 今日すでに無料プレゼントを贈ったラーとも
/// </summary>
public class APIPresentGetTodayFreePresentReceiver : APIBase
{
	/// <summary>
	/// Each entry wraps a single RId string.
	/// </summary>
	public struct UserItem
	{
		public string RId;
	}

	/// <summary>
	/// ListSize and UserItems.Length match after each reply, since the array is sized from
	/// ListSize.
	/// </summary>
	public static int ListSize { get; private set; }
	public static UserItem[] UserItems { get; private set; }

	public static APIPresentGetTodayFreePresentReceiver Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIPresentGetTodayFreePresentReceiver>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/present/get_today_free_present_receiver.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// A count of 0 means nobody has received a free present yet today, and the array is empty.
		ListSize = GetIntParam();
		UserItems = new UserItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			UserItem lItem = new UserItem();
			// Each user takes exactly one value, so the reply is the count plus that many ids.
			lItem.RId = GetStrParam();
			UserItems[i] = lItem;
		}
	}
}
