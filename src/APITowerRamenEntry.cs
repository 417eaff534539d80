/// <summary>
/// tower/ramen_entry タワーに自分のラーメンを出す
/// </summary>
public class APITowerRamenEntry : APIBase
{
	// ラーメンを出したことでボスが現れたか
	public static bool IsEncount { get; private set; }

	/// <summary>
	/// The toppings go as "id,place,rotation,zindex" entries joined by '#', as for the shop ramen.
	/// </summary>
	public static APITowerRamenEntry Exec(IAPIBaseEventHandler iHandler, string iSoupId, string iNoodleId, int iNum, string iToppings)
	{
		return Create<APITowerRamenEntry>(iHandler, CreateParams(
			"soup_id", iSoupId,
			"noodle_id", iNoodleId,
			"num", iNum.ToString(),
			"top", iToppings));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/tower/ramen_entry.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		IsEncount = GetBoolParam();
	}
}
