using System.Collections.Generic;

/// <summary>
/// The user's friends and the users a friend request is open with.
/// </summary>
public class FriendList : List<UserItemFriend>
{
	public UserItemFriend GetFriend(string iRID)
	{
		return Find(friend => friend.RID == iRID);
	}

	public void DeleteFriend(string iRID)
	{
		RemoveAll(friend => friend.RID == iRID);
	}

	// 相互にラーともになっているフレンド
	public List<UserItemFriend> GetTrueFriendList()
	{
		return FindAll(friend => friend.RequestStatus == UserItemFriend.RequestStatusType.A);
	}

	public int GetTrueFriendCount()
	{
		return GetTrueFriendList().Count;
	}

	// プレゼントを贈れるラーとも
	public List<UserItemFriend> GetPresentableFriendList()
	{
		return FindAll(friend => friend.RequestStatus == UserItemFriend.RequestStatusType.A && friend.EnablePresent);
	}
}
