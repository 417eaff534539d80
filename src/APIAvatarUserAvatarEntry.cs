/// <summary>
/// avatar/user_avatar_entry 着替えたアバターパーツを保存
/// </summary>
public class APIAvatarUserAvatarEntry : APIBase
{
	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="parts">パーツID(","区切りで送る)</param>
	public static APIAvatarUserAvatarEntry Exec(IAPIBaseEventHandler iHandler, string[] parts)
	{
		// The part ids are joined into one value with commas, e.g. {"10","20"} becomes "10,20";
		// this class overrides no process, so it keeps no reply values of its own.
		return Create<APIAvatarUserAvatarEntry>(iHandler, CreateParams("parts", CreateMultiValueParams(parts, ",")));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/avatar/user_avatar_entry.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
