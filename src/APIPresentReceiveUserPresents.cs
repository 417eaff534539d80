/// <summary>
/// present/receive_user_presents プレゼントBOXから受け取る。One reply row per id sent, in the same
/// order; RespCode 0 means that present was received.
/// </summary>
public class APIPresentReceiveUserPresents : APIBase
{
	/// <summary>
	/// One result row per present the request named, carrying what was granted and a status code
	/// for that row.
	/// </summary>
	public struct PresentItem
	{
		public string TypeId;
		public string ItemId;
		public int ItemNum;
		public bool IsNewItem;
		public int RespCode;
	}

	public static int PresentCount { get; private set; }
	public static PresentItem[] PresentItems { get; private set; }

	/// <summary>
	/// All ids are folded into the single ugid parameter, with the backspace character "\b" as
	/// separator.
	/// </summary>
	public static APIPresentReceiveUserPresents Exec(IAPIBaseEventHandler iHandler, string[] ugids)
	{
		return Create<APIPresentReceiveUserPresents>(iHandler, CreateParams("ugid", CreateMultiValueParams(ugids, "\b")));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/present/receive_user_presents.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// PresentCount sizes PresentItems, so the two agree after each reply.
		PresentCount = GetIntParam();
		PresentItems = new PresentItem[PresentCount];
		for (int i = 0; i < PresentCount; i++)
		{
			PresentItem lItem = new PresentItem();
			lItem.TypeId = GetStrParam();
			lItem.ItemId = GetStrParam();
			lItem.ItemNum = GetIntParam();
			lItem.IsNewItem = GetBoolParam();
			// The status is per row, so one batch can contain rows that succeeded beside rows that
			// didn't, and callers need to check each RespCode.
			lItem.RespCode = GetIntParam();
			PresentItems[i] = lItem;
		}
	}
}
