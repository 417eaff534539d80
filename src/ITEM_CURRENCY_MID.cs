/// <summary>
/// Currency (PriceType) of an item beside gold (0) and coins (1).
/// </summary>
public enum ITEM_CURRENCY_MID
{
	ITEM_CURRENCY_MID_BPPOINT = 2,	// BPポイント
}
