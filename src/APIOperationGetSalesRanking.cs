/*
 * Requests sales rankings with a caller-supplied list of values joined into one parameter. The
 * reply is parsed into static properties in four sections: total, month, week, then day. Each
 * section has its dates, a row count, and that many tab-split ranking rows. Unlike the all-ranking
 * reply, no per-user ranking or gold is read, so this layout differs and must not be parsed with
 * the other class's order.
 */
using UnityEngine;

public class APIOperationGetSalesRanking : APIBase
{
	public struct DayRankings
	{
		public string[] RankingItem;
	}

	public struct MonthRankings
	{
		public string[] RankingItem;
	}

	public struct TotalRankings
	{
		public string[] RankingItem;
	}

	public struct WeekRankings
	{
		public string[] RankingItem;
	}

	public static APIOperationGetSalesRanking Exec(APIBase.IAPIBaseEventHandler iHandler, string[] f)
	{
		// The entries of f are combined into a single value using a backspace separator, so that
		// they travel under one key.
		return Create<APIOperationGetSalesRanking>(iHandler, CreateParams(new string[2]
		{
			"f",
			CreateMultiValueParams(f, "\b")
		}));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_sales_ranking.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	public static string TotalLastDate
	{
		get;
		private set;
	}

	public static int TotalCount
	{
		get;
		private set;
	}

	public static string MonthStartDate
	{
		get;
		private set;
	}

	public static string MonthEndDate
	{
		get;
		private set;
	}

	public static int MonthCount
	{
		get;
		private set;
	}

	public static string WeekStartDate
	{
		get;
		private set;
	}

	public static string WeekEndDate
	{
		get;
		private set;
	}

	public static int WeekCount
	{
		get;
		private set;
	}

	public static string DayDate
	{
		get;
		private set;
	}

	public static int DayCount
	{
		get;
		private set;
	}

	public static TotalRankings[] TotalRankingss
	{
		get;
		private set;
	}

	public static MonthRankings[] MonthRankingss
	{
		get;
		private set;
	}

	public static WeekRankings[] WeekRankingss
	{
		get;
		private set;
	}

	public static DayRankings[] DayRankingss
	{
		get;
		private set;
	}

	/// <summary>
	/// Each read consumes the next response value in sequence.
	/// </summary>
	protected override void process()
	{
		TotalLastDate = GetStrParam();
		TotalCount = GetIntParam();
		// The count sizes the array. For example, a count of 2 reads two tab-split rows before the
		// month start date.
		TotalRankingss = new TotalRankings[TotalCount];
		for (int i = 0; i < TotalCount; i++)
		{
			TotalRankings obj = default(TotalRankings);
			obj.RankingItem = GetArrayParam("\t");
			TotalRankingss[i] = obj;
		}
		MonthStartDate = GetStrParam();
		MonthEndDate = GetStrParam();
		MonthCount = GetIntParam();
		MonthRankingss = new MonthRankings[MonthCount];
		for (int j = 0; j < MonthCount; j++)
		{
			MonthRankings obj2 = default(MonthRankings);
			obj2.RankingItem = GetArrayParam("\t");
			MonthRankingss[j] = obj2;
		}
		WeekStartDate = GetStrParam();
		WeekEndDate = GetStrParam();
		WeekCount = GetIntParam();
		WeekRankingss = new WeekRankings[WeekCount];
		for (int k = 0; k < WeekCount; k++)
		{
			WeekRankings obj3 = default(WeekRankings);
			obj3.RankingItem = GetArrayParam("\t");
			WeekRankingss[k] = obj3;
		}
		DayDate = GetStrParam();
		DayCount = GetIntParam();
		DayRankingss = new DayRankings[DayCount];
		for (int l = 0; l < DayCount; l++)
		{
			DayRankings obj4 = default(DayRankings);
			obj4.RankingItem = GetArrayParam("\t");
			DayRankingss[l] = obj4;
		}
	}
}
