/// <summary>
/// friend2/request_friend ラーとも申請。FriendStatus is the status letter after the request.
/// </summary>
public class APIFriend2RequestFriend : APIBase
{
	public static string FriendStatus { get; private set; }

	public static APIFriend2RequestFriend Exec(IAPIBaseEventHandler iHandler, string friend_rid)
	{
		// Uses the same FRIEND_ID_KEY as accept and delete.
		return Create<APIFriend2RequestFriend>(iHandler, CreateParams(FRIEND_ID_KEY, friend_rid));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/friend2/request_friend.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The only value read is the status letter after the request.
		FriendStatus = GetStrParam();
	}
}
