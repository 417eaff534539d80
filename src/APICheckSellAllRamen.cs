using UnityEngine;

// =============================================
// CheckSellAllRamen
// =============================================
public class APICheckSellAllRamen : APIBase
{
	// =============================================

	public APICheckSellAllRamen()
	{
	}

	/// <summary>
	/// API実行: asks the coin price of selling out a ramen slot at once
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APICheckSellAllRamen Exec(IAPIBaseEventHandler iHandler, string shop_id, int slot_no)
	{
		return Create<APICheckSellAllRamen>(iHandler, CreateParams(new string[]{ "shop_id", shop_id, "slot_no", slot_no.ToString() }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/check_sell_all_ramen.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/* 読み出し専用フィールド */
	public static int		SlotNum		{ get; private set; }
	public static int		Price		{ get; private set; }

	protected override void process()
	{
		SlotNum = GetIntParam();
		Price = GetIntParam();
	}
}
