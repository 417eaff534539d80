/// <summary>
/// labor/all_labor_info_with_skill 所持バイト全員の取得(習得スキル付き)
/// </summary>
public class APILaborAllLaborInfoWithSkill : APIBase
{
	/// <summary>
	/// The same fields as APILaborAllLaborInfo.LaborItem plus Guts, Delivery and the learned
	/// skills; the skill type is APILaborWorkerInfoAll.SkillItem.
	/// </summary>
	public struct LaborItem
	{
		public string LaborId;
		public string InstanceId;
		public int Level;
		public int Service;
		public int Motenashi;
		public int Guts;
		public int Delivery;
		public long Exp;
		public long BaseExp;
		public long NextExp;
		public bool IsMaxLevel;
		public bool IsEvolvable;
		public bool IsWorkable;
		public int Attribute;
		public int Status;
		/// <summary>
		/// Each skill holds its id, consume type, remaining count, end date and instance id, filled
		/// in that read order.
		/// </summary>
		public APILaborWorkerInfoAll.SkillItem[] SkillItems;
	}

	public static LaborItem[] LaborItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iShopId">店舗ID</param>
	public static APILaborAllLaborInfoWithSkill Exec(IAPIBaseEventHandler iHandler, string iShopId)
	{
		return Create<APILaborAllLaborInfoWithSkill>(iHandler, CreateParams("shop_id", iShopId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/all_labor_info_with_skill.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// A worker count; each worker ends with a skill count and its skills.
	/// </summary>
	protected override void process()
	{
		int lCount = GetIntParam();
		LaborItems = new LaborItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			LaborItem lLabor = new LaborItem();
			lLabor.LaborId = GetStrParam();
			lLabor.InstanceId = GetStrParam();
			lLabor.Level = GetIntParam();
			lLabor.Service = GetIntParam();
			lLabor.Motenashi = GetIntParam();
			// Guts and Delivery come right after Motenashi, so this reply cannot be read with the
			// APILaborAllLaborInfo layout.
			lLabor.Guts = GetIntParam();
			lLabor.Delivery = GetIntParam();
			lLabor.Exp = GetLongParam();
			lLabor.BaseExp = GetLongParam();
			lLabor.NextExp = GetLongParam();
			lLabor.IsMaxLevel = GetBoolParam();
			lLabor.IsEvolvable = GetBoolParam();
			lLabor.IsWorkable = GetBoolParam();
			lLabor.Attribute = GetIntParam();
			lLabor.Status = GetIntParam();
			// The skill count follows Status; a worker with no skills gets an empty, non-null
			// array.
			int lSkillCount = GetIntParam();
			lLabor.SkillItems = new APILaborWorkerInfoAll.SkillItem[lSkillCount];
			// Each worker takes 15 fixed values, one count and five per skill: a worker with 2
			// skills takes 26 values.
			for (int j = 0; j < lSkillCount; j++)
			{
				APILaborWorkerInfoAll.SkillItem lSkill = new APILaborWorkerInfoAll.SkillItem();
				lSkill.SkillId = GetStrParam();
				lSkill.ConsumeType = GetIntParam();
				lSkill.RemainCount = GetIntParam();
				lSkill.EndDate = GetLongParam();
				// The skill's instance id is read as a long, like the CSkillInsId that
				// APIDeleteConsumableSkill reads back, while the worker's instance id is a string.
				lSkill.InstanceId = GetLongParam();
				lLabor.SkillItems[j] = lSkill;
			}
			LaborItems[i] = lLabor;
		}
	}
}
