/// <summary>
/// labor/get_passive_skill_status 勤務中バイトのパッシブスキル効果取得
/// </summary>
public class APILaborGetPassiveSkillStatus : APIBase
{
	/// <summary>
	/// The boosts of one worker, in percent; 0 is no boost.
	/// </summary>
	public struct SkillItem
	{
		public string InstanceId;
		public int Ability;
		public int EatingSpeed;
		public int BeingAngry;
		public int SellingSpeed;
		public int ServeSpeed;
	}

	public static SkillItem[] SkillItems { get; private set; }

	/// <summary>
	/// Sends no parameters; the reply covers the workers currently on duty.
	/// </summary>
	public static APILaborGetPassiveSkillStatus Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APILaborGetPassiveSkillStatus>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/get_passive_skill_status.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Each worker takes an id and then five percent values in struct order; 3 workers take 18
		// values after the count.
		int lCount = GetIntParam();
		SkillItems = new SkillItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			SkillItem lItem = new SkillItem();
			lItem.InstanceId = GetStrParam();
			lItem.Ability = GetIntParam();
			lItem.EatingSpeed = GetIntParam();
			lItem.BeingAngry = GetIntParam();
			lItem.SellingSpeed = GetIntParam();
			lItem.ServeSpeed = GetIntParam();
			// SkillItems is replaced on each call; a worker with no boosts comes back with all
			// five values at 0.
			SkillItems[i] = lItem;
		}
	}
}
