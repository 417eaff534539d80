using System.Collections.Generic;

/// <summary>
/// platform/sa_search_by_level レベルの近いユーザーを検索。FriendStatus is the request status letter
/// between the player and that user ("N" for none).
/// </summary>
public class APIPlatformSaSearchByLevel : APIBase
{
	public struct UserData
	{
		public string UserRId;
		public string MUId;
		public string NickName;
		public int UserLevel;
		public string ShopName;
		// 最終アクセス日時(ミリ秒)
		public long LastAccess;
		public string FriendStatus;
	}

	public static int Size { get; private set; }
	public static UserData[] UserDatas { get; private set; }

	public static APIPlatformSaSearchByLevel Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIPlatformSaSearchByLevel>(iHandler, CreateParams());
	}

	/// <summary>
	/// Takes the first user with this RId out of the result, so later entries move down by one.
	/// </summary>
	public static void Delete(string iRId)
	{
		int lIndex = System.Array.FindIndex(UserDatas, lData => lData.UserRId == iRId);
		if (lIndex < 0)
		{
			return;
		}
		List<UserData> lDatas = new List<UserData>(UserDatas);
		lDatas.RemoveAt(lIndex);
		UserDatas = lDatas.ToArray();
		Size = UserDatas.Length;
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-entry/platform/sa_search_by_level.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		Size = GetIntParam();
		UserDatas = new UserData[Size];
		for (int i = 0; i < Size; i++)
		{
			UserData lData = new UserData();
			lData.UserRId = GetStrParam();
			lData.MUId = GetStrParam();
			lData.NickName = GetStrParam();
			lData.UserLevel = GetIntParam();
			lData.ShopName = GetStrParam();
			lData.LastAccess = GetLongParam();
			lData.FriendStatus = GetStrParam();
			UserDatas[i] = lData;
		}
	}
}
