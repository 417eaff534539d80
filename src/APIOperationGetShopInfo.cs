/*
 * Requests one shop's details by id. When the response is processed, the returned values go into
 * static read-only properties: ids, level and experience figures, a level-up flag with the
 * previous level, name, popularity, layout, staff count and map. Because the properties are
 * static, each processed response replaces the values of whichever shop was fetched before.
 */
using UnityEngine;

// =============================================
// OperationGetShopInfo
// =============================================
public class APIOperationGetShopInfo : APIBase
{
	// =============================================

	public APIOperationGetShopInfo()
	{
	}

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shopid">shop id</param>
	public static APIOperationGetShopInfo Exec(IAPIBaseEventHandler iHandler, string shopid)
	{
		// The parameter array alternates key and value; here the single key "shopid" carries the
		// given id.
		return Create<APIOperationGetShopInfo>(iHandler, CreateParams(new string[]{ "shopid", shopid }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_shop_info.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/* 読み出し専用フィールド */
	public static string 	UserID			{ get; private set; }
	public static string 	ShopID			{ get; private set; }
	public static int 		ShopLevel		{ get; private set; }
	public static int 		ShopExp			{ get; private set; }
	public static int 		ShopBaseExp		{ get; private set; }
	public static int 		ShopNextExp		{ get; private set; }
	public static bool 		ShopDoLevelUp	{ get; private set; }
	public static int 		ShopOldLevel	{ get; private set; }
	public static string 	ShopName		{ get; private set; }
	public static int 		ShopPopularity	{ get; private set; }
	public static string 	ShopLayoutID	{ get; private set; }
	public static string 	ShopLayoutName	{ get; private set; }
	public static int 		LaborCount		{ get; private set; }
	public static string 	ShopMap			{ get; private set; }
	
	protected override void process()
	{
		// No Get call names a field, so each property gets its value only by its position in this
		// sequence. Adding, removing or reordering a line shifts every value after it.
		UserID = GetStrParam();
		ShopID = GetStrParam();
		ShopLevel = GetIntParam();
		ShopExp = GetIntParam();
		ShopBaseExp = GetIntParam();
		ShopNextExp = GetIntParam();
		ShopDoLevelUp = GetBoolParam();
		ShopOldLevel = GetIntParam();
		ShopName = GetStrParam();
		ShopPopularity = GetIntParam();
		ShopLayoutID = GetStrParam();
		ShopLayoutName = GetStrParam();
		LaborCount = GetIntParam();
		ShopMap = GetStrParam();
	}
}
