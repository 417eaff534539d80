/*
 * Fetches the ramen values for one shop and parses them into static properties. process reads the
 * slot-opening settings, then a count-prefixed list of ramen items, each carrying its own
 * count-prefixed topping list, then two boss values at the end. Each Get*Param call consumes the
 * next response value, so the nesting and order must match the server's layout.
 */
using UnityEngine;

public class APIOperationGetRamenValue : APIBase
{
	public struct RamenItem
	{
		public string RamenId;

		public int SlotNum;

		public long Sales;

		public long Exp;

		public long SalesBonus;

		public long ExpBonus;

		public int TotalUmasa;

		public string RamenName;

		public int Remain;

		public string SoupId;

		public string SoupCId;

		public string NoodleId;

		public string NoodleCId;

		public int ToppingNum;

		public Topping[] Toppings;
	}

	public struct Topping
	{
		public string ToppingId;

		public string ToppingCId;

		public int Pos;

		public int Angle;

		public int ZRoder;
	}

	/// <summary>
	/// The integer shop id is converted to a string before being sent as a parameter.
	/// </summary>
	public static APIOperationGetRamenValue Exec(APIBase.IAPIBaseEventHandler iHandler, int shop_id)
	{
		return Create<APIOperationGetRamenValue>(iHandler, CreateParams(new string[2] { "shop_id", shop_id.ToString() }));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_ramen_value.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	public static int SlotNum
	{
		get;
		private set;
	}

	public static int SlotOpenLv
	{
		get;
		private set;
	}

	public static int SlotOpenGold
	{
		get;
		private set;
	}

	public static int SlotOpenCoin
	{
		get;
		private set;
	}

	public static int SlotSize
	{
		get;
		private set;
	}

	public static int BossOdds
	{
		get;
		private set;
	}

	public static int BossEscapeTime
	{
		get;
		private set;
	}

	public static RamenItem[] RamenItems
	{
		get;
		private set;
	}

	protected override void process()
	{
		SlotNum = GetIntParam();
		SlotOpenLv = GetIntParam();
		SlotOpenGold = GetIntParam();
		SlotOpenCoin = GetIntParam();
		SlotSize = GetIntParam();
		// The item array is sized by SlotSize, not by SlotNum, which is read separately above.
		RamenItems = new RamenItem[SlotSize];
		for (int i = 0; i < SlotSize; i++)
		{
			RamenItem obj = default(RamenItem);
			obj.RamenId = GetStrParam();
			obj.SlotNum = GetIntParam();
			obj.Sales = GetLongParam();
			obj.Exp = GetLongParam();
			obj.SalesBonus = GetLongParam();
			obj.ExpBonus = GetLongParam();
			obj.TotalUmasa = GetIntParam();
			obj.RamenName = GetStrParam();
			obj.Remain = GetIntParam();
			obj.SoupId = GetStrParam();
			obj.SoupCId = GetStrParam();
			obj.NoodleId = GetStrParam();
			obj.NoodleCId = GetStrParam();
			obj.ToppingNum = GetIntParam();
			// Each topping consumes five values: two ids, a position, an angle and an order value.
			// For example, ToppingNum 2 reads ten values before the next item.
			obj.Toppings = new Topping[obj.ToppingNum];
			for (int j = 0; j < obj.ToppingNum; j++)
			{
				Topping obj2 = default(Topping);
				obj2.ToppingId = GetStrParam();
				obj2.ToppingCId = GetStrParam();
				obj2.Pos = GetIntParam();
				obj2.Angle = GetIntParam();
				obj2.ZRoder = GetIntParam();
				obj.Toppings[j] = obj2;
			}
			RamenItems[i] = obj;
		}
		// The boss values come after all items and toppings, so a wrong nested count misreads
		// them.
		BossOdds = GetIntParam();
		BossEscapeTime = GetIntParam();
	}
}
