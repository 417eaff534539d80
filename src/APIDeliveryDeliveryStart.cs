/// <summary>
/// delivery/delivery_start バイトにラーメンを持たせて出前に出す
/// </summary>
public class APIDeliveryDeliveryStart : APIBase
{
	/// <summary>
	/// The toppings go as one comma-joined list of item ids.
	/// </summary>
	public static APIDeliveryDeliveryStart Exec(IAPIBaseEventHandler iHandler, string iDeliveryId, string iLaborInstanceId, string iSoupId, string iNoodleId, string iToppingIds)
	{
		return Create<APIDeliveryDeliveryStart>(iHandler, CreateParams(
			"delivery_id", iDeliveryId,
			"labor_instance_id", iLaborInstanceId,
			"soup_id", iSoupId,
			"noodle_id", iNoodleId,
			"topping_ids", iToppingIds));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/delivery/delivery_start.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The reply carries nothing past the header; the delivery list is fetched again afterwards.
	/// </summary>
	protected override void process()
	{
	}
}
