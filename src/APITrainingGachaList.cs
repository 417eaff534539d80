/// <summary>
/// Fetches the training gacha list with no parameters and parses two blocks of the same shape, one
/// for the latest seq and one for the previous, into static properties. Each block is an ID, a
/// point value, a count, then that many gacha ID and point pairs, and the second block starts right
/// after the last pair of the first.
/// </summary>
public class APITrainingGachaList : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    public static APITrainingGachaList Exec(IAPIBaseEventHandler iHandler)
    {
        return Create<APITrainingGachaList>(iHandler, CreateParams());
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/training/gacha_list.api");
    }

    /// <summary>暗号化の必要性</summary>
    protected override bool NeedEncoded()
    {
        return false;
    }

    /// <summary>現在のSEC_ID</summary>
    public static string LatestSeqId { get; private set; }

    /// <summary>現在のSECのガチャポイント</summary>
    public static int LatestSeqPint { get; private set; }

    /// <summary>登録された件数</summary>
    public static int GachaNum { get; private set; }

    /// <summary>
    /// GachaItem and PrevGachaItem have the same two fields but are separate types, so the two
    /// arrays cannot be mixed without converting one into the other.
    /// </summary>
    public struct GachaItem
    {
        /// <summary>ガチャID（32文字）</summary>
        public string GachaId;

        /// <summary>ガチャポイント</summary>
        public int GachaPoint;
    }

    /// <summary>現在のSECのガチャ一覧</summary>
    public static GachaItem[] GachaItems { get; private set; }

    /// <summary>前回のSEC_ID</summary>
    public static string PreviousSeqId { get; private set; }

    /// <summary>前回のSECのガチャポイント</summary>
    public static int PreviousSeqPoint { get; private set; }

    /// <summary>登録された件数</summary>
    public static int PrevGachaNum { get; private set; }

    public struct PrevGachaItem
    {
        /// <summary>ガチャID（32文字）</summary>
        public string GachaId;

        /// <summary>ガチャポイント</summary>
        public int GachaPoint;
    }

    /// <summary>前回のSECのガチャ一覧</summary>
    public static PrevGachaItem[] PrevGachaItems { get; private set; }

    /// <summary>
    /// 受信データのパース
    /// </summary>
    protected override void process()
    {
        LatestSeqId = GetStrParam();
        LatestSeqPint = GetIntParam();
        GachaNum = GetIntParam();
        // Sized by the count just read; with GachaNum 2 the loop reads an ID, a point, an ID and a
        // point, and the next read is PreviousSeqId.
        GachaItems = new GachaItem[GachaNum];
        for (int i = 0; i < GachaNum; ++i)
        {
            var param_ = default(GachaItem);
            param_.GachaId = GetStrParam();
            param_.GachaPoint = GetIntParam();
            GachaItems[i] = param_;
        }
        PreviousSeqId = GetStrParam();
        PreviousSeqPoint = GetIntParam();
        PrevGachaNum = GetIntParam();
        // The previous block is parsed exactly like the latest one, and a count of 0 leaves an
        // empty array.
        PrevGachaItems = new PrevGachaItem[PrevGachaNum];
        for (int i = 0; i < PrevGachaNum; ++i)
        {
            var param_ = default(PrevGachaItem);
            param_.GachaId = GetStrParam();
            param_.GachaPoint = GetIntParam();
            PrevGachaItems[i] = param_;
        }
    }
}
