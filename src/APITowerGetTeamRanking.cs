/// <summary>
/// tower/get_team_ranking ラーメン塔のチームランキング取得
/// </summary>
public class APITowerGetTeamRanking : APIBase
{
	/// <summary>
	/// One team's row; YesterdayRank is read before the team id in the reply.
	/// </summary>
	public struct RankItem
	{
		public int Rank;
		// 前日の順位、0 は順位無し
		public int YesterdayRank;
		public string TeamId;
		public long WorkingPt;
	}

	public static string SelfTeamId { get; private set; }
	// 0 は圏外
	public static int SelfRank { get; private set; }
	/// <summary>
	/// Read between SelfRank and SelfWorkingPt; the reply gives the caller's team these values
	/// apart from the list.
	/// </summary>
	public static int SelfYesterdayRank { get; private set; }
	public static long SelfWorkingPt { get; private set; }
	/// <summary>
	/// No count property; RankItems.Length is the number of rows in the reply.
	/// </summary>
	public static RankItem[] RankItems { get; private set; }

	public static APITowerGetTeamRanking Exec(IAPIBaseEventHandler iHandler, string iTowerEventId)
	{
		return Create<APITowerGetTeamRanking>(iHandler, CreateParams("tower_event_id", iTowerEventId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/tower/get_team_ranking.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The caller's team block comes first, then the count and rows; the code does not look for
		// the own team inside RankItems.
		SelfTeamId = GetStrParam();
		SelfRank = GetIntParam();
		SelfYesterdayRank = GetIntParam();
		SelfWorkingPt = GetLongParam();
		// Sizes the array; 0 leaves it empty.
		int lCount = GetIntParam();
		RankItems = new RankItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			RankItem lItem = new RankItem();
			lItem.Rank = GetIntParam();
			lItem.YesterdayRank = GetIntParam();
			lItem.TeamId = GetStrParam();
			lItem.WorkingPt = GetLongParam();
			RankItems[i] = lItem;
		}
	}
}
