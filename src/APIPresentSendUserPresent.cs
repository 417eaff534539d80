/// <summary>
/// present/send_user_present 持っている具材をラーともに贈る
/// </summary>
public class APIPresentSendUserPresent : APIBase
{
	public static APIPresentSendUserPresent Exec(IAPIBaseEventHandler iHandler, string friend_rid, string type_id, string item_id, int num)
	{
		// The friend's key name comes from FRIEND_ID_KEY rather than a literal, and num goes as a
		// decimal string; no reply values are read because process isn't overridden.
		return Create<APIPresentSendUserPresent>(iHandler, CreateParams(FRIEND_ID_KEY, friend_rid, "type_id", type_id, "item_id", item_id, "num", num.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/present/send_user_present.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
