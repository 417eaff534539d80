/// <summary>
/// friend2/accept_friend ラーとも申請の承認
/// </summary>
public class APIFriend2AcceptFriend : APIBase
{
	public static APIFriend2AcceptFriend Exec(IAPIBaseEventHandler iHandler, string friend_rid)
	{
		// The friend's id goes under FRIEND_ID_KEY, the same key the delete and request calls use;
		// this class reads nothing into statics.
		return Create<APIFriend2AcceptFriend>(iHandler, CreateParams(FRIEND_ID_KEY, friend_rid));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/friend2/accept_friend.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
