/// <summary>
/// Fetches the user's training history with no parameters and parses it into static properties: the
/// current seq ID and training type, then one record per registered seq ID. Each record holds clear
/// and completion counts and ends with a counted list of prefecture counts per area, so one list is
/// nested inside another and the reads must follow the reply's order exactly.
/// </summary>
public class APITrainingGetSyugyoHistory : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    public static APITrainingGetSyugyoHistory Exec(IAPIBaseEventHandler iHandler)
    {
        return Create<APITrainingGetSyugyoHistory>(iHandler, CreateParams());
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/training/get_syugyo_history.api");
    }

    /// <summary>暗号化の必要性</summary>
    protected override bool NeedEncoded()
    {
        return false;
    }

    /// <summary>SEC_ID（32文字）</summary>
    public static string CurrentSeqId { get; private set; }

    /// <summary>修行タイプ</summary>
    public static int CurrentTrainingType { get; private set; }

    /// <summary>登録されたSEC_ID数</summary>
    public static int SecCount { get; private set; }

    /// <summary>
    /// AreaItem wraps a single int, so each area's prefecture count is one array element filled by
    /// one GetIntParam.
    /// </summary>
    public struct AreaItem
    {
        /// <summary>登録された都道府県数</summary>
        public int PrefCount;
    }

    public struct SyugyoItem
    {
        /// <summary>SEC_ID（32文字）</summary>
        public string SecId;

        /// <summary>修行タイプ</summary>
        public int TrainingType;

        /// <summary>クリアフラグ</summary>
        public bool IsClear;

        /// <summary>コンプリートフラグ</summary>
        public bool IsCmpClear;

        /// <summary>地方クリア数</summary>
        public int AreaClearCnt;

        /// <summary>地方コンプリート数</summary>
        public int AreaCmpClearCnt;

        /// <summary>都道府県クリア数</summary>
        public int PrefClearCnt;

        /// <summary>都道府県コンプリート数</summary>
        public int PrefCmpClearCnt;

        /// <summary>訓練クリア数</summary>
        public int TClearCnt;

        /// <summary>登録された地方数</summary>
        public int AreaCount;

        /// <summary>地方ごとの都道府県数</summary>
        public AreaItem[] AreaItems;
    }

    /// <summary>紐付いた修行のSEC_IDを格納</summary>
    public static SyugyoItem[] SyugyoItems { get; private set; }

    /// <summary>
    /// 受信データのパース
    /// </summary>
    protected override void process()
    {
        CurrentSeqId = GetStrParam();
        CurrentTrainingType = GetIntParam();
        SecCount = GetIntParam();
        // SecCount sets the array length, and with 0 the array is empty and nothing more is read.
        SyugyoItems = new SyugyoItem[SecCount];
        for (int i = 0; i < SecCount; ++i)
        {
            var param_ = default(SyugyoItem);
            param_.SecId = GetStrParam();
            // After the ID come the type, two flags, then five counts in the order area clear,
            // area completion, prefecture clear, prefecture completion and training clear.
            param_.TrainingType = GetIntParam();
            param_.IsClear = GetBoolParam();
            param_.IsCmpClear = GetBoolParam();
            param_.AreaClearCnt = GetIntParam();
            param_.AreaCmpClearCnt = GetIntParam();
            param_.PrefClearCnt = GetIntParam();
            param_.PrefCmpClearCnt = GetIntParam();
            param_.TClearCnt = GetIntParam();
            param_.AreaCount = GetIntParam();
            // The area list is the last part of each record; for example, AreaCount 3 reads three
            // ints, one per area, before the next record's SecId.
            param_.AreaItems = new AreaItem[param_.AreaCount];
            for (int j = 0; j < param_.AreaCount; ++j)
            {
                var param2_ = default(AreaItem);
                param2_.PrefCount = GetIntParam();
                param_.AreaItems[j] = param2_;
            }
            // param_ is copied into the array here, and its AreaItems array reference goes with
            // it.
            SyugyoItems[i] = param_;
        }
    }
}
