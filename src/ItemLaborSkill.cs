/*
 * Holds one labor skill master record with a primary and a secondary effect, each made of a skill
 * type, a target and a command string, plus consumption settings. The constructor casts the
 * record's integer codes to the Type and TargetType enums and stores everything through private
 * setters. Only the public InstanceId and laborInstanceId fields can change after construction.
 */
using UnityEngine;

public class ItemLaborSkill : RamenBaseItem
{
    /// <summary>
    /// 対象種別
    /// </summary>
	public enum TargetType
	{
		/// <summary>
		/// Codes are explicit and leave a gap between 10 and 21. Casting an int does not validate
		/// it, so an unlisted code becomes an unnamed TargetType value.
		/// </summary>
		NONE            = 0,
		SELL_PERSENT    = 1,
		SELL_PLUS       = 2,
		CREATE_RAMEN_COUNT = 3,
		SELL_RAMEN_TIME = 4,
		UMASA_PERSENT = 5,
		UMASA_PLUS = 6,
		EXP_PERSENT = 7,
		EXP_PLUS = 8,
        MOTENASHI = 9,
        MOTENASHI_ZENIN = 10,
        EAT_TIME = 21,
        ANGRY_TIME = 22,
        SERVICE_PERSENT = 23,
        DELIVERY_INTERVAL = 24,
        CREATE_SOUP_TIME = 25,
        BOSS_ODDS = 26,
	}

    /// <summary>
    /// Values follow declaration order from 0, so reordering changes which stored code maps to
    /// which type.
    /// </summary>
    public enum Type
    { 
        NONE,
        SELL,
        SPGUEST,
        BATTLE,
        PREFORMANCE,
        MOTENASHI,
    }

    Type _skillType;        // スキル種別
    Type _skillType2;        // スキル種別 サブ
    private string _description;    // 解説
    private string _cmd;    // 内容
    TargetType _target;  // 対象
    TargetType _target2;  // 対象 サブ
    private string _cmd2; // 内容 サブ
    private int _cmdType2; //コマンドタイプ サブ
    private bool _isConsumable;
    private int _consumeType;
    private int _consumeValue;
    /// <summary>
    /// Not set by the constructor, so they stay 0 and null until assigned.
    /// </summary>
    public long InstanceId;
    public string laborInstanceId;

    public ItemLaborSkill(APIMasterspGetLaborSkillMaster.LaborSkillItem item)
        :base()
	{
		this.ItemId = item.ItemId;
		this.ItemName = item.Name;
		this.Description = item.Description;
		this.SkillType = (Type)item.SkillType;
		this.Cmd = item.Cmd;
		this.Target = (TargetType)item.Target;
        this.SkillType2 = (Type)item.SkillType2;
        this.Cmd2 = item.Cmd2;
        this.CmdType2 = item.CmdType2;
        this.Target2 = (TargetType)item.Target2;
        this.IsConsumable = item.IsConsumable;
        this.ConsumeType = item.ConsumeType;
        this.ConsumeValue = item.ConsumeValue;
	}



    public Type SkillType
    {
        get { return _skillType; }
        private set { _skillType = value; }
    }
    public string Description
    {
        get { return _description; }
        private set { _description = value; }
    }
    public string Cmd
    {
        get { return _cmd; }
        private set { _cmd = value; }
    }
    public TargetType Target
    {
        get { return _target; }
        private set { _target = value; }
    }
    public Type SkillType2
    {
        get { return _skillType2; }
        private set { _skillType2 = value; }
    }
    public TargetType Target2
    {
        get { return _target2; }
        private set { _target2 = value; }
    }
    public string Cmd2
    {
        get { return _cmd2; }
        private set { _cmd2 = value; }
    }
    public int CmdType2
    {
        get { return _cmdType2; }
        private set { _cmdType2 = value; }
    }
    public bool IsConsumable
    {
        get { return _isConsumable; }
        private set { _isConsumable = value; }
    }
    public int ConsumeType
    {
        get { return _consumeType; }
        private set { _consumeType = value; }
    }

    public int ConsumeValue
    {
        get { return _consumeValue; }
        private set { _consumeValue = value; }
    }

    
}
