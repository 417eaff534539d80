/// <summary>
/// platform/sa_set_nickname オーナー名の設定。Result 910 means the name is not allowed.
/// </summary>
public class APIPlatformSaSetNickname : APIBase
{
	public static APIPlatformSaSetNickname Exec(IAPIBaseEventHandler iHandler, string name)
	{
		return Create<APIPlatformSaSetNickname>(iHandler, CreateParams("name", name));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-entry/platform/sa_set_nickname.api");
	}

	protected override bool NeedEncoded()
	{
		return true;
	}
}
