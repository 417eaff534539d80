/// <summary>
/// boss/manpkpt_ranking スペシャルゲストのマンプクポイントランキング取得
/// </summary>
public class APIBossManpkptRanking : APIBase
{
	/// <summary>
	/// One row: rank, an id, name, level and points, five values read in that order.
	/// </summary>
	public struct RankingItem
	{
		public int Rank;
		public string MUId;
		public string Name;
		public int Level;
		public int ManpkPt;
	}

	// 1: スペシャルゲストのランキング
	public static int RBRankingType { get; private set; }
	public static string RBEventName { get; private set; }
	// 0 は圏外
	public static int SelfRank { get; private set; }
	public static int SelfManpkPt { get; private set; }
	public static int SelfRbLevel { get; private set; }
	public static RankingItem[] RankingItems { get; private set; }

	/// <summary>
	/// rb_id picks which boss's ranking is returned.
	/// </summary>
	public static APIBossManpkptRanking Exec(IAPIBaseEventHandler iHandler, string iRBId)
	{
		return Create<APIBossManpkptRanking>(iHandler, CreateParams("rb_id", iRBId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/manpkpt_ranking.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The type, event name and the player's own rank, points and boss level are read before
		// the row count, so they are set even when the list is empty.
		RBRankingType = GetIntParam();
		RBEventName = GetStrParam();
		SelfRank = GetIntParam();
		SelfManpkPt = GetIntParam();
		SelfRbLevel = GetIntParam();
		// Sizes RankingItems; a count of 0 gives an empty array.
		int lCount = GetIntParam();
		RankingItems = new RankingItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			RankingItem lItem = new RankingItem();
			lItem.Rank = GetIntParam();
			lItem.MUId = GetStrParam();
			lItem.Name = GetStrParam();
			lItem.Level = GetIntParam();
			lItem.ManpkPt = GetIntParam();
			RankingItems[i] = lItem;
		}
	}
}
