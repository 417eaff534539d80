/*
 * Requests the all-sales-ranking endpoint with no parameters. It parses the reply into static
 * properties, which keep their values until the next processed response overwrites them. process
 * reads four sections in a fixed order: total, month, week, then day. Each section has its date
 * fields, the user's own ranking and gold, a row count, and then that many tab-split ranking rows.
 * Each Get*Param call consumes the next value of the response, so the read order here must match
 * the server's layout exactly.
 */
using UnityEngine;

public class APIOperationGetAllSalesRanking : APIBase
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

	/// <summary>
	/// Sends an empty parameter list, because this endpoint takes no arguments.
	/// </summary>
	public static APIOperationGetAllSalesRanking Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIOperationGetAllSalesRanking>(iHandler, CreateParams(new string[0]));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_all_sales_ranking.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The properties below are public to read and written only by process, so they reflect the
	/// most recently processed response.
	/// </summary>
	public static string TotalLastDate
	{
		get;
		private set;
	}

	public static int TotalUserRanking
	{
		get;
		private set;
	}

	public static long TotalUserGold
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

	public static int MonthUserRanking
	{
		get;
		private set;
	}

	public static long MonthUserGold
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

	public static int WeekUserRanking
	{
		get;
		private set;
	}

	public static long WeekUserGold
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

	public static int DayUserRanking
	{
		get;
		private set;
	}

	public static long DayUserGold
	{
		get;
		private set;
	}

	public static int DayCount
	{
		get;
		private set;
	}

	/// <summary>
	/// Each element wraps one ranking row as an array of column strings, with no typed fields.
	/// </summary>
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
	/// Reads strictly in sequence, so inserting or reordering a read shifts every later field onto
	/// the wrong value.
	/// </summary>
	protected override void process()
	{
		TotalLastDate = GetStrParam();
		TotalUserRanking = GetIntParam();
		TotalUserGold = GetLongParam();
		TotalCount = GetIntParam();
		// The array is sized by the count just read. For example, a count of 3 reads three rows,
		// and a count of 0 reads none, so the month dates follow immediately.
		TotalRankingss = new TotalRankings[TotalCount];
		for (int i = 0; i < TotalCount; i++)
		{
			TotalRankings obj = default(TotalRankings);
			// One response value is split on tab characters into its columns.
			obj.RankingItem = GetArrayParam("\t");
			TotalRankingss[i] = obj;
		}
		// The month section has both a start and an end date, while the total section has only a
		// last date.
		MonthStartDate = GetStrParam();
		MonthEndDate = GetStrParam();
		MonthUserRanking = GetIntParam();
		MonthUserGold = GetLongParam();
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
		WeekUserRanking = GetIntParam();
		WeekUserGold = GetLongParam();
		WeekCount = GetIntParam();
		WeekRankingss = new WeekRankings[WeekCount];
		for (int k = 0; k < WeekCount; k++)
		{
			WeekRankings obj3 = default(WeekRankings);
			obj3.RankingItem = GetArrayParam("\t");
			WeekRankingss[k] = obj3;
		}
		// The day section carries a single date instead of a start and end pair.
		DayDate = GetStrParam();
		DayUserRanking = GetIntParam();
		DayUserGold = GetLongParam();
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
