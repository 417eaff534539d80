/// <summary>
/// friend/get_friends ラーとも一覧取得
/// </summary>
public class APIFriendGetFriends : APIBase
{
	/// <summary>
	/// FriendStatus is the request status letter (A, T, R, N, F); LastAccess is in ms.
	/// </summary>
	public struct FriendItem
	{
		/// <summary>
		/// Like the friend2 entry but with no MU id, and with EnablePresent after LastAccess.
		/// </summary>
		public string FriendRId;
		public string FriendName;
		public string FriendStatus;
		public int UserLevel;
		public long LastAccess;
		public bool EnablePresent;
	}

	public static int UserCount { get; private set; }
	public static FriendItem[] FriendItems { get; private set; }

	public static APIFriendGetFriends Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIFriendGetFriends>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/friend/get_friends.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// UserCount is the first value and sizes the array; 0 leaves FriendItems empty rather than
		// null.
		UserCount = GetIntParam();
		FriendItems = new FriendItem[UserCount];
		for (int i = 0; i < UserCount; i++)
		{
			FriendItem lItem = new FriendItem();
			lItem.FriendRId = GetStrParam();
			lItem.FriendName = GetStrParam();
			lItem.FriendStatus = GetStrParam();
			lItem.UserLevel = GetIntParam();
			lItem.LastAccess = GetLongParam();
			// EnablePresent is read last, so each friend takes six values; three friends take 18
			// after the count.
			lItem.EnablePresent = GetBoolParam();
			FriendItems[i] = lItem;
		}
	}
}
