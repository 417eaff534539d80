/// <summary>
/// platform/sa_get_invite_present 招待してくれた人の友達IDを入力して特典を受け取る。Result 946 means
/// this device already entered one.
/// </summary>
public class APIPlatformSaGetInvitePresent : APIBase
{
	public static APIPlatformSaGetInvitePresent Exec(IAPIBaseEventHandler iHandler, string invite_code, string uid)
	{
		// Both values go as strings. The class has no process override, so it reads no response
		// fields.
		return Create<APIPlatformSaGetInvitePresent>(iHandler, CreateParams("invite_code", invite_code, "uid", uid));
	}

	protected override string GetUrl()
	{
		// This path is under ramen-entry, like the other platform requests.
		return URLs.AddHost("/ramen-entry/platform/sa_get_invite_present.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
