/// <summary>
/// boss/recv_prize もてなしたスペシャルゲストのお宝を受け取る
/// </summary>
public class APIBossRecvPrize : APIBase
{
	/// <summary>
	/// Reward and SpecialReward have the same three fields and are read the same way, but come from
	/// two separate lists in the reply.
	/// </summary>
	public struct Reward
	{
		public string TypeId;
		public string ItemId;
		public int Num;
	}

	// 特典
	public struct SpecialReward
	{
		public string TypeId;
		public string ItemId;
		public int Num;
	}

	// ボスのマスタ ID
	public static string RBId { get; private set; }
	// 今回もらったガチャポイント
	public static int GacahP { get; private set; }
	// 受け取り後のガチャポイント、マンプクポイント
	public static int CurGachaP { get; private set; }
	public static int CurManzkPt { get; private set; }
	/// <summary>
	/// Equals Rewards.Length after process, as SpecialRewardNum does SpecialRewards.Length.
	/// </summary>
	public static int RewardNum { get; private set; }
	public static Reward[] Rewards { get; private set; }
	public static int SpecialRewardNum { get; private set; }
	public static SpecialReward[] SpecialRewards { get; private set; }

	public static APIBossRecvPrize Exec(IAPIBaseEventHandler iHandler, string iEncRId, string iRBInsId)
	{
		// Same enc_rid and rb_ins_id pair as APIBossAttack and APIBossBossInsInfo.
		return Create<APIBossRecvPrize>(iHandler, CreateParams("enc_rid", iEncRId, "rb_ins_id", iRBInsId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/recv_prize.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// After four fixed values the reply holds two lists back to back, each a count and its items;
	/// the second count is read only after all items of the first, so a wrong first count shifts
	/// every later value.
	/// </summary>
	protected override void process()
	{
		RBId = GetStrParam();
		// GacahP is what this claim gave and CurGachaP the total after it; nothing here checks one
		// against the other.
		GacahP = GetIntParam();
		CurGachaP = GetIntParam();
		CurManzkPt = GetIntParam();
		RewardNum = GetIntParam();
		Rewards = new Reward[RewardNum];
		for (int i = 0; i < RewardNum; i++)
		{
			Reward lReward = new Reward();
			lReward.TypeId = GetStrParam();
			lReward.ItemId = GetStrParam();
			lReward.Num = GetIntParam();
			Rewards[i] = lReward;
		}
		SpecialRewardNum = GetIntParam();
		SpecialRewards = new SpecialReward[SpecialRewardNum];
		for (int i = 0; i < SpecialRewardNum; i++)
		{
			SpecialReward lReward = new SpecialReward();
			lReward.TypeId = GetStrParam();
			lReward.ItemId = GetStrParam();
			lReward.Num = GetIntParam();
			SpecialRewards[i] = lReward;
		}
	}
}
