/*
 * Requests sales totals with no parameters, then reads a user id and four earnings figures in
 * order into static properties.
 */
using UnityEngine;

public class APIOperationGetSales : APIBase
{
	public static APIOperationGetSales Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIOperationGetSales>(iHandler, CreateParams(new string[0]));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_sales.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	public static string UserID
	{
		get;
		private set;
	}

	public static int TodayEarnings
	{
		get;
		private set;
	}

	public static int WeekEarnings
	{
		get;
		private set;
	}

	public static int MonthEarnings
	{
		get;
		private set;
	}

	public static int TotalEarnings
	{
		get;
		private set;
	}

	/// <summary>
	/// The earnings are read as int values, unlike the long gold values in the ranking replies.
	/// </summary>
	protected override void process()
	{
		UserID = GetStrParam();
		TodayEarnings = GetIntParam();
		WeekEarnings = GetIntParam();
		MonthEarnings = GetIntParam();
		TotalEarnings = GetIntParam();
	}
}
