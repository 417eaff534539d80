/// <summary>
/// bottle/dispose_bottle 持っている具材を誰かに贈る(ボトルに入れて流す)
/// </summary>
public class APIBottleDisposeBottle : APIBase
{
	public static APIBottleDisposeBottle Exec(IAPIBaseEventHandler iHandler, string type_id, string item_id, int num)
	{
		// Type id, item id and count go as three name and value pairs, the count as decimal text;
		// this class keeps no reply values.
		return Create<APIBottleDisposeBottle>(iHandler, CreateParams("type_id", type_id, "item_id", item_id, "num", num.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/bottle/dispose_bottle.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
