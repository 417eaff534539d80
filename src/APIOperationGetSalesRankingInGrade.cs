/*
 * Requests the sales ranking within the user's class year with no parameters. It reads the year,
 * the last date, the user's own ranking and gold, and then a count-prefixed list of tab-split
 * ranking rows into static properties.
 */
using UnityEngine;

public class APIOperationGetSalesRankingInGrade : APIBase
{
	public struct Rankings
	{
		public string[] RankingItem;
	}

	public static APIOperationGetSalesRankingInGrade Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIOperationGetSalesRankingInGrade>(iHandler, CreateParams(new string[0]));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_sales_ranking_in_grade.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	public static int ClassOfYear
	{
		get;
		private set;
	}

	public static string LastDate
	{
		get;
		private set;
	}

	public static int SelfRanking
	{
		get;
		private set;
	}

	/// <summary>
	/// Gold is kept as the raw response string rather than parsed as a number.
	/// </summary>
	public static string SelfGold
	{
		get;
		private set;
	}

	public static int RankingCount
	{
		get;
		private set;
	}

	public static Rankings[] Rankingss
	{
		get;
		private set;
	}

	protected override void process()
	{
		ClassOfYear = GetIntParam();
		LastDate = GetStrParam();
		SelfRanking = GetIntParam();
		SelfGold = GetStrParam();
		RankingCount = GetIntParam();
		// A count of 0 yields an empty array, and each row is one response value split on tabs.
		Rankingss = new Rankings[RankingCount];
		for (int i = 0; i < RankingCount; i++)
		{
			Rankings obj = default(Rankings);
			obj.RankingItem = GetArrayParam("\t");
			Rankingss[i] = obj;
		}
	}
}
