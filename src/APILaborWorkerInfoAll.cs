/// <summary>
/// labor/worker_info_all 全勤務枠(酒場、おもてなし、タワー)のバイト取得
/// </summary>
public class APILaborWorkerInfoAll : APIBase
{
	/// <summary>
	/// A consumable skill a worker holds.
	/// </summary>
	public struct SkillItem
	{
		public string SkillId;
		public int ConsumeType;
		public int RemainCount;
		public long EndDate;
		public long InstanceId;
	}

	public struct LaborItem
	{
		public string LaborId;
		public string InstanceId;
		public int Level;
		public int Service;
		public int Motenashi;
		public int Guts;
		public int Delivery;
		public SkillItem[] SkillItems;
	}

	/// <summary>
	/// One crew, in slot order.
	/// </summary>
	public struct DeckItem
	{
		public LaborItem[] LaborItems;
	}

	// 0: 酒場、1: おもてなし、2: タワー
	public static DeckItem[] DeckItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	public static APILaborWorkerInfoAll Exec(IAPIBaseEventHandler iHandler, string shop_id)
	{
		return Create<APILaborWorkerInfoAll>(iHandler, CreateParams("shop_id", shop_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/worker_info_all.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// A deck count; each deck is a worker count and its workers, each worker ending with a skill
	/// count and its skills.
	/// </summary>
	protected override void process()
	{
		int lDeckCount = GetIntParam();
		DeckItems = new DeckItem[lDeckCount];
		for (int i = 0; i < lDeckCount; i++)
		{
			int lLaborCount = GetIntParam();
			DeckItems[i].LaborItems = new LaborItem[lLaborCount];
			for (int j = 0; j < lLaborCount; j++)
			{
				LaborItem lLabor = new LaborItem();
				lLabor.LaborId = GetStrParam();
				lLabor.InstanceId = GetStrParam();
				lLabor.Level = GetIntParam();
				lLabor.Service = GetIntParam();
				lLabor.Motenashi = GetIntParam();
				lLabor.Guts = GetIntParam();
				lLabor.Delivery = GetIntParam();
				int lSkillCount = GetIntParam();
				lLabor.SkillItems = new SkillItem[lSkillCount];
				for (int k = 0; k < lSkillCount; k++)
				{
					SkillItem lSkill = new SkillItem();
					lSkill.SkillId = GetStrParam();
					lSkill.ConsumeType = GetIntParam();
					lSkill.RemainCount = GetIntParam();
					lSkill.EndDate = GetLongParam();
					lSkill.InstanceId = GetLongParam();
					lLabor.SkillItems[k] = lSkill;
				}
				DeckItems[i].LaborItems[j] = lLabor;
			}
		}
	}
}
