/// <summary>
/// concentration/turn_up 神経衰弱のカードを1枚めくる
/// </summary>
public class APIConcentrationTurnUp : APIBase
{
	public struct RewardSetItem
	{
		public string TypeID;
		public string ItemID;
		public int Num;
	}

	/// <summary>
	/// A reward earned by this turn: ReqSetNum is the number of pairs it needs.
	/// </summary>
	public struct Reward
	{
		public int ReqSetNum;
		/// <summary>
		/// RewardSetNum is the count of items in RewardSetItems; process sizes that array from it
		/// before reading the items.
		/// </summary>
		public int RewardSetNum;
		public RewardSetItem[] RewardSetItems;
	}

	// 残りチケット枚数
	public static int CurTicketNum { get; private set; }
	/// <summary>
	/// CardIdx through Num describe the card just turned; like every static here, they hold only
	/// the latest reply and are overwritten by the next call.
	/// </summary>
	public static int CardIdx { get; private set; }
	public static string CardId { get; private set; }
	public static string TypeID { get; private set; }
	public static string ItemID { get; private set; }
	public static int Num { get; private set; }
	public static int Status { get; private set; }
	public static int RewardNum { get; private set; }
	public static Reward[] Rewards { get; private set; }

	public static APIConcentrationTurnUp Exec(IAPIBaseEventHandler iHandler, string iConcId, int iCardIdx)
	{
		return Create<APIConcentrationTurnUp>(iHandler, CreateParams("conc_id", iConcId, "card_idx", iCardIdx.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/concentration/turn_up.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Each Get*Param call takes the next value of the reply, so the read order here must match the
	/// server's field order exactly.
	/// </summary>
	protected override void process()
	{
		CurTicketNum = GetIntParam();
		CardIdx = GetIntParam();
		CardId = GetStrParam();
		TypeID = GetStrParam();
		ItemID = GetStrParam();
		Num = GetIntParam();
		Status = GetIntParam();
		RewardNum = GetIntParam();
		// With RewardNum 0 the array is empty, not null, and nothing more is read.
		Rewards = new Reward[RewardNum];
		for (int i = 0; i < RewardNum; i++)
		{
			Rewards[i].ReqSetNum = GetIntParam();
			Rewards[i].RewardSetNum = GetIntParam();
			// Counts nest: with RewardNum 2 and set sizes 1 and 3, the reply holds 2 ints, 3 item
			// values, 2 ints, then 9 item values.
			Rewards[i].RewardSetItems = new RewardSetItem[Rewards[i].RewardSetNum];
			for (int j = 0; j < Rewards[i].RewardSetNum; j++)
			{
				Rewards[i].RewardSetItems[j].TypeID = GetStrParam();
				Rewards[i].RewardSetItems[j].ItemID = GetStrParam();
				Rewards[i].RewardSetItems[j].Num = GetIntParam();
			}
		}
	}
}
