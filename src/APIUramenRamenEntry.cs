/*
 * Submits a ramen entry built from the Exec arguments and reads the stored item back into static
 * properties. The response is read by position: item fields, then a topping count and a topping
 * line array, then TrainingFlag last. Each topping line is split on commas into six parts, and the
 * last three parts are parsed as integers. Every load overwrites the shared static values.
 */
using System;

//休憩屋ラーメン商品登録API

public class APIUramenRamenEntry : APIBase
{
	public static string 	ItemId 			{ get; private set; }	//	アイテムＩＤ
	public static int 		SlotNo 			{ get; private set; }	//	スロット番号
	public static string 	ItemName 		{ get; private set; }	//	アイテム名
	public static int 		Count 			{ get; private set; }	//	個数
	public static int 		Price 			{ get; private set; }	//	価格
	public static string 	Taste 			{ get; private set; }	//	味
	public static string 	SoupId 			{ get; private set; }	//	スープＩＤ
	public static string 	DonburiId 		{ get; private set; }	//	どんぶりＩＤ
	public static string 	RengeId 		{ get; private set; }	//	レンゲＩＤ
	public static string 	ChopStickId 	{ get; private set; }	//	箸ＩＤ
	public static string 	NoodleId 		{ get; private set; }	//	麺ＩＤ
	public static string 	NoodleSubCategoryId { get; private set; }//	麺サブカテゴリーＩＤ
	public static int 		ToppingCount 	{ get; private set; }	//	トッピング数
	public static string[] 	ToppingLines 	{ get; private set; }	//	トッピングライン
	public static Topping[]	Toppings		{ get; private set; }	//	トッピング情報

	public static bool 		TrainingFlag	{ get; private set; }	//	修業家フラグ

	public APIUramenRamenEntry():base()
	{
	}

	public static APIUramenRamenEntry Exec(APIBase.IAPIBaseEventHandler iHandler, 
										   string shId, 
										   string raId, 
										   string fname, 
										   string rname,
										   string snum,
										   string soup,
										   bool ow,
										   string nId,
										   int num,
										   int mea, 
										   int sea, 
										   int veg, 
										   int fat, 
										   int ric, 
										   int pun, 
										   int pri, 
										   string top
										  )
	{
		// Each argument goes out under its own short key. bool and int arguments are sent through
		// ToString, so ow becomes "True" or "False" and num 5 becomes "5".
		return APIBase.Create<APIUramenRamenEntry>( iHandler, 
													APIBase.CreateParams(
															"shid",	shId,
															"raid", raId,
															"fname", fname, 
															"rname", rname,
															"snum",	snum, 
															"soup",	soup, 
															"ow", 	ow.ToString(), 
															"nid",	nId, 
															"num",	num.ToString(),
															"mea",	mea.ToString(), 
															"sea",	sea.ToString(), 
															"veg",	veg.ToString(),
															"fat",	fat.ToString(),
															"ric",	ric.ToString(),
															"pun",	pun.ToString(), 
															"pri",	pri.ToString(),
															"top",	top
												  			)
												 );
	}
	
	protected override String GetUrl()
	{
		return URLs.AddHost("/ramen-game/uramen/ramen_entry.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		ItemId 		= GetStrParam();
		SlotNo 		= GetIntParam();
		ItemName	= GetStrParam();
		Count 		= GetIntParam();
		Price 		= GetIntParam();
		Taste 		= GetStrParam();
		SoupId 		= GetStrParam();
		DonburiId 	= GetStrParam();
		RengeId 	= GetStrParam();
		ChopStickId	= GetStrParam();
		NoodleId 	= GetStrParam();
		NoodleSubCategoryId = GetStrParam();
		ToppingCount = GetIntParam();
		// ToppingLines is read before the count check and regardless of its result, so
		// TrainingFlag is always the read that follows it.
		ToppingLines = GetArrayParam("#");
		
		// When ToppingCount is 0, Toppings becomes an empty array.
		if(ToppingCount > 0)
		{
			// The array is sized from ToppingLines.Length, not from ToppingCount; the count only
			// decides whether any lines are parsed.
			Toppings	= new Topping[ToppingLines.Length];
			for(int i = 0; i < ToppingLines.Length; ++i)
			{
				// Each line needs at least six comma-separated parts, or indexing splits throws,
				// and parts 3 to 5 must be integers or int.Parse throws. For example,
				// "t1,c2,name,10,45,3" gives ids "t1" and "c2", name "name", position 10, angle 45
				// and z index 3.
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
		
		// TrainingFlag is the final value and is read after the toppings in both branches.
		TrainingFlag 	= GetBoolParam();
	}
	
	/// <summary>
	/// Holds one parsed topping line; the three int fields come from int.Parse of parts 3 to 5.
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
