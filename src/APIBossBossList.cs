/// <summary>
/// boss/boss_list ボス(スペシャルゲスト)一覧取得
/// </summary>
public class APIBossBossList : APIBase
{
	/// <summary>
	/// A favourite food or staff; MUI is the bonus in 1/10000 (12000 = x1.2).
	/// </summary>
	public struct EffectItem
	{
		public string TypeId;
		public string ItemId;
		public int MUI;
	}

	public struct BossPhase
	{
		public int Phase;
		public string Name;
		public int Attribute;
		public EffectItem[] FavoriteFoods;
		public EffectItem[] FavoriteLabors;
	}

	public struct BossItem
	{
		public string RBId;
		public string EventName;
		public long CloseDate;
		public BossPhase[] Phases;
	}

	public static int BossNum { get; private set; }
	public static BossItem[] BossItems { get; private set; }

	public static APIBossBossList Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIBossBossList>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/boss_list.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Each boss ends with a phase count and its phases; each phase ends with its favourite foods
	/// and then its favourite staff, each list a count and its items.
	/// </summary>
	protected override void process()
	{
		BossNum = GetIntParam();
		BossItems = new BossItem[BossNum];
		for (int i = 0; i < BossNum; i++)
		{
			BossItem lBoss = new BossItem();
			lBoss.RBId = GetStrParam();
			lBoss.EventName = GetStrParam();
			lBoss.CloseDate = GetLongParam();
			int lPhaseCount = GetIntParam();
			lBoss.Phases = new BossPhase[lPhaseCount];
			for (int j = 0; j < lPhaseCount; j++)
			{
				BossPhase lPhase = new BossPhase();
				lPhase.Phase = GetIntParam();
				lPhase.Name = GetStrParam();
				lPhase.Attribute = GetIntParam();
				lPhase.FavoriteFoods = readEffectItems();
				lPhase.FavoriteLabors = readEffectItems();
				lBoss.Phases[j] = lPhase;
			}
			BossItems[i] = lBoss;
		}
	}

	private EffectItem[] readEffectItems()
	{
		int lCount = GetIntParam();
		EffectItem[] lItems = new EffectItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			EffectItem lItem = new EffectItem();
			lItem.TypeId = GetStrParam();
			lItem.ItemId = GetStrParam();
			lItem.MUI = GetIntParam();
			lItems[i] = lItem;
		}
		return lItems;
	}
}
