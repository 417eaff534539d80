/*
 * Sends a shop id and a new name as an encoded request. The shop id and name from the response are
 * kept in static properties, read in that order.
 */
using UnityEngine;

// =============================================
// OperationSetShopName
// =============================================
public class APIOperationSetShopName : APIBase
{
	// =============================================

	public APIOperationSetShopName()
	{
	}

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shopid">shop id</param>
	/// <param name="name">set shop name</param>
	public static APIOperationSetShopName Exec(IAPIBaseEventHandler iHandler, string shopid, string name)
	{
		// The keys are "shopid" and "name", while MultiOmataseAndSell spells its shop key
		// "shop_id"; each Exec uses its keys exactly as written.
		return Create<APIOperationSetShopName>(iHandler, CreateParams(new string[]{ "shopid", shopid, "name", name }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/set_shop_name.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return true;
	}

	/* 読み出し専用フィールド */
	public static string ShopId			{ get; private set; }
	public static string ShopName 		{ get; private set; }
	
	protected override void process()
	{
		// ShopName is read from the response, not copied from the name passed to Exec.
		ShopId = GetStrParam();
		ShopName = GetStrParam();
	}
}
