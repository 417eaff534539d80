/// <summary>
/// Requests the user's topping slot data with no parameters and, when process runs on the reply,
/// stores the slot count, shop level, gold and coin in static properties. Because these values are
/// static, every parse overwrites the previous result for all readers.
/// </summary>
public class APIToppingUserToppingSlot : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    public static APIToppingUserToppingSlot Exec(IAPIBaseEventHandler iHandler)
    {
        return Create<APIToppingUserToppingSlot>(iHandler, CreateParams());
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/item/user_topping_slot.api");
    }

    /// <summary>暗号化の必要性</summary>
    protected override bool NeedEncoded()
    {
        return false;
    }

    /// <summary>トッピング枠数</summary>
    public static int SlotCount { get; private set; }

    /// <summary>現在の店舗Lv</summary>
    public static int ShopLevel { get; private set; }

    /// <summary>所持ゴールド</summary>
    public static int Gold { get; private set; }

    /// <summary>所持コイン</summary>
    public static int Coin { get; private set; }

    /// <summary>
    /// 受信データのパース
    /// </summary>
    protected override void process()
    {
        // The reads take no key, so each call consumes the next value in turn and the order must
        // be slot count, shop level, gold, coin.
        SlotCount = GetIntParam();
        ShopLevel = GetIntParam();
        Gold = GetIntParam();
        Coin = GetIntParam();
    }
}
