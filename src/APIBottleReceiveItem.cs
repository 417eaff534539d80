/// <summary>
/// bottle/receive_item 誰かから流れてきたボトルの具材を受け取る
/// </summary>
public class APIBottleReceiveItem : APIBase
{
	/// <summary>
	/// The bottle's own id, read first and kept apart from ItemId; its name matches the
	/// bottle_item_id that APIBottleSendThanks sends.
	/// </summary>
	public static string BottleItemId { get; private set; }
	public static string TypeId { get; private set; }
	public static string ItemId { get; private set; }
	public static int Num { get; private set; }
	public static bool IsNew { get; private set; }
	// 贈り主
	public static string SenderRId { get; private set; }
	public static string SenderMUId { get; private set; }
	public static string NickName { get; private set; }

	/// <summary>
	/// No parameters go beyond the handler.
	/// </summary>
	public static APIBottleReceiveItem Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIBottleReceiveItem>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/bottle/receive_item.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Eight values in one fixed order: the bottle and its contents first, the sender's ids and
	/// nickname last.
	/// </summary>
	protected override void process()
	{
		BottleItemId = GetStrParam();
		TypeId = GetStrParam();
		ItemId = GetStrParam();
		Num = GetIntParam();
		IsNew = GetBoolParam();
		SenderRId = GetStrParam();
		SenderMUId = GetStrParam();
		NickName = GetStrParam();
	}
}
