/*
 * Requests the earnings of one shop by id. The processed response fills static properties with the
 * user and shop ids, then today's, this week's, this month's and total earnings, in that order. A
 * later response overwrites them for every reader.
 */
using UnityEngine;

// =============================================
// OperationGetShopSales
// =============================================
public class APIOperationGetShopSales : APIBase
{
	// =============================================

	public APIOperationGetShopSales()
	{
	}

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APIOperationGetShopSales Exec(IAPIBaseEventHandler iHandler, string shopid)
	{
		return Create<APIOperationGetShopSales>(iHandler, CreateParams(new string[]{ "shopid", shopid }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_shop_sales.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/* 読み出し専用フィールド */
	public static string UserID			{ get; private set; }
	public static string ShopID		 	{ get; private set; }
	public static int TodayEarnings 	{ get; private set; }
	public static int WeekEarnings 		{ get; private set; }
	public static int MonthEarnings 	{ get; private set; }
	public static int TotalEarnings 	{ get; private set; }
	
	protected override void process()
	{
		// All four earnings are read as int, whereas Gold in APIOperationGetStatus is read with
		// GetLongParam.
		UserID = GetStrParam();
		ShopID = GetStrParam();
		TodayEarnings = GetIntParam();
		WeekEarnings = GetIntParam();
		MonthEarnings = GetIntParam();
		TotalEarnings = GetIntParam();
	}
}
