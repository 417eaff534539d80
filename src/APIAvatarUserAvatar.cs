/// <summary>
/// avatar/user_avatar 着用中のアバター取得
/// </summary>
public class APIAvatarUserAvatar : APIBase
{
	// 髪、眉、目、鼻、口、その他、上半身、下半身のアイテムID
	public static string[] AvatarData { get; private set; }

	public static APIAvatarUserAvatar Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIAvatarUserAvatar>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/avatar/user_avatar.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The eight ids come as one comma-separated value, as in the friend shop's AvatarData.
	/// </summary>
	protected override void process()
	{
		AvatarData = GetArrayParam(",");
	}
}
