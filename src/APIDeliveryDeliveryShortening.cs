/// <summary>
/// delivery/delivery_shortening ラーコインで出前を即時完了する
/// </summary>
public class APIDeliveryDeliveryShortening : APIBase
{
	// 消費後のラーコイン
	public static int AfterRacoin { get; private set; }

	public static APIDeliveryDeliveryShortening Exec(IAPIBaseEventHandler iHandler, string iDeliveryId, int iRacoin)
	{
		// The coin amount is sent as its decimal string next to the delivery id, e.g. 30 becomes
		// "30".
		return Create<APIDeliveryDeliveryShortening>(iHandler, CreateParams("delivery_id", iDeliveryId, "racoin", iRacoin.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/delivery/delivery_shortening.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The reply holds only the coin balance after spending, overwritten on each call.
	/// </summary>
	protected override void process()
	{
		AfterRacoin = GetIntParam();
	}
}
