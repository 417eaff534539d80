/// <summary>
/// bottle/receive_thanks 感謝の手紙受け取り
/// </summary>
public class APIBottleReceiveThanks : APIBase
{
	/// <summary>
	/// お礼をくれたユーザー
	/// </summary>
	public struct ThanksItem
	{
		public string RId;
		public string NickName;
	}

	// 感謝ポイント
	public static int ThanksPoint { get; private set; }
	// 手紙の数
	public static int PointCount { get; private set; }
	/// <summary>
	/// Holds PointCount entries after process.
	/// </summary>
	public static ThanksItem[] ThanksItems { get; private set; }

	public static APIBottleReceiveThanks Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIBottleReceiveThanks>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/bottle/receive_thanks.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The point total comes before the letter count, so it is set even when there are no
		// letters.
		ThanksPoint = GetIntParam();
		PointCount = GetIntParam();
		// A count of 0 gives an empty array; each letter is two strings, rid then nickname.
		ThanksItems = new ThanksItem[PointCount];
		for (int i = 0; i < PointCount; i++)
		{
			ThanksItem lItem = new ThanksItem();
			lItem.RId = GetStrParam();
			lItem.NickName = GetStrParam();
			ThanksItems[i] = lItem;
		}
	}
}
