using System;

/// <summary>
/// Sends a seq_id and gacha_id to the training gacha endpoint and parses the reply into static
/// properties: points before and after, the drawn items and a flag read last. The item list is
/// length-prefixed, so the count read first fixes how many item records come before the trailing
/// flag.
/// </summary>
public class APITrainingGacha : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    /// <param name="seq_id">SEC_ID（32文字）</param>
    /// <param name="gacha_id">ガチャID（32文字)</param>
    public static APITrainingGacha Exec(IAPIBaseEventHandler iHandler, String seq_id, String gacha_id)
    {
        return Create<APITrainingGacha>(iHandler, CreateParams("seq_id", seq_id, "gacha_id", gacha_id));
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/training/gacha.api");
    }

    /// <summary>暗号化の必要性</summary>
    protected override bool NeedEncoded()
    {
        return false;
    }

    /// <summary>ガチャポイント</summary>
    public static int GachaPoint { get; private set; }

    /// <summary>消費後のガチャポイント</summary>
    public static int AfterPoint { get; private set; }

    /// <summary>獲得アイテム数</summary>
    public static int ItemNum { get; private set; }

    /// <summary>特殊イベント発生フラグ</summary>
    public static bool IsEventOccured { get; private set; }

    public struct Item
    {
        /// <summary>カテゴリID</summary>
        public string TypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string ItemId;

        /// <summary>獲得数</summary>
        public int Num;

        /// <summary>初回入手フラグ</summary>
        public bool IsFirst;
    }

    /// <summary>獲得アイテム一覧</summary>
    public static Item[] Items { get; private set; }

    /// <summary>
    /// 受信データのパース
    /// </summary>
    protected override void process()
    {
        GachaPoint = GetIntParam();
        AfterPoint = GetIntParam();
        ItemNum = GetIntParam();
        // The array is sized from the count just read, and a count of 0 gives an empty array,
        // skips the loop and goes straight to the flag.
        Items = new Item[ItemNum];
        for (int i = 0; i < ItemNum; ++i)
        {
            // Item is a struct, so its fields are filled in this local copy and only then copied
            // into the array slot.
            var param_ = default(Item);
            param_.TypeId = GetStrParam();
            param_.ItemId = GetStrParam();
            param_.Num = GetIntParam();
            param_.IsFirst = GetBoolParam();
            Items[i] = param_;
        }
        // This flag follows every item record, so it lands in the right place only if the loop
        // consumed exactly ItemNum records of four values each.
        IsEventOccured = GetBoolParam();
    }
}
