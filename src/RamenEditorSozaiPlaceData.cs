/// <summary>
/// One topping spot of the ramen being edited: its state, the topping on it, and where, how turned
/// and how far in front that topping sits on the bowl.
/// </summary>
public class RamenEditorSozaiPlaceData
{
	public enum STATUS
	{
		AVAILABE,				// 空き (置ける)
		FILLED,					// トッピングが置かれている
		UNAVAILABLE,			// 使えない
		NEED_TO_BUY_WITH_COIN,	// ラーコインで買うと使える
		LEVELUP_REQUIRED,		// レベルが上がると使える
		COMING_SOON,			// 準備中
	}

	/// <summary>
	/// A new spot is free and on no place of the bowl.
	/// </summary>
	public RamenEditorSozaiPlaceData()
	{
		Status = STATUS.AVAILABE;
		PlaceNumber = -1;
	}

	public STATUS Status { get; set; }

	public UserItemTopping Sozaidataref { get; set; }

	public int Id { get; set; }

	// どんぶりの上の配置場所
	public int PlaceNumber { get; set; }

	// 45度単位の回転
	public int Rotation { get; set; }

	public int ZIndex { get; set; }

	public int NeedLevel { get; private set; }

	public int NeedCoin { get; private set; }

	public void setUnavailable()
	{
		Status = STATUS.UNAVAILABLE;
	}

	/// <summary>
	/// Empties the spot; it stays usable.
	/// </summary>
	public void removePlacementData()
	{
		Status = STATUS.AVAILABE;
		Sozaidataref = null;
		PlaceNumber = -1;
		Rotation = 0;
		ZIndex = 0;
	}

	public void attachPlacementData(int placeNumber, UserItemTopping sozaidata)
	{
		Status = STATUS.FILLED;
		PlaceNumber = placeNumber;
		Sozaidataref = sozaidata;
	}

	public void setNeedToBuyWithCoin(int priceCoin)
	{
		Status = STATUS.NEED_TO_BUY_WITH_COIN;
		NeedCoin = priceCoin;
	}

	public void setLevelUpRequired(int needLevel)
	{
		Status = STATUS.LEVELUP_REQUIRED;
		NeedLevel = needLevel;
	}

	public void setComingSoon()
	{
		Status = STATUS.COMING_SOON;
	}

	/// <summary>
	/// One step of 45 degrees; eight steps come back to the start.
	/// </summary>
	public void addRotate()
	{
		Rotation = (Rotation + 1) % 8;
	}

	/// <summary>
	/// Takes over everything of the other spot but its Id, which is the spot's own index.
	/// </summary>
	public void copyValue(RamenEditorSozaiPlaceData other)
	{
		Status = other.Status;
		Sozaidataref = other.Sozaidataref;
		PlaceNumber = other.PlaceNumber;
		Rotation = other.Rotation;
		ZIndex = other.ZIndex;
		NeedLevel = other.NeedLevel;
		NeedCoin = other.NeedCoin;
	}
}
