/// <summary>
/// boss/coop_req ラーともに応援(協力)を呼ぶ
/// </summary>
public class APIBossCoopReq : APIBase
{
	public static APIBossCoopReq Exec(IAPIBaseEventHandler iHandler, string iRBInsId)
	{
		// Sends only the boss instance id; this class overrides no process, so it keeps no reply
		// values.
		return Create<APIBossCoopReq>(iHandler, CreateParams("rb_ins_id", iRBInsId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/coop_req.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
