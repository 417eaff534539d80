/// <summary>
/// bonus/get_bonus おまけガチャの結果取得
/// </summary>
public class APIBonusGetBonus : APIBase
{
	/// <summary>
	/// One prize won: its type, its item id within that type, and how many were given.
	/// </summary>
	public struct BonusItem
	{
		public string TypeId;
		public string ItemId;
		public int Num;
	}

	public static BonusItem[] BonusItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="order_id">ガチャの支払いの注文ID</param>
	public static APIBonusGetBonus Exec(IAPIBaseEventHandler iHandler, string order_id)
	{
		// The order id of the gacha payment is the only argument.
		return Create<APIBonusGetBonus>(iHandler, CreateParams("order_id", order_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/bonus/get_bonus.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The list length comes first; for 0 prizes BonusItems becomes an empty array, not null,
		// so a caller can loop over it without a check.
		int lCount = GetIntParam();
		BonusItems = new BonusItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			BonusItem lItem = new BonusItem();
			lItem.TypeId = GetStrParam();
			lItem.ItemId = GetStrParam();
			lItem.Num = GetIntParam();
			BonusItems[i] = lItem;
		}
	}
}
