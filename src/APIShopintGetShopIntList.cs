/// <summary>
/// shopint/get_shop_int_list 店舗内装リスト取得
/// </summary>
public class APIShopintGetShopIntList : APIBase
{
	/// <summary>
	/// One interior: its identity and size, four capacity numbers, two bonuses each with a start
	/// and end date, the level and gold price, and a publish date.
	/// </summary>
	public struct ShopIntItem
	{
		public string LayoutId;
		public string Name;
		public string SizeId;
		public int SeatNum;
		public int LaborNum;
		public int MotenashiNum;
		public int TowerNum;
		public int MotenashiBonus;
		/// <summary>
		/// MotenashiBonusStartDate and MotenashiBonusEndDate are longs that bound MotenashiBonus.
		/// </summary>
		public long MotenashiBonusStartDate;
		public long MotenashiBonusEndDate;
		public int TowerBonus;
		/// <summary>
		/// TowerBonus has the same value, start and end layout as the Motenashi bonus.
		/// </summary>
		public long TowerBonusStartDate;
		public long TowerBonusEndDate;
		public int Level;
		public int GoldPrice;
		public long PublishedDate;
	}

	/// <summary>
	/// Static and replaced by each reply, so it holds only the last page fetched.
	/// </summary>
	public static ShopIntItem[] ShopIntItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="pnum">ページ</param>
	public static APIShopintGetShopIntList Exec(IAPIBaseEventHandler iHandler, string shop_id, int pnum)
	{
		return Create<APIShopintGetShopIntList>(iHandler, CreateParams("shop_id", shop_id, "pnum", pnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/shopint/get_shop_int_list.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// A count, then each interior's fields in this order.
	/// </summary>
	protected override void process()
	{
		// Each interior takes 16 reads (3 strings, then ints and longs mixed), so one wrong type
		// here shifts every later value and every later interior; a count of 0 gives an empty
		// list.
		int lCount = GetIntParam();
		ShopIntItems = new ShopIntItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			ShopIntItem lItem = new ShopIntItem();
			lItem.LayoutId = GetStrParam();
			lItem.Name = GetStrParam();
			lItem.SizeId = GetStrParam();
			lItem.SeatNum = GetIntParam();
			lItem.LaborNum = GetIntParam();
			lItem.MotenashiNum = GetIntParam();
			lItem.TowerNum = GetIntParam();
			// The bonus value is read before its two dates, and the tower bonus below follows the
			// same int, long, long order.
			lItem.MotenashiBonus = GetIntParam();
			lItem.MotenashiBonusStartDate = GetLongParam();
			lItem.MotenashiBonusEndDate = GetLongParam();
			lItem.TowerBonus = GetIntParam();
			lItem.TowerBonusStartDate = GetLongParam();
			lItem.TowerBonusEndDate = GetLongParam();
			// Level, price and publish date close each interior, read as int, int, long.
			lItem.Level = GetIntParam();
			lItem.GoldPrice = GetIntParam();
			lItem.PublishedDate = GetLongParam();
			ShopIntItems[i] = lItem;
		}
	}
}
