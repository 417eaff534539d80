/// <summary>
/// tower/get_user_ranking ラーメン塔の個人ランキング取得
/// </summary>
public class APITowerGetUserRanking : APIBase
{
	/// <summary>
	/// One player's row, read as rank, id, nickname, then points.
	/// </summary>
	public struct RankItem
	{
		public int Rank;
		public string RId;
		public string Nickname;
		public long WorkingPt;
	}

	// 0 は圏外
	public static int SelfRank { get; private set; }
	public static long SelfWorkingPt { get; private set; }
	/// <summary>
	/// No count property; RankItems.Length is the number of rows in the reply.
	/// </summary>
	public static RankItem[] RankItems { get; private set; }

	public static APITowerGetUserRanking Exec(IAPIBaseEventHandler iHandler, string iTowerEventId)
	{
		return Create<APITowerGetUserRanking>(iHandler, CreateParams("tower_event_id", iTowerEventId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/tower/get_user_ranking.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The caller's rank and points come before the list, with no team id, unlike the team
		// ranking.
		SelfRank = GetIntParam();
		SelfWorkingPt = GetLongParam();
		// Sizes the array; 0 leaves it empty.
		int lCount = GetIntParam();
		RankItems = new RankItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			RankItem lItem = new RankItem();
			lItem.Rank = GetIntParam();
			lItem.RId = GetStrParam();
			lItem.Nickname = GetStrParam();
			lItem.WorkingPt = GetLongParam();
			RankItems[i] = lItem;
		}
	}
}
