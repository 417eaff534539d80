/// <summary>
/// bottle/send_thanks ボトルの贈り主にお礼をする
/// </summary>
public class APIBottleSendThanks : APIBase
{
	public static APIBottleSendThanks Exec(IAPIBaseEventHandler iHandler, string bottle_item_id)
	{
		// Only the bottle id is sent; this class keeps no reply values.
		return Create<APIBottleSendThanks>(iHandler, CreateParams("bottle_item_id", bottle_item_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/bottle/send_thanks.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
