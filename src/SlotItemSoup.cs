/*
 * スープ作製アイテムのスロット情報管理
 */
public class SlotItemSoup : SlotItem {
    ItemSoupRecipe soupRecipe_;
    bool isCompleted_ = false;
    long compTime_ = 0L;

	/// <summary>
	/// Makes a blank slot: ItemId stays null, so IsEmpty is true, SoupRecipe returns null and
	/// CompTime stays 0.
	/// </summary>
	public SlotItemSoup(int slotNo) : base(slotNo) {
	}

	public SlotItemSoup(string itemId, string itemCategory, string itemSubCategory, string itemName, long startTime, long makeTime, long leftTime) : base(1) {
		ItemId = itemId;
		this.ItemCategory = itemCategory;
		ItemSubCategory = itemSubCategory;
		ItemName = itemName;
		StartTime = startTime;
		MakeTime = makeTime;
		LeftTime = leftTime;
        // The completion time is fixed at construction as the server-adjusted epoch value from
        // APIBase plus LeftTime, so it does not move as time passes. Example: a clock reading
        // 1,000,000 with LeftTime 60,000 gives 1,060,000.
        compTime_ = APIBase.GetEpochMillsAdjustServer() + LeftTime;
	}

	public SlotItemSoup(APISoupUserSoup.SoupItem item) : base(1) {
		ItemId = item.ItemId;
		this.ItemCategory = item.CategoryId;
		ItemSubCategory = item.SubCategoryId;
		ItemName = item.ItemName;
		SlotNo = item.SlotNo;
		MakeTime = item.MakeTime;
		LeftTime = item.LeftTime;
        compTime_ = APIBase.GetEpochMillsAdjustServer() + LeftTime;
    }

	// 作製開始時間
	public long StartTime { get; private set; }
	// 作製時間
	public long MakeTime { get; private set; }
	// 残り作製時間
	public long LeftTime { get; private set; }
	public long CompTime { get { return compTime_; } }

	public bool IsEmpty {
		get { return string.IsNullOrEmpty(ItemId); }
	}

	public bool IsCompleted {
		// IsCompleted is not derived from CompTime here; callers set it.
		get { return isCompleted_; }
        set { isCompleted_ = value; }
    }

    public ItemSoupRecipe SoupRecipe {
        get {
            // Loaded on first access for a filled slot. A null lookup result is retried on each
            // later access.
            if ((soupRecipe_ == null) && !IsEmpty) {
                soupRecipe_ = StatusAccessor.Status.Master.ItemList.GetItem<ItemSoupRecipe>("1", ItemSubCategory, ItemId);
            }
            return soupRecipe_;
        }
    }

    public override string ToString() {
		string str = "SlotItemSoup\n";
		str += "ItemId : " + this.ItemId + "\n";
		str += "ItemCategory : " + this.ItemCategory + "\n";
		str += "ItemSubCategory : " + this.ItemSubCategory + "\n";
		str += "ItemName : " + this.ItemName + "\n";
		str += "StartTime : " + this.StartTime + "\n";
		str += "MakeTime : " + this.MakeTime + "\n";
		str += "LeftTime : " + this.LeftTime;
		
		return str;
	}
}
