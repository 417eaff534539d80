/*
 * Loads one item's rating data, identified by shId, rmId and snum, into static properties. It
 * reads the item ids, six int scores, the soup and noodle ids, and then the toppings. Reads are
 * positional, with ToppingCount and the topping line array last. Each topping line is split on
 * commas into six parts. The values are replaced on each load.
 */
using System;

//休憩屋ラーメンアイテム評価を取得

public class APIUramenRamenRating : APIBase
{
	public static string 	ItemId 			{ get; private set; }	//	アイテムＩＤ
	public static string 	ItemName 		{ get; private set; }	//	アイテム名
	public static int 		Price 			{ get; private set; }	//	価格
	public static string 	DonburiId 		{ get; private set; }	//	どんぶりＩＤ
	public static string 	RengeId 		{ get; private set; }	//	レンゲＩＤ
	public static string 	ChopStickId 	{ get; private set; }	//	箸ＩＤ
	public static int 		Meat 			{ get; private set; }	//	肉
	public static int 		Seafood 		{ get; private set; }	//	魚
	public static int 		Vegetable 		{ get; private set; }	//	野菜
	public static int 		Fat 			{ get; private set; }	//	脂
	public static int 		Rich 			{ get; private set; }	//	濃さ
	public static int 		Punch 			{ get; private set; }	//	インパクト
	public static string 	SoupId 			{ get; private set; }	//	スープＩＤ
	public static string 	SoupName 		{ get; private set; }	//	スープ名
	public static string 	NoodleId 		{ get; private set; }	//	麺ＩＤ
	public static int 		ToppingCount 	{ get; private set; }	//	トッピング数
	public static string[] 	ToppingLines 	{ get; private set; }	//	トッピングライン
	public static Topping[]	Toppings		{ get; private set; }	//	トッピング情報

	public APIUramenRamenRating():base()
	{
	}
	
	public static APIUramenRamenRating Exec(APIBase.IAPIBaseEventHandler iHandler, string shId, string rmId, string snum)
	{
		// The three arguments go out as strings under exactly the keys written here.
		return APIBase.Create<APIUramenRamenRating>(iHandler, APIBase.CreateParams("shId", shId, "rmId", rmId, "snum", snum));
	}
	
	protected override String GetUrl()
	{
   		return URLs.AddHost("/ramen-game/uramen/ramen_rating.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
	
	protected override void process()
	{
		ItemId 			= GetStrParam();
		ItemName		= GetStrParam();
		Price			= GetIntParam();
		DonburiId		= GetStrParam();
		RengeId			= GetStrParam();
		ChopStickId		= GetStrParam();
		// The six scores are consecutive int reads in this order, so reordering these assignments
		// would swap the scores between properties.
		Meat			= GetIntParam();
		Seafood 		= GetIntParam();
		Vegetable 		= GetIntParam();
		Fat 			= GetIntParam();
		Rich 			= GetIntParam();
		Punch 			= GetIntParam();
		SoupId 			= GetStrParam();
		SoupName 		= GetStrParam();
		NoodleId 		= GetStrParam();
		ToppingCount 	= GetIntParam();
		// This is the last read, and it is taken before the count check.
		ToppingLines 	= GetArrayParam("#");
		
		// Toppings is set to an empty array when the count is 0.
		if(ToppingCount > 0)
		{
			// The array is sized from the line count; ToppingCount only decides whether this
			// branch runs.
			Toppings	= new Topping[ToppingLines.Length];
			for(int i = 0; i < ToppingLines.Length; ++i)
			{
				// Each line needs at least six comma-separated parts, with integers in parts 3 to
				// 5. For example, "x,y,z,5,30,1" gives position 5, angle 30 and z index 1.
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
	/// Holds one parsed topping line, in the same six-part layout as the line it came from.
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
