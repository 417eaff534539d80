/// <summary>
/// platform/sa_search_by_newcomer 新しく始めたユーザーの一覧
/// </summary>
public class APIPlatformSaSearchByNewcomer : APIBase
{
	public struct UserData
	{
		public string UserRId;
		public string NickName;
		public int UserLevel;
		// 最終アクセス日時(ミリ秒)
		public long LastAccess;
	}

	/// <summary>
	/// Replaced as a whole by each reply; no separate count is kept, so UserDatas.Length is the
	/// number of newcomers.
	/// </summary>
	public static UserData[] UserDatas { get; private set; }

	public static APIPlatformSaSearchByNewcomer Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIPlatformSaSearchByNewcomer>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-entry/platform/sa_search_by_newcomer.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The count leads the reply; 0 yields an empty array.
		int lCount = GetIntParam();
		UserDatas = new UserData[lCount];
		for (int i = 0; i < lCount; i++)
		{
			UserData lData = new UserData();
			// Each user takes four values in this order: id, nickname, level, last access.
			lData.UserRId = GetStrParam();
			lData.NickName = GetStrParam();
			lData.UserLevel = GetIntParam();
			lData.LastAccess = GetLongParam();
			UserDatas[i] = lData;
		}
	}
}
