/*
 * Reports a sale of several ramen slots of one shop, with boss encounter data, as an encoded
 * request. The response gives user and shop progress, sales and experience, then a variable-length
 * list of slot states, then an encounter flag, user gold and a second experience total. The slot
 * count in the response decides how many three-value slot records are read before the final three
 * values.
 */
using UnityEngine;

// =============================================
// MultiOmataseAndSell
// =============================================
public class APIOperationMultiOmataseAndSell : APIBase
{
	// =============================================

	public APIOperationMultiOmataseAndSell()
	{
	}

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APIOperationMultiOmataseAndSell Exec(IAPIBaseEventHandler iHandler, string shop_id, int[] sell_ids, bool boss_encount, long boss_elapse)
	{
		// sell_ids is joined with "," into one value by CreateMultiValueParams.
		// boss_encount.ToString() yields "True" or "False", and boss_elapse is sent as decimal
		// text.
		return Create<APIOperationMultiOmataseAndSell>(iHandler, CreateParams(new string[]{ "shop_id", shop_id, "sell_ids", CreateMultiValueParams(sell_ids, ","), "boss_encount", boss_encount.ToString(), "boss_elapse", boss_elapse.ToString() }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/multi_omatase_and_sell.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return true;
	}

	/* 読み出し専用フィールド */
	public static int 		UserLevel 	{ get; private set; }
	public static long 		UserExp 	{ get; private set; }
	public static long 		UserBaseExp { get; private set; }
	public static long 		UserNextExp { get; private set; }
	public static bool 		UserLvup 	{ get; private set; }
	public static int 		ShopLevel 	{ get; private set; }
	public static long 		ShopExp 	{ get; private set; }
	public static long 		ShopBaseExp { get; private set; }
	public static long 		ShopNextExp { get; private set; }
	public static bool 		ShopLvup 	{ get; private set; }
	public static long 		Sales	 	{ get; private set; }
	public static long 		Exp 		{ get; private set; }
	public static int		RamenSlotNum{ get; private set; }
	public static bool		IsEncount	{ get; private set; }
	public static long		UserGold	{ get; private set; }
	public static long		UserExp2	{ get; private set; }
	public static RamenSlotItem[] RamenSlotItems { get; private set; }

	public struct RamenSlotItem
	{
		public int 			SlotNum;
		public long 		RamenId;
		public int 			Remain;
	}
	
	protected override void process()
	{
		UserLevel = GetIntParam();
		UserExp = GetLongParam();
		UserBaseExp = GetLongParam();
		UserNextExp = GetLongParam();
		UserLvup = GetBoolParam();
		ShopLevel = GetIntParam();
		ShopExp = GetLongParam();
		ShopBaseExp = GetLongParam();
		ShopNextExp = GetLongParam();
		ShopLvup = GetBoolParam();
		Sales = GetLongParam();
		Exp = GetLongParam();
		RamenSlotNum = GetIntParam();
		
		// RamenSlotNum sizes the array and the loop. Zero gives an empty array, while a negative
		// count makes the allocation throw OverflowException before IsEncount and the rest are
		// read.
		RamenSlotItems = new RamenSlotItem[RamenSlotNum];
		for(int l_i=0; l_i<RamenSlotNum; l_i++)
		{
			RamenSlotItem l_item = new RamenSlotItem();
			// For each slot the order is slot number (int), ramen id (long), then remaining count
			// (int).
			l_item.SlotNum = GetIntParam();
			l_item.RamenId = GetLongParam();
			l_item.Remain = GetIntParam();
			RamenSlotItems[l_i] = l_item;
		}
		
		// These three are read only after every slot record, so they follow the whole slot list in
		// the response.
		IsEncount = GetBoolParam();
		UserGold = GetLongParam();
		UserExp2 = GetLongParam();
	}
}
