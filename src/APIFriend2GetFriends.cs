/// <summary>
/// friend2/get_friends ラーとも・ラーとも申請の一覧取得
/// </summary>
public class APIFriend2GetFriends : APIBase
{
	/// <summary>
	/// FriendStatus is the request status letter (A, T, R, N, F); LastAccess is in ms.
	/// </summary>
	public struct FriendData
	{
		public string FriendRId;
		public string FriendMUId;
		public string FriendName;
		public string FriendStatus;
		public int UserLevel;
		public long LastAccess;
	}

	// ラーともの上限数
	public static int MaxFriends { get; private set; }
	/// <summary>
	/// One entry per friend or request, in reply order; the whole array is replaced on each call.
	/// </summary>
	public static FriendData[] FriendDatas { get; private set; }

	public static APIFriend2GetFriends Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIFriend2GetFriends>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/friend2/get_friends.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// MaxFriends comes first and is not an entry; the entry count follows, so a reply of 50, 2
		// and then 12 values fills two friends.
		MaxFriends = GetIntParam();
		int lCount = GetIntParam();
		FriendDatas = new FriendData[lCount];
		for (int i = 0; i < lCount; i++)
		{
			// Each entry takes six values in this order: two ids, name, status letter, level, last
			// access.
			FriendData lData = new FriendData();
			lData.FriendRId = GetStrParam();
			lData.FriendMUId = GetStrParam();
			lData.FriendName = GetStrParam();
			lData.FriendStatus = GetStrParam();
			lData.UserLevel = GetIntParam();
			lData.LastAccess = GetLongParam();
			FriendDatas[i] = lData;
		}
	}
}
