using System.Collections.Generic;

/// <summary>
/// delivery/delivery_list 出前エリア一覧取得
/// </summary>
public class APIDeliveryDeliveryList : APIBase
{
	/// <summary>
	/// 注文の食材
	/// </summary>
	public struct FoodItem
	{
		public string ItemId;
	}

	/// <summary>
	/// 有効なスキル
	/// </summary>
	public struct SkillItem
	{
		public int SkillId;
	}

	/// <summary>
	/// 報酬(IsGotten: 獲得済み)
	/// </summary>
	public struct RewardItem
	{
		public string TypeId;
		public string ItemId;
		public int Num;
		public bool IsGotten;
	}

	/// <summary>
	/// One delivery area. Times are in ms; CompletionTime is 0 and TaskLaborID empty while no
	/// staff is out on it.
	/// </summary>
	public class DeliveryItem
	{
		/// <summary>
		/// Normal areas are type 0; the others are special (限定) areas.
		/// </summary>
		public enum DeliveryTypeDef
		{
			Normal = 0,
			Updated = 1,
			Range = 2,		// 期間限定
			Specific = 3,	// 出前できるバイトが決められている
		}

		public string DeliveryId;
		public string MissionName;
		public int DeliveryType;
		// 出前できるバイトの属性(0は制限なし)
		public int Attribute;
		// DeliveryType が Specific のときのバイト
		public string LaborId;
		public int ReleaseLevel;
		public long DeliveryTime;
		public long ExpireDate;
		public bool IsEnable;
		public string ResourceInfo;
		public string OrderText;
		public string Description;
		public string SkillAnnotation;
		public int BonusGauge;
		public string TaskLaborID;
		public long CompletionTime;
		public FoodItem[] Items;
		public SkillItem[] SkillItems;
		public RewardItem[] RewardItems;

		public bool GetIsSpecial()
		{
			return DeliveryType != (int)DeliveryTypeDef.Normal;
		}

		public bool GetIsLevelLock()
		{
			return StatusAccessor.Status.MyStatus.Level < ReleaseLevel;
		}

		/// <summary>
		/// The time left until ExpireDate, in its largest unit.
		/// </summary>
		public string GetLeftTimeStr()
		{
			return SGUtils.getMinimumTimeStringBySeconds((ExpireDate - GetEpochMillsAdjustServer()) / 1000L, true);
		}
	}

	// 出前中のバイト数、同時に出前できるバイト数
	public static int TaskNum { get; private set; }
	public static int ConcurentNum { get; private set; }
	public static DeliveryItem[] DeliveryItems { get; private set; }
	public static DeliveryItem[] DeliveryItemsNormal { get; private set; }
	public static DeliveryItem[] DeliveryItemsSpecial { get; private set; }

	public static APIDeliveryDeliveryList Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIDeliveryDeliveryList>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/delivery/delivery_list.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	public static DeliveryItem GetDeliveryItemById(string iDeliveryId)
	{
		foreach (DeliveryItem lItem in DeliveryItems)
		{
			if (lItem.DeliveryId == iDeliveryId)
			{
				return lItem;
			}
		}
		return null;
	}

	/// <summary>
	/// The areas whose staff is back and waits for the result.
	/// </summary>
	public static int GetDeliveryCompleteCount()
	{
		int lCount = 0;
		long lNow = GetEpochMillsAdjustServer();
		foreach (DeliveryItem lItem in DeliveryItems)
		{
			if (lItem.CompletionTime != 0 && lNow >= lItem.CompletionTime)
			{
				lCount++;
			}
		}
		return lCount;
	}

	/// <summary>
	/// One list of all areas, split here into normal and special ones in the order received.
	/// Each area ends with its food, skill and reward lists, each a count and its items.
	/// </summary>
	protected override void process()
	{
		TaskNum = GetIntParam();
		ConcurentNum = GetIntParam();
		int lCount = GetIntParam();
		DeliveryItems = new DeliveryItem[lCount];
		List<DeliveryItem> lNormal = new List<DeliveryItem>();
		List<DeliveryItem> lSpecial = new List<DeliveryItem>();
		for (int i = 0; i < lCount; i++)
		{
			DeliveryItem lItem = new DeliveryItem();
			lItem.DeliveryId = GetStrParam();
			lItem.MissionName = GetStrParam();
			lItem.DeliveryType = GetIntParam();
			lItem.Attribute = GetIntParam();
			lItem.LaborId = GetStrParam();
			lItem.ReleaseLevel = GetIntParam();
			lItem.DeliveryTime = GetLongParam();
			lItem.ExpireDate = GetLongParam();
			lItem.IsEnable = GetBoolParam();
			lItem.ResourceInfo = GetStrParam();
			lItem.OrderText = GetStrParam();
			lItem.Description = GetStrParam();
			lItem.SkillAnnotation = GetStrParam();
			lItem.BonusGauge = GetIntParam();
			lItem.TaskLaborID = GetStrParam();
			lItem.CompletionTime = GetLongParam();
			lItem.Items = new FoodItem[GetIntParam()];
			for (int j = 0; j < lItem.Items.Length; j++)
			{
				lItem.Items[j].ItemId = GetStrParam();
			}
			lItem.SkillItems = new SkillItem[GetIntParam()];
			for (int j = 0; j < lItem.SkillItems.Length; j++)
			{
				lItem.SkillItems[j].SkillId = GetIntParam();
			}
			lItem.RewardItems = new RewardItem[GetIntParam()];
			for (int j = 0; j < lItem.RewardItems.Length; j++)
			{
				lItem.RewardItems[j].TypeId = GetStrParam();
				lItem.RewardItems[j].ItemId = GetStrParam();
				lItem.RewardItems[j].Num = GetIntParam();
				lItem.RewardItems[j].IsGotten = GetBoolParam();
			}
			DeliveryItems[i] = lItem;
			if (lItem.GetIsSpecial())
			{
				lSpecial.Add(lItem);
			}
			else
			{
				lNormal.Add(lItem);
			}
		}
		DeliveryItemsNormal = lNormal.ToArray();
		DeliveryItemsSpecial = lSpecial.ToArray();
	}
}
