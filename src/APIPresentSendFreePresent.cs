/// <summary>
/// present/send_free_present 無料プレゼントをラーともに贈る。The receivers' RIds are sent as one
/// "f" value each.
/// </summary>
public class APIPresentSendFreePresent : APIBase
{
	public static APIPresentSendFreePresent Exec(IAPIBaseEventHandler iHandler, string present_id, string[] f)
	{
		return Create<APIPresentSendFreePresent>(iHandler, CreateParams("present_id", present_id, "f", CreateMultiValueParams(f, "\b")));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/present/send_free_present.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
