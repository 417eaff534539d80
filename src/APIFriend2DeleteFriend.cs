/// <summary>
/// friend2/delete_friend ラーとも解除・申請の取り消し・申請の拒否。FriendStatus is the status letter
/// after the delete.
/// </summary>
public class APIFriend2DeleteFriend : APIBase
{
	/// <summary>
	/// Holds the status letter from the latest delete reply only; each call overwrites it.
	/// </summary>
	public static string FriendStatus { get; private set; }

	public static APIFriend2DeleteFriend Exec(IAPIBaseEventHandler iHandler, string friend_rid)
	{
		return Create<APIFriend2DeleteFriend>(iHandler, CreateParams(FRIEND_ID_KEY, friend_rid));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/friend2/delete_friend.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The reply is a single string, read as the status after the delete.
	/// </summary>
	protected override void process()
	{
		FriendStatus = GetStrParam();
	}
}
