/*
 * Sends a player's action in a friend's shop, giving the friend, action type, shop, ramen and
 * slot. It reads back the action type, the gold gained and a list of given items. The results go
 * into static properties, which the next response replaces for every caller.
 */
using UnityEngine;

// =============================================
// OperationActionDirect
// =============================================
public class APIOperationActionDirect : APIBase
{
	// =============================================

	public const int ACTION_EAT = 2;

	public APIOperationActionDirect()
	{
	}

	/// <summary>
	/// API実行: an action in a friend's shop, helping (1) or eating one of its ramen (2)
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APIOperationActionDirect Exec(IAPIBaseEventHandler iHandler, string friend_rid, int action_type, string shop_id, string ramen_id, int slot_no)
	{
		// The key/value pairs are passed as an explicit string array. The friend key comes from
		// the FRIEND_ID_KEY constant, and the three ints are sent as decimal text.
		return Create<APIOperationActionDirect>(iHandler, CreateParams(new string[]{ FRIEND_ID_KEY, friend_rid, "action_type", action_type.ToString(), "shop_id", shop_id, "ramen_id", ramen_id, "slot_no", slot_no.ToString() }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/action_direct.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/* 読み出し専用フィールド */
	public static int		ActionType	{ get; private set; }
	/// <summary>
	/// This is a long, read right after ActionType.
	/// </summary>
	public static long		GetGold		{ get; private set; }
	public static int		ItemNum		{ get; private set; }
	/// <summary>
	/// Sized from ItemNum, so a response with no items leaves an empty array rather than null.
	/// </summary>
	public static Item[]	Items		{ get; private set; }

	/// <summary>
	/// An ingredient given for eating.
	/// </summary>
	public class Item
	{
		/// <summary>
		/// Item is a class, so each array entry is its own object, created in the loop.
		/// </summary>
		public string	TypeId;
		public string	ItemId;
		public int		Num;
		public bool		IsNew;
	}

	protected override void process()
	{
		// The order is action type, gold, item count, then four values for each item: two strings,
		// an int and a bool.
		ActionType = GetIntParam();
		GetGold = GetLongParam();
		ItemNum = GetIntParam();

		Items = new Item[ItemNum];
		for(int l_i=0; l_i<ItemNum; l_i++)
		{
			Item l_item = new Item();
			l_item.TypeId = GetStrParam();
			l_item.ItemId = GetStrParam();
			l_item.Num = GetIntParam();
			l_item.IsNew = GetBoolParam();
			Items[l_i] = l_item;
		}
	}
}
