/// <summary>
/// bonus/get_bonus_list おまけガチャの景品一覧。A Remain of -1 means unlimited stock.
/// </summary>
public class APIBonusGetBonusList : APIBase
{
	/// <summary>
	/// Filled by process with five values per prize, rank order first and SubtractedRemain last.
	/// </summary>
	public struct BonusItem
	{
		public int RankOrder;
		public string TypeId;
		public string ItemId;
		public int Remain;
		public int SubtractedRemain;
	}

	/// <summary>
	/// Static, so it holds the list from the latest call whatever gacha id was asked; asking for a
	/// second gacha replaces the first list.
	/// </summary>
	public static BonusItem[] BonusItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="gacha_id">おまけガチャID</param>
	public static APIBonusGetBonusList Exec(IAPIBaseEventHandler iHandler, string gacha_id)
	{
		return Create<APIBonusGetBonusList>(iHandler, CreateParams("gacha_id", gacha_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/bonus/get_bonus_list.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		int lCount = GetIntParam();
		BonusItems = new BonusItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			BonusItem lItem = new BonusItem();
			lItem.RankOrder = GetIntParam();
			lItem.TypeId = GetStrParam();
			lItem.ItemId = GetStrParam();
			// Remain and SubtractedRemain are two separate values from the reply; nothing here
			// relates or checks them.
			lItem.Remain = GetIntParam();
			lItem.SubtractedRemain = GetIntParam();
			BonusItems[i] = lItem;
		}
	}
}
