/*
 * Loads one in-progress item, identified by shid, rmid and snum, into static properties: its item
 * fields, soup fields, noodle fields and toppings. Reads are positional and end with ToppingCount
 * and the topping line array. Each topping line is split on commas into six parts, and the last
 * three parts are parsed as integers. The values are replaced on each load.
 */
using System;

//休憩屋ラーメン製造進行中商品のロードAPI

public class APIUramenRamenManage : APIBase
{
	public static string 	ItemId 			{ get; private set; }	//	アイテムＩＤ
	public static string 	ItemName 		{ get; private set; }	//	アイテム名
	public static int 		Price 			{ get; private set; }	//	価格
	public static string 	DonburiId 		{ get; private set; }	//	どんぶりＩＤ
	public static string 	RengeId 		{ get; private set; }	//	レンゲＩＤ
	public static string 	ChopStickId 	{ get; private set; }	//	箸ＩＤ
	public static int 		ItemCount 		{ get; private set; }	//	アイテム数
	public static string 	SoupId 			{ get; private set; }	//	スープＩＤ
	public static string 	SoupSubId 		{ get; private set; }	//	スープサブカテゴリーＩＤ
	public static string 	SoupName 		{ get; private set; }	//	スープ名
	public static int 		SoupCount 		{ get; private set; }	//	スープ個数
	public static string 	NoodleId 		{ get; private set; }	//	麺ＩＤ
	public static string 	NoodleSubId 	{ get; private set; }	//	麺サブカテゴリーＩＤ
	public static string 	NoodleName 		{ get; private set; }	//	麺名
	public static int 		NoodleCount 	{ get; private set; }	//	麺個数
	public static int 		ToppingCount 	{ get; private set; }	//	トッピング数
	public static string[] 	ToppingLines 	{ get; private set; }	//	トッピングライン
	public static Topping[]	Toppings		{ get; private set; }	//	トッピング情報
	
	public APIUramenRamenManage():base()
	{
	}
	
	public static APIUramenRamenManage Exec(APIBase.IAPIBaseEventHandler iHandler, string shid, string rmid, string snum)
	{
		// All three ids are sent as strings under the keys "shid", "rmid" and "snum".
		return APIBase.Create<APIUramenRamenManage>(iHandler, APIBase.CreateParams("shid", shid, "rmid", rmid, "snum", snum));
	}
	
	protected override String GetUrl()
	{
		return URLs.AddHost("/ramen-game/uramen/ramen_manage.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
	
	protected override void process()
	{
		ItemId 			= GetStrParam();
		ItemName 		= GetStrParam();
		Price 			= GetIntParam();
		DonburiId 		= GetStrParam();
		RengeId 		= GetStrParam();
		ChopStickId 	= GetStrParam();
		ItemCount 		= GetIntParam();
		SoupId 			= GetStrParam();
		SoupSubId 		= GetStrParam();
		SoupName 		= GetStrParam();
		SoupCount 		= GetIntParam();
		NoodleId		= GetStrParam();
		NoodleSubId		= GetStrParam();
		NoodleName		= GetStrParam();
		NoodleCount		= GetIntParam();
		ToppingCount 	= GetIntParam();
		// ToppingLines is the last value read, and it is read before the count check.
		ToppingLines	= GetArrayParam("#");
		
		// With ToppingCount 0, Toppings becomes an empty array.
		if(ToppingCount > 0)
		{
			// The array is sized from ToppingLines.Length, and ToppingCount only selects this
			// branch. For example, a count of 1 with three lines still yields three toppings.
			Toppings	= new Topping[ToppingLines.Length];
			for(int i = 0; i < ToppingLines.Length; ++i)
			{
				// A line with fewer than six parts throws on indexing, and non-integer parts 3 to
				// 5 make int.Parse throw. For example, "a,b,c,0,90,2" gives position 0, angle 90
				// and z index 2.
				String[] splits = ToppingLines[i].Split(',');
				
				Topping topping;
				
				topping.ToppingId 			= splits[0];		//	トッピングＩＤ
				topping.ToppingCategoryId 	= splits[1];		//	トッピングカテゴリーＩＤ
				topping.ToppingName 		= splits[2];		//	トッピング名
				topping.ToppingPosition 	= int.Parse(splits[3]);		//	配置座標
				topping.ToppingAngle 		= int.Parse(splits[4]);		//	制限角度
				topping.ToppingZIndex 		= int.Parse(splits[5]);		//	制限Ｚインデックス
				
				Toppings[i] = topping;
			}
		}
		else
		{
			Toppings	= new Topping[0];
		}
	}
	
	/// <summary>
	/// Holds one parsed topping line; its int fields come from parts 3 to 5.
	/// </summary>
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
