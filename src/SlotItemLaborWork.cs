/*
 * Builds one worker slot entry from several API record shapes, from a friend's shop record, or
 * from an existing ItemLabor. Each constructor copies the stats its record carries and leaves the
 * rest at default. Three constructors read skill ids from the master ItemLabor; some also build
 * cSkillList, and one raises Service by passive skills. Labor lazily loads the master entry, which
 * Speed turns into a multiplier.
 */
using System.Collections.Generic;

public class SlotItemLaborWork : SlotItem {
	ItemLabor labor_;

	public SlotItemLaborWork(int slotNo, string itemId) : base(slotNo) {
		ItemId = itemId;
	}

	public SlotItemLaborWork(int slotNo, string itemId, string instanceId) : base(slotNo) {
		ItemId = itemId;
		InstanceId = instanceId;
	}
		
	public SlotItemLaborWork(int slotNo, APILaborWorkerInfo.LaborItem item) : base(slotNo) {
		ItemId = item.LaborId;
		InstanceId = item.InstanceId;
		this.Level = item.Level;
		this.Service = item.Service;
		this.Motenashi = item.Motenashi;
		this.Guts = item.Guts;
		this.Delivery = item.Delivery;

		// The master lookup result is used without a check, so the labor id must exist in the
		// master data. Its Skills array is copied element by element.
		ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", item.LaborId);
		Skills = new string[labor.Skills.Length];
		for (int i = 0, n = labor.Skills.Length; i < n; i++) {
            Skills [i] = labor.Skills [i];
		}
	}
	
	public SlotItemLaborWork(int slotNo, APILaborWorkerInfoAll.LaborItem item) : base(slotNo) {
		ItemId = item.LaborId;
		InstanceId = item.InstanceId;
		this.Level = item.Level;
		this.Service = item.Service;
		this.Motenashi = item.Motenashi;
		this.Guts = item.Guts;
		this.Delivery = item.Delivery;

		ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", item.LaborId);
		Skills = new string[labor.Skills.Length];
		for (int i = 0, n = labor.Skills.Length; i < n; i++) {
			Skills [i] = labor.Skills [i];
		}

		cSkillList = new List<ItemLabor.SkillItem>();

		for(int i = 0; i < item.SkillItems.Length; i ++)
		{
			ItemLabor.SkillItem skillitem_ = new ItemLabor.SkillItem(item.SkillItems[i].SkillId,
			                                  item.SkillItems[i].ConsumeType,
			                                  item.SkillItems[i].RemainCount,
			                                  item.SkillItems[i].EndDate,
											  item.SkillItems[i].InstanceId);
			
			cSkillList.Add(skillitem_);
		}

		// Each passive entry with this InstanceId and a non-zero Ability raises Service by that
		// percent, truncated, and matches compound. Example: Service 200 with Ability 15 gives
		// 230, and a second 15 gives 230 + 34 = 264.
		for(int i = 0; i < APILaborGetPassiveSkillStatus.SkillItems.Length; i ++)
		{
			if(APILaborGetPassiveSkillStatus.SkillItems[i].InstanceId == InstanceId && APILaborGetPassiveSkillStatus.SkillItems[i].Ability != 0)
			{
				Service = Service + (int)(Service * (APILaborGetPassiveSkillStatus.SkillItems[i].Ability / 100f));
			}
		}
	}

	/// <summary>
	/// A friend's record supplies only the id and Service; InstanceId, Level, skills and the other
	/// stats stay at their defaults.
	/// </summary>
	public SlotItemLaborWork(int slotNo, APIOperationGetFriendShopDirect.LaborWork laborWork) : base(slotNo) {
        ItemId = laborWork.LaborId;
		Service = laborWork.Service;
	}
	
	public SlotItemLaborWork(int slotNo, ItemLabor item) : base(slotNo) {
        ItemId = item.ItemId;
        InstanceId = item.InstanceId;
        Level = item.level;
        Service = item.Ability;
        Motenashi = item.Motenashi;

        // Skill.
        if (item.Skills.Length > 0) {
            Skills = new string[item.Skills.Length];
            // Skills then refers to item.Skills itself, so the two share one array. When item has
            // no skills, Skills stays null.
            Skills = item.Skills;
        }

        cSkillList = new List<ItemLabor.SkillItem>();
        for (int i = 0; i < item.cSkillList.Count; i ++)
        {
			cSkillList.Add(item.cSkillList[i]);
        }
	}

	public SlotItemLaborWork(int slotNo, APILaborAllLaborInfoWithSkill.LaborItem item) : base(slotNo) {
		ItemId = item.LaborId;
		InstanceId = item.InstanceId;
		this.Level = item.Level;
		this.Service = item.Service;
		this.Motenashi = item.Motenashi;
		this.Guts = item.Guts;
		this.Delivery = item.Delivery;
		ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", item.LaborId);
		Skills = new string[labor.Skills.Length];
		for (int i = 0, n = labor.Skills.Length; i < n; i++) {
            Skills [i] = labor.Skills [i];
		}

		cSkillList = new List<ItemLabor.SkillItem>();
		
		for(int i = 0; i < item.SkillItems.Length; i ++)
		{
			ItemLabor.SkillItem skillitem_ = new ItemLabor.SkillItem(item.SkillItems[i].SkillId,
			                                                         item.SkillItems[i].ConsumeType,
			                                                         item.SkillItems[i].RemainCount,
			                                                         item.SkillItems[i].EndDate,
			                                                         item.SkillItems[i].InstanceId);
			
			cSkillList.Add(skillitem_);
		}
	}

	// ワーカー ID.
	public string InstanceId { get; private set; }
	// ワーカーレベル
	public int Level { get; private set; }
    // ワーカーの技術力
    public int Service { get; private set; }
	// ワーカーのもてなし力
	public int Motenashi { get; private set; }
	// ワーカーのきもったま力
	public int Guts { get; private set; }
	public int Delivery { get; private set; }

	// ワーカーのスキル.
	public string[] Skills { get; private set; }

	public List<ItemLabor.SkillItem> cSkillList{ get; private set; }

    public ItemLabor Labor {
        get {
            // The lookup repeats on each access while it yields null, since only a non-null result
            // is cached.
            if (labor_ == null) {
                labor_ = StatusAccessor.Status.Master.ItemList.GetItem<ItemLabor>("6", "0", ItemId);
            }
            return labor_;
        }
    }

    public float Speed {
        get {
            if ((Labor != null) && (Labor.LaborAbility != null)) {
                // Scales 1.2 by the master Service relative to 100, in steps of 500. Service 150
                // gives (1 + 50/500) × 1.2 = 1.32 and Service 100 gives 1.2. A missing master
                // entry also gives 1.2.
                return ((1.0f + ((Labor.LaborAbility.Service - 100.0f) / 500.0f)) * 1.2f);
            }
            return 1.2f;
        }
    }
    /// <summary>
    /// Overwrites the three stats directly; no passive bonus is reapplied.
    /// </summary>
    public void UpdateLaborSlot(int level, int motenashi, int service) {
        Level = level;
        Motenashi = motenashi;
        Service = service;
    }
}
