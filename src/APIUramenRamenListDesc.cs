/*
 * Loads shop-level values and a counted list of items into static properties. Each item carries a
 * topping count, a line array read with "#", and six comma-separated parts per line. process reads
 * by position, and each item record ends with Exp, which is read after that item's toppings. The
 * results are replaced on each load.
 */
using System;

//休憩屋ラーメン商品リストデスクAPI

public class APIUramenRamenListDesc : APIBase
{
	public static int 		SlotCount 		{ get; private set; }	//	スロットカウント
	public static int 		ShopLevel 		{ get; private set; }	//	店舗レベル
	public static int 		Gold 			{ get; private set; }	//	所持金
	public static int 		Coin 			{ get; private set; }	//	所持コイン
	public static int 		ItemCount 		{ get; private set; }	//	アイテム数
	public static Item[] 	Items			{ get; private set; }	//	アイテム
	
	public APIUramenRamenListDesc():base()
	{
	}
	
	public static APIUramenRamenListDesc Exec(APIBase.IAPIBaseEventHandler iHandler, string shid)
	{
		return APIBase.Create<APIUramenRamenListDesc>(iHandler, APIBase.CreateParams("shid", shid));
	}

	protected override String GetUrl()
	{
		return URLs.AddHost("/ramen-game/uramen/ramen_list_desc.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		SlotCount 	= GetIntParam();
		ShopLevel 	= GetIntParam();
		Gold 		= GetIntParam();
		Coin 		= GetIntParam();
		ItemCount 	= GetIntParam();
		
		// Items.Length equals ItemCount, and with 0 no item fields are read.
		Items 		= new Item[ItemCount];
		
		for(int i = 0; i < ItemCount; ++i)
		{
			// new Item() zeroes every field, which lets the struct be stored even when the topping
			// branch is skipped. In that case Toppings stays null rather than becoming an empty
			// array.
			Item item = new Item();
			
			item.ItemId 				= GetStrParam();
			item.SlotNo 				= GetIntParam();
			item.ItemName 				= GetStrParam();
			item.Count 					= GetIntParam();
			item.Price 					= GetIntParam();
			item.Taste 					= GetStrParam();
			item.SoupId 				= GetStrParam();
			item.DonburiId 				= GetStrParam();
			item.RengeId 				= GetStrParam();
			item.ChopstickId 			= GetStrParam();
			item.NoodleId 				= GetStrParam();
			item.NoodleSubCategoryId 	= GetStrParam();
			item.ToppingCount 			= GetIntParam();
			// The lines are read for every item whatever ToppingCount is, so Exp below is always
			// the value right after them.
			item.ToppingLines 			= GetArrayParam("#");

			if(item.ToppingCount > 0)
			{
				// The array is sized from the line count, not from ToppingCount. Each line must
				// split into at least six parts, with integers in parts 3 to 5.
				item.Toppings			= new Topping[item.ToppingLines.Length];
	
				for(int x = 0; x < item.ToppingLines.Length; ++x)
				{
					String[] splits = item.ToppingLines[x].Split(',');
					
					Topping topping;
					
					topping.ToppingId 			= splits[0];
					topping.ToppingCategoryId	= splits[1];
					topping.ToppingName 		= splits[2];
					topping.ToppingPosition 	= int.Parse(splits[3]);
					topping.ToppingAngle 		= int.Parse(splits[4]);
					topping.ToppingZIndex 		= int.Parse(splits[5]);
					
					item.Toppings[x] = topping;
				}
			}
			
			// For example, ItemCount 2 reads the first item's fields, toppings and Exp before the
			// second item's ItemId.
			item.Exp = GetIntParam();
			
			Items[i] = item;
		}
	}

	public struct Item
	{
		public string 	ItemId;
		public int 		SlotNo;
		public string 	ItemName;
		public int 		Count;
		public int 		Price;
		public string 	Taste;
		public string 	SoupId;
		public string 	DonburiId;
		public string 	RengeId;
		public string 	ChopstickId;
		public string 	NoodleId;
		public string 	NoodleSubCategoryId;
		public int 		ToppingCount;
		public string[] ToppingLines;
		public Topping[] Toppings;

		public int		Exp;
	}
	
	public struct Topping
	{
		public string	ToppingId;
		public string	ToppingCategoryId;
		public string	ToppingName;
		public int		ToppingPosition;
		public int		ToppingAngle;
		public int		ToppingZIndex;
	}
}
