/// <summary>
/// operation/get_all_cons_wins_ranking 連勝数ランキング(全国)
/// </summary>
public class APIOperationGetAllConsWinsRanking : APIBase
{
	/// <summary>
	/// One row as a tab-separated value split into [rank, MUId, wins, name], the layout
	/// RankingAdapter reads.
	/// </summary>
	public struct Rankings
	{
		public string[] RankingItem;
	}

	public static int SelfRanking { get; private set; }
	public static int WinningCount { get; private set; }
	public static Rankings[] Rankingss { get; private set; }

	public static APIOperationGetAllConsWinsRanking Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIOperationGetAllConsWinsRanking>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_all_cons_wins_ranking.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		SelfRanking = GetIntParam();
		WinningCount = GetIntParam();
		int lCount = GetIntParam();
		Rankingss = new Rankings[lCount];
		for (int i = 0; i < lCount; i++)
		{
			Rankings lItem = new Rankings();
			lItem.RankingItem = GetArrayParam("\t");
			Rankingss[i] = lItem;
		}
	}
}
