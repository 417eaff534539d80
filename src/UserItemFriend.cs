/// <summary>
/// A user on the friend list and the friend request between the two.
/// </summary>
public class UserItemFriend
{
	/// <summary>
	/// A: friends, T: request sent, R: request received, N: none, F: shown as a friend in the
	/// tower member list. A is 0.
	/// </summary>
	public enum RequestStatusType
	{
		A,
		T,
		R,
		N,
		F,
	}

	public UserItemFriend(string iRID, string iNickName, RequestStatusType iRequestStatus, int iLevel = 0, long iLastAccess = 0)
	{
		RID = iRID;
		NickName = iNickName;
		RequestStatus = iRequestStatus;
		Level = iLevel;
		LastAccess = iLastAccess;
	}

	public UserItemFriend(APIFriendGetFriends.FriendItem iItem)
	{
		RID = iItem.FriendRId;
		NickName = iItem.FriendName;
		SetRequestStatus(iItem.FriendStatus);
		Level = iItem.UserLevel;
		LastAccess = iItem.LastAccess;
		EnablePresent = iItem.EnablePresent;
	}

	public UserItemFriend(APIFriend2GetFriends.FriendData iItem)
	{
		RID = iItem.FriendRId;
		NickName = iItem.FriendName;
		SetRequestStatus(iItem.FriendStatus);
		Level = iItem.UserLevel;
		LastAccess = iItem.LastAccess;
	}

	public UserItemFriend(APIPlatformSaSearchByLevel.UserData iItem)
		: this(iItem.UserRId, iItem.NickName, RequestStatusType.N, iItem.UserLevel, iItem.LastAccess)
	{
	}

	public UserItemFriend(APIPlatformSaSearchByNewcomer.UserData iItem)
		: this(iItem.UserRId, iItem.NickName, RequestStatusType.N, iItem.UserLevel, iItem.LastAccess)
	{
	}

	public string RID { get; private set; }

	public string NickName { get; private set; }

	public RequestStatusType RequestStatus { get; set; }

	public int Level { get; private set; }

	// 最終アクセス日時(ミリ秒)
	public long LastAccess { get; private set; }

	// プレゼントを贈れるか
	public bool EnablePresent { get; private set; }

	/// <summary>
	/// Takes the status letter as the server sends it ("A", "T", "R", "N", "F"); any other value
	/// is N.
	/// </summary>
	public void SetRequestStatus(string iStatus)
	{
		switch (iStatus) {
		case "A":
			RequestStatus = RequestStatusType.A;
			break;
		case "T":
			RequestStatus = RequestStatusType.T;
			break;
		case "R":
			RequestStatus = RequestStatusType.R;
			break;
		case "F":
			RequestStatus = RequestStatusType.F;
			break;
		default:
			RequestStatus = RequestStatusType.N;
			break;
		}
	}
}
