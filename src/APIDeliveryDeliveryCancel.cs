/// <summary>
/// delivery/delivery_cancel 出前キャンセル(バイトを呼び戻す)。応答にデータはない。
/// </summary>
public class APIDeliveryDeliveryCancel : APIBase
{
	/// <summary>
	/// The delivery id picks the area whose staff is called back.
	/// </summary>
	public static APIDeliveryDeliveryCancel Exec(IAPIBaseEventHandler iHandler, string iDeliveryId)
	{
		return Create<APIDeliveryDeliveryCancel>(iHandler, CreateParams("delivery_id", iDeliveryId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/delivery/delivery_cancel.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Reads nothing, as the reply carries no data; no static here changes after a cancel.
	/// </summary>
	protected override void process()
	{
	}
}
