/*
 * Asks the game server to sell everything in one ramen slot of a shop for coins, then copies the
 * coin total, gold, experience, level bounds, level and slot count from the reply into static
 * properties. Exec builds the request, the base class sends it, and process fills the properties,
 * so they hold the previous reply until a new one is parsed.
 */
using UnityEngine;

// =============================================
// SellAllRamen
// =============================================
public class APISellAllRamen : APIBase
{
	// =============================================

	public APISellAllRamen()
	{
	}

	/// <summary>
	/// API実行: sells out a ramen slot at once for coins
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APISellAllRamen Exec(IAPIBaseEventHandler iHandler, string shop_id, int slot_no)
	{
		// Keys and values alternate in one string array: shop_id, its value, slot_no, and the slot
		// number as a decimal string.
		return Create<APISellAllRamen>(iHandler, CreateParams(new string[]{ "shop_id", shop_id, "slot_no", slot_no.ToString() }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/sell_all_ramen.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/* 読み出し専用フィールド */
	public static int		TotalRacoin				{ get; private set; }
	public static long		UserGold				{ get; private set; }
	public static long		UserExp					{ get; private set; }
	/// <summary>
	/// The base and next experience bound the current level and pair with UserExp, which is read
	/// just before them.
	/// </summary>
	public static long		UserLevelInfoBaseExp	{ get; private set; }
	public static long		UserLevelInfoNextExp	{ get; private set; }
	public static int		UserLevel				{ get; private set; }
	public static int		SlotNum					{ get; private set; }

	protected override void process()
	{
		// Seven values are read in this order; ints and longs are read with different calls, so
		// each call must match the reply's type at that position.
		TotalRacoin = GetIntParam();
		UserGold = GetLongParam();
		UserExp = GetLongParam();
		UserLevelInfoBaseExp = GetLongParam();
		UserLevelInfoNextExp = GetLongParam();
		UserLevel = GetIntParam();
		SlotNum = GetIntParam();
	}
}
