/// <summary>
/// The user's shop: its level and exp, name, popularity, staff count and the interior (layout)
/// in use, as APIOperationGetShopInfo sends them.
/// </summary>
public class ShopStatus
{
	public string ShopID { get; private set; }

	public long Level { get; set; }

	public long Exp { get; set; }

	public long BaseExp { get; set; }

	public long NextExp { get; set; }

	public bool DoLevelUp { get; set; }

	public string ShopName { get; set; }

	// 人気度
	public int Popularity { get; private set; }

	// 店舗内装(レイアウト)
	public string LayoutID { get; private set; }

	public string LayoutName { get; private set; }

	// 雇えるバイトの数
	public int LaborCount { get; private set; }

	/// <summary>
	/// The interior in use, from the master's interior list; null until that list has it.
	/// </summary>
	public ItemShopInterior ShopInterior
	{
		get {
			return StatusAccessor.Status.Master.ShopInteriorList.Find(item => item.ItemId == LayoutID);
		}
	}

	public int SeatCount
	{
		get { return ShopInterior.SeatCount; }
	}

	// 店舗サイズ(0 は出前もバイト設定も出来ない店舗)
	public int ShopSize
	{
		get { return APIBase.ParseInt(ShopInterior.Size); }
	}

	public void SetUp()
	{
		ShopID = APIOperationGetShopInfo.ShopID;
		Level = APIOperationGetShopInfo.ShopLevel;
		Exp = APIOperationGetShopInfo.ShopExp;
		BaseExp = APIOperationGetShopInfo.ShopBaseExp;
		NextExp = APIOperationGetShopInfo.ShopNextExp;
		DoLevelUp = APIOperationGetShopInfo.ShopDoLevelUp;
		ShopName = APIOperationGetShopInfo.ShopName;
		Popularity = APIOperationGetShopInfo.ShopPopularity;
		LayoutID = APIOperationGetShopInfo.ShopLayoutID;
		LayoutName = APIOperationGetShopInfo.ShopLayoutName;
		LaborCount = APIOperationGetShopInfo.LaborCount;
	}

	/// <summary>
	/// After APIShopintChangeShopInt: the shop takes the new interior and its staff count, and
	/// the price is taken from the user's gold.
	/// </summary>
	public void ChangeShopInterior()
	{
		LayoutID = APIShopintChangeShopInt.ItemId;
		LayoutName = APIShopintChangeShopInt.ItemName;
		LaborCount = ShopInterior.MaxLaborCount;
		StatusAccessor.Status.MyStatus.Gold -= APIShopintChangeShopInt.Gold;
	}
}
