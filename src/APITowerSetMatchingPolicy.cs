/// <summary>
/// tower/set_matching_policy ラーメン塔へのエントリーとチーム分けの方針(1～3)
/// </summary>
public class APITowerSetMatchingPolicy : APIBase
{
	/// <summary>
	/// Sends the policy as a decimal string; the value is not checked against any range here.
	/// </summary>
	public static APITowerSetMatchingPolicy Exec(IAPIBaseEventHandler iHandler, int iPolicy)
	{
		return Create<APITowerSetMatchingPolicy>(iHandler, CreateParams("policy", iPolicy.ToString()));
	}

	/// <summary>
	/// No process override, so this class keeps no reply fields of its own.
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/tower/set_matching_policy.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
