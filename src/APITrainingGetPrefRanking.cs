using System;

/// <summary>
/// Sends a seq_id and pref_id to the prefecture ranking endpoint and parses the reply into static
/// properties: the returned IDs, the user's own rank and clear date, and a counted list of ranking
/// rows. The user's own values are read before the list, so they are set even when the list is
/// empty.
/// </summary>
public class APITrainingGetPrefRanking : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    /// <param name="seq_id">SEC_ID（32文字）</param>
    /// <param name="pref_id">PREF_ID（32文字）</param>
    public static APITrainingGetPrefRanking Exec(IAPIBaseEventHandler iHandler, String seq_id, String pref_id)
    {
        return Create<APITrainingGetPrefRanking>(iHandler, CreateParams("seq_id", seq_id, "pref_id", pref_id));
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/training/get_pref_ranking.api");
    }

    /// <summary>暗号化の必要性</summary>
    protected override bool NeedEncoded()
    {
        return false;
    }

    /// <summary>SEC_ID（32文字）</summary>
    public static string SecId { get; private set; }

    /// <summary>PREF_ID（32文字）</summary>
    public static string PrefId { get; private set; }

    /// <summary>自身の順位</summary>
    public static int OwnRank { get; private set; }

    /// <summary>自身の達成日時（UNIXタイムスタンプ）</summary>
    public static long OwnClearDate { get; private set; }

    /// <summary>自身が含まれる配列の項目数が格納されます。</summary>
    public static int RankingCount { get; private set; }

    /// <summary>
    /// Each row takes five reads, in the order Rank, RId, MUId, NickName and ClearDate.
    /// </summary>
    public struct RankingItem
    {
        /// <summary>順位</summary>
        public int Rank;

        /// <summary>RID</summary>
        public string RId;

        /// <summary>MUID</summary>
        public string MUId;

        /// <summary>ニックネーム</summary>
        public string NickName;

        /// <summary>クリア日付</summary>
        public long ClearDate;
    }

    /// <summary>自身が含まれる配列の内容</summary>
    public static RankingItem[] RankingItems { get; private set; }

    /// <summary>
    /// 受信データのパース
    /// </summary>
    protected override void process()
    {
        SecId = GetStrParam();
        PrefId = GetStrParam();
        OwnRank = GetIntParam();
        OwnClearDate = GetLongParam();
        RankingCount = GetIntParam();
        // Sized by RankingCount; with RankingCount 3 the loop consumes fifteen values, five per
        // row, and a count of 0 leaves an empty array.
        RankingItems = new RankingItem[RankingCount];
        for (int i = 0; i < RankingCount; ++i)
        {
            // Built as a local struct and copied into the array only after all five fields are
            // set.
            var param_ = default(RankingItem);
            param_.Rank = GetIntParam();
            param_.RId = GetStrParam();
            param_.MUId = GetStrParam();
            param_.NickName = GetStrParam();
            param_.ClearDate = GetLongParam();
            RankingItems[i] = param_;
        }
    }
}
