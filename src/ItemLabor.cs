/*
 * Represents a part-time worker, built in one of three ways. It can come from a master record, or
 * from an owned worker instance whose remaining fields are filled from the master item under
 * category "6" and the matching LaborAbility entry. The skill-aware constructor also appends the
 * instance's own skill IDs after the master skills, and scales Ability by any passive-skill
 * percentage listed for the same instance. The Opt setter parses a comma-separated key:value
 * string into the scale and offset values, and the UserItem, LaborAbility and IconURL getters look
 * their value up once and cache it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class ItemLabor : ItemBaseItem
{
    private bool _isWork = false;	// バイト中のアイテムか
    private string[] _skills; // スキルリスト
    private string _opt; // オプション
    /// <summary>
    /// These defaults hold until Opt supplies a scale or offset; keys missing from a later Opt
    /// value keep their previous numbers.
    /// </summary>
    private float _scale = 1.0f;
    private float _offsetX = 0.0f;
    private float _offsetY = 0.0f;
    private string[] _sameNGCharIDs;
    private long _supStartDate;
    private long _supEndDate;
    public int orderId;
    
    public string InstanceId;
    public long exp;
    public long baseExp;
    public long nextExp;
    public int level;
    public bool isMaxLevel;
    public int expGain;
    public int maxLevel;
    public bool IsEvolvable;
    public bool IsWorkable;
    public int Attribute;
    public int Status;

    /// <summary>
    /// Filled only by the skill-aware constructor; the other constructors leave it empty.
    /// </summary>
    public List<SkillItem> cSkillList = new List<SkillItem>();

    private ItemLaborAbility laborAbility_;
    
    /// <summary>
	/// コンストラクタ(マスタ情報から生成)
	/// </summary>
	/// <param name="item">バイトマスタの1件分の内容</param>
    public ItemLabor(APIMasterspGetLaborMaster.LaborItem item)
        : base()
    {
        //ID
        ItemId = item.ItemId;
        //アイテム種別
        ItemCategory = item.TypeId;
        //アイテム種別サブ
        ItemSubCategory = "0";
        //アイテム名
        ItemName = item.ItemName;
        //アイテム説明文
        Description = item.Description;
        //バイトの給与
        Ability = item.Ability;
        //バイトの御持成し度
        Motenashi = item.Motenashi;
        //レアリティ
        Rarity = item.Rarity;

        // 値段回り
        Currency = item.PriceType;
        PriceGold = item.GoldPrice;
        PriceCoin = item.CoinPrice;
        LimitLevel = item.Level;
        SupStartDate = item.SupStartDate;
        SupEndDate = item.SupEndDate;
        PublishDate = item.PublishDate;

        // 同人キャラ、NGスキル
        _sameNGCharIDs = new string[item.SameCharIds.Length];
        // Copies element by element into a new array, so the instance does not share its array
        // with the source record.
        for (int i = 0, length = item.SameCharIds.Length; i < length; ++i)
        {
            this._sameNGCharIDs[i] = item.SameCharIds[i];
        }
        this.Skills = new string[item.Skills.Length];
        for (int i = 0, length = item.Skills.Length; i < length; ++i)
        {
            this.Skills[i] = item.Skills[i];
        }
        // オプションコマンド
        this.Opt = item.Opt;
    }

    public ItemLabor(APILaborAllLaborInfo.LaborItem item)
        : base()
    {
        // The master item for this labor ID must already be loaded, because its fields are read
        // directly below.
        ItemLabor master = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", item.LaborId);
        // List.Find returns the first entry with this LaborId or null; when null, expGain and
        // maxLevel stay 0.
        ItemLaborAbility masterAbility = StatusAccessor.Status.Master.LaborAbilityList.Find(
            delegate(ItemLaborAbility itemAbility)
            {
                return item.LaborId == itemAbility.LaborId;
            });

        InstanceId = item.InstanceId;

        ItemId = item.LaborId;
        ItemCategory = master.ItemCategory;
        ItemSubCategory = "0";

        ItemName = master.ItemName;
        Description = master.Description;
        // Ability and Motenashi come from the owned instance, while name, rarity and dates come
        // from the master item.
        Ability = item.Service;
        Motenashi = item.Motenashi;
        Rarity = master.Rarity;

        SupStartDate = master.SupStartDate;
        SupEndDate =  master.SupEndDate;

        exp = item.Exp;
        baseExp = item.BaseExp;
        nextExp = item.NextExp;
        level = item.Level;
        isMaxLevel = item.IsMaxLevel;

        if (masterAbility != null)
        {
            expGain = masterAbility.ExpGain;
            maxLevel = masterAbility.MaxLevel;
        }

        IsEvolvable = item.IsEvolvable;
        IsWorkable = item.IsWorkable;
        Attribute = item.Attribute;

        DisplayOrder = master.DisplayOrder;
        Status = item.Status;

        // 同人キャラ、NGスキル
        _sameNGCharIDs = new string[master.SameCharIds.Length];
        for (int i = 0, length = master.SameCharIds.Length; i < length; ++i)
        {
            this._sameNGCharIDs[i] = master.SameCharIds[i];
        }
        this.Skills = new string[master.Skills.Length];
        for (int i = 0, length = master.Skills.Length; i < length; ++i)
        {
            this.Skills[i] = master.Skills[i];
        }
        // オプションコマンド
        this.Opt = master.Opt;
    }
    
    public ItemLabor(APILaborAllLaborInfoWithSkill.LaborItem item)
        : base()
    {
        ItemLabor master = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", item.LaborId);
        ItemLaborAbility masterAbility = StatusAccessor.Status.Master.LaborAbilityList.Find(
            delegate(ItemLaborAbility itemAbility)
            {
                return item.LaborId == itemAbility.LaborId;
            });

        InstanceId = item.InstanceId;

        ItemId = item.LaborId;
        ItemCategory = master.ItemCategory;
        ItemSubCategory = "0";

        ItemName = master.ItemName;
        Description = master.Description;
        Ability = item.Service;
        Motenashi = item.Motenashi;
        Rarity = master.Rarity;

        SupStartDate = master.SupStartDate;
        SupEndDate = master.SupEndDate;

        exp = item.Exp;
        baseExp = item.BaseExp;
        nextExp = item.NextExp;
        level = item.Level;
        isMaxLevel = item.IsMaxLevel;

        if (masterAbility != null)
        {
            expGain = masterAbility.ExpGain;
            maxLevel = masterAbility.MaxLevel;
        }

        IsEvolvable = item.IsEvolvable;
        IsWorkable = item.IsWorkable;
        Attribute = item.Attribute;

        DisplayOrder = master.DisplayOrder;
        Status = item.Status;

        // 同人キャラ、NGスキル
        _sameNGCharIDs = new string[master.SameCharIds.Length];
        for (int i = 0, length = master.SameCharIds.Length; i < length; ++i)
        {
            this._sameNGCharIDs[i] = master.SameCharIds[i];
        }
        // count is the shared write position, so master skills fill the first slots and instance
        // skill IDs follow them. The array is sized for both parts together.
        int count = 0;
        this.Skills = new string[master.Skills.Length + item.SkillItems.Length];
        for (int i = 0, length = master.Skills.Length; i < length; ++i)
        {
            this.Skills[count] = master.Skills[i];
            count++;
        }
        for (int i = 0; i < item.SkillItems.Length; i++)
        {
            this.Skills[count] = item.SkillItems[i].SkillId;
            // Each instance skill is also kept as a SkillItem, so its consume type, remaining
            // count and end date stay available alongside the plain ID in Skills.
            SkillItem tempskill = new SkillItem(item.SkillItems[i].SkillId, item.SkillItems[i].ConsumeType, item.SkillItems[i].RemainCount, item.SkillItems[i].EndDate, item.SkillItems[i].InstanceId);
            this.cSkillList.Add(tempskill);
            count++;
        }
        // オプションコマンド
        this.Opt = master.Opt;

        //成果のup計算
        for (int i = 0; i < APILaborGetPassiveSkillStatus.SkillItems.Length; ++i)
        {
            // Every passive entry for this instance with a non-zero Ability multiplies the value
            // in turn, so several entries compound. Example: 200 with 25 gives 250; 101 with 50
            // gives 151.5, truncated to 151 by the int cast.
            if (APILaborGetPassiveSkillStatus.SkillItems[i].InstanceId == this.InstanceId)
            {
                if (APILaborGetPassiveSkillStatus.SkillItems[i].Ability != 0)
                {
                    this.Ability = (int)(this.Ability * (1 + (APILaborGetPassiveSkillStatus.SkillItems[i].Ability / 100f)));
                }
            }
        }
    }

    /// <summary>
    /// Per-instance skill data as received from the server; it is stored in cSkillList by the
    /// skill-aware constructor.
    /// </summary>
    public class SkillItem
    {
        public long InstanceId;
        public string SkillId;
        public int ConsumeType;
        public int RemainCount;
        public long EndDate;
        public SkillItem(string id, int type, int count, long end , long instanceId)
        {
            SkillId = id;
            ConsumeType = type;
            RemainCount = count;
            EndDate = end;
            InstanceId = instanceId;
        }
    }

    // ユーザーアイテム
    public override UserItem UserItem
    {
        get
        {
            // Looked up once; a null result is retried on the next read.
            if (_userItem == null)
            {
                _userItem = GetUserItem<UserItemLabor>();
            }

            return _userItem;
        }
    }

    // バイトの給与量
    public int Ability { get; private set; }

    // バイトのおもてなし度
    public int Motenashi { get; private set; }


    // ---- バイトパフォーマンス ----
    public ItemLaborAbility LaborAbility
    {
        get
        {
            // Caches the first ability entry whose LaborId equals ItemId; if none exists, the
            // search runs again on every read.
            if (laborAbility_ == null)
            {
                laborAbility_ = StatusAccessor.Status.Master.LaborAbilityList.Find(
                        delegate(ItemLaborAbility itemAbility)
                        {
                            return this.ItemId == itemAbility.LaborId;
                        });
            }

            return laborAbility_;
        }
    }
    /// <summary>
    /// Returns Ability unchanged, including any passive-skill scaling applied in the constructor.
    /// </summary>
    public int Performance
    {
        get
        {
            return Ability;
        }
    }

    // ---- バイト中かどうか ----
    public bool IsWork
    {
        get
        {
            return _isWork;
        }
        private set
        {
            _isWork = value;
        }
    }

    public string[] SameCharIds
    {
        get { return _sameNGCharIDs; }
    }
    
    public string[] Skills
    {
        get { return _skills; }
        private set { _skills = value; }
    }

    public string Opt
    {
        get { return _opt; }
        // Parses only when the new value differs from the current one and the current one is not
        // the empty string; the first assignment passes because _opt starts as null. Example:
        // "scale:1.5,offsetx:-10" sets Scale to 1.5 and OffsetX to -10, and leaves OffsetY as it
        // was.
        private set 
        {
            // 値が変わった場合のみ解析する(, 区切り)
            if (_opt != value && _opt != string.Empty)
            {
                _opt = value;
                string[] temp = _opt.Split(',');
                for (int i = 0, length = temp.Length; i < length; ++i)
                {
                    string[] param = temp[i].Split(':');
                    // Parts without a colon are skipped, and anything after a second colon is
                    // ignored.
                    if (param.Length >= 2)
                    {
                        switch (param[0])
                        {
                            case "scale":
                                // The invariant culture makes "." the decimal separator whatever
                                // the device locale; a non-numeric value makes float.Parse throw
                                // FormatException.
                                _scale = float.Parse(param[1], CultureInfo.InvariantCulture);
                                break;
                            case "offsetx":
                                _offsetX = float.Parse(param[1], CultureInfo.InvariantCulture);
                                break;
                            case "offsety":
                                _offsetY = float.Parse(param[1], CultureInfo.InvariantCulture);
                                break;
                            default:
                                // Unrecognised keys are only logged, so they do not stop the
                                // remaining pairs from being parsed.
                                NetLog.Log.d("Unknown Option");
                                break;
                        }
                    }
                }
            }
        }
    }

    public float Scale
    {
        get { return _scale; }
    }

    public float OffsetX
    {
        get { return _offsetX; }
    }

    public float OffsetY
    {
        get { return _offsetY; }
    }

	public long SupStartDate
	{
		get { return _supStartDate; }
		private set { _supStartDate = value; }
	}

	public long SupEndDate
	{
		get { return _supEndDate; }
		private set { _supEndDate = value; }
	}
    
    // ---- バイトアイコン ----
    public override string IconURL
    {
        get
        {
            // Built once from Id under the item icon path and cached in the inherited field.
            if (string.IsNullOrEmpty(_iconURL))
            {
                string iconPath = "imagedata/icon/item/6/";

                this._iconURL = URLs.ResURL + iconPath + this.Id + ".png";
            }

            return _iconURL;
        }
    }

	/// <summary>
	/// Gives outside code a way to overwrite Motenashi, whose setter is otherwise private.
	/// </summary>
	public void SetMotenashi(int motenashi)
	{
		this.Motenashi = motenashi;
	}
}
