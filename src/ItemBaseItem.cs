/// <summary>
/// A master item: its text, rarity, prices and shop settings, and the user's holding of it
/// (UserItem, looked up in the user's item list by category and id).
/// </summary>
public class ItemBaseItem : RamenBaseItem
{
	protected string _url;
	protected string _iconURL;
	protected UserItem _userItem;

	public ItemBaseItem()
	{
	}

	// アイテム説明文
	public string Description { get; protected set; }

	// レアリティ
	public int Rarity { get; protected set; }

	// 支払い種別 (ItemStatus.CURRENCY_TYPE, ITEM_CURRENCY_MID)
	public int Currency { get; protected set; }

	public ItemStatus.CURRENCY_TYPE PriceType
	{
		get { return (ItemStatus.CURRENCY_TYPE)Currency; }
	}

	// レア度(星の数)
	public int RareRank
	{
		get { return Rarity; }
	}

	// キンカでの値段
	public int PriceGold { get; protected set; }

	// ラーコインでの値段
	public int PriceCoin { get; protected set; }

	// 売値
	public int SellPrice { get; protected set; }

	// 売却できるか、売却額
	public bool IsSale { get; protected set; }
	public int SalePrice { get; protected set; }

	// ショップに並ぶレベル
	public int LimitLevel { get; protected set; }

	/// <summary>
	/// LimitLevel while the user is below it (the item is locked at that level), else 0.
	/// </summary>
	public int LimitShopLevel
	{
		get {
			if (StatusAccessor.Status.MyStatus.Level < LimitLevel) {
				return LimitLevel;
			}
			return 0;
		}
	}

	// プレゼントできるレベル
	public int PresentLevel { get; protected set; }
	public bool PresentFlag { get; protected set; }

	// ショップで売っているか
	public bool ShopFlag { get; protected set; }

	// 公開日時
	public long PublishDate { get; protected set; }

	// 表示順
	public int DisplayOrder { get; protected set; }

	public virtual string URL
	{
		get { return _url; }
	}

	public virtual string IconURL
	{
		get { return _iconURL; }
	}

	/// <summary>
	/// The user's holding of this item, null when the user has none.
	/// </summary>
	public virtual UserItem UserItem
	{
		get { return _userItem; }
	}

	/// <summary>
	/// The count the user holds, -1 for an item the user has never held; setting it changes the
	/// user's holding.
	/// </summary>
	public int HaveCount
	{
		get {
			if (UserItem == null) {
				return -1;
			}
			return UserItem.HasCount;
		}
		set {
			if (UserItem != null) {
				UserItem.HasCount = value;
			}
		}
	}

	public bool Have
	{
		get { return HaveCount > 0; }
	}

	public bool IsNew
	{
		get { return UserItem != null && UserItem.IsNew; }
	}

	protected T GetUserItem<T>() where T : UserItem
	{
		return StatusAccessor.Status.MyStatus.ItemList.GetItem<T>(ItemCategory, ItemId);
	}
}
