/// <summary>
/// Fetches, with no parameters, every training result record the user has and parses it into the
/// static SyugyoItems array plus a trailing time attack button flag. The reply is one flat stream:
/// a record count, then for each record a fixed run of IDs, names, flags and reward fields, with
/// length-prefixed reward lists between them, one of which holds cleared trainings that carry their
/// own bonus list. Every list is read as a count and then that many entries, so one missing or
/// extra read shifts every later value into the wrong field.
/// </summary>
public class APITrainingGetClearedSyugyoList : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    public static APITrainingGetClearedSyugyoList Exec(IAPIBaseEventHandler iHandler)
    {
        return Create<APITrainingGetClearedSyugyoList>(iHandler, CreateParams());
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/training/get_cleared_syugyo_list.api");
    }

    /// <summary>暗号化の必要性</summary>
    protected override bool NeedEncoded()
    {
        return false;
    }

    /// <summary>登録された件数</summary>
    public static int ResultNum { get; private set; }

    /// <summary>
    /// SeqBonus, SeqCmpBonus, AreaBonus, AreaCmpBonus, NomBonus, CmpBonus and TBonus each hold a
    /// type ID, an item ID and a quantity, read in that order; only the field names differ, so each
    /// reward list in process fills its own type with the same three reads.
    /// </summary>
    public struct SeqBonus
    {
        /// <summary>カテゴリID</summary>
        public string SeqBonusTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string SeqBonusItemId;

        /// <summary>アイテムの数量</summary>
        public int SeqBonusItemNum;
    }

    public struct SeqCmpBonus
    {
        /// <summary>カテゴリID</summary>
        public string SeqCmpBonusTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string SeqCmpBonusItemId;

        /// <summary>アイテムの数量</summary>
        public int SeqCmpBonusItemNum;
    }

    public struct AreaBonus
    {
        /// <summary>カテゴリID</summary>
        public string AreaBonusTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string AreaBonusItemId;

        /// <summary>アイテムの数量</summary>
        public int AreaBonusItemNum;
    }

    public struct AreaCmpBonus
    {
        /// <summary>カテゴリID</summary>
        public string AreaCmpBonusTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string AreaCmpBonusItemId;

        /// <summary>アイテムの数量</summary>
        public int AreaCmpBonusItemNum;
    }

    public struct NomBonus
    {
        /// <summary>カテゴリID</summary>
        public string NomBonusTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string NomBonusItemId;

        /// <summary>アイテムの数量</summary>
        public int NomBonusItemNum;
    }

    public struct CmpBonus
    {
        /// <summary>カテゴリID</summary>
        public string CmpBonusTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string CmpBonusItemId;

        /// <summary>アイテムの数量</summary>
        public int CmpBonusItemNum;
    }

    public struct TBonus
    {
        /// <summary>カテゴリID</summary>
        public string TBonusTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string TBonusItemId;

        /// <summary>アイテムの数量</summary>
        public int TBonusItemNum;
    }

    /// <summary>
    /// ClearTItem is one cleared training entry inside a record; it carries its own TBonus list,
    /// which makes it the only third-level list in the reply.
    /// </summary>
    public struct ClearTItem
    {
        /// <summary>エリアID（32文字）</summary>
        public string TrainingId;

        /// <summary>エリア名</summary>
        public string TrainingName;

        /// <summary>エリアコンプリートメッセージ</summary>
        public string TrainingMesClear;

        /// <summary>カテゴリID</summary>
        public string TTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string TCategoryId;

        /// <summary>アイテムID（32文字）</summary>
        public string TItemId;

        /// <summary>アイテムの数量</summary>
        public int TCount;

        /// <summary>未取得アイテムフラグ</summary>
        public bool IsTItemNew;

        /// <summary>訓練ボーナス数</summary>
        public int TBonusNum;

        /// <summary>訓練報酬</summary>
        public TBonus[] TBonuss;
    }

    /// <summary>TimeAttack ボタン表示フラグ</summary>
    public static bool IsTimeAttackBtn { get; private set; }

    /// <summary>
    /// SyugyoItem is one result record, and each of its Num or Count fields holds the count read
    /// just before the matching array, so after parsing it equals that array's length.
    /// </summary>
    public struct SyugyoItem
    {
        /// <summary>結果ID（"Default"の場合はセーブデータを持っていない）</summary>
        public string ResultId;

        /// <summary>SEC_ID（32文字）</summary>
        public string SeqId;

        /// <summary>修行名</summary>
        public string SeqTitle;

        /// <summary>AREA_ID（32文字）</summary>
        public string AreaId;

        /// <summary>地方名</summary>
        public string AreaName;

        /// <summary>PREF_ID（32文字）</summary>
        public string PrefId;

        /// <summary>都道府県名</summary>
        public string PrefName;

        /// <summary>結果タイプ</summary>
        public int ResultType;

        /// <summary>1都道府県修行クリアフラグ</summary>
        public bool IsSeqClear;

        /// <summary>1都道府県コンプリートメッセージ</summary>
        public string SeqMesClear;

        /// <summary>カテゴリID</summary>
        public string SeqTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string SeqCateId;

        /// <summary>アイテムID（32文字）</summary>
        public string SeqItemId;

        /// <summary>アイテムの数量</summary>
        public int SeqItemCount;

        /// <summary>未取得アイテムフラグ</summary>
        public bool IsSeqItemNew;

        /// <summary>1都道府県報酬数</summary>
        public int SeqBonusNum;

        /// <summary>1都道府県報酬</summary>
        public SeqBonus[] SeqBonuss;

        /// <summary>1再訪修行クリアフラグ</summary>
        public bool IsSeqCmpClear;

        /// <summary>1再訪コンプリートメッセージ</summary>
        public string SeqMesCmpClear;

        /// <summary>カテゴリID</summary>
        public string SeqCmpTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string SeqCmpCateId;

        /// <summary>アイテムID（32文字）</summary>
        public string SeqCmpItemId;

        /// <summary>アイテムの数量</summary>
        public int SeqCmpItemCount;

        /// <summary>未取得アイテムフラグ</summary>
        public bool IsSeqCmpItemNew;

        /// <summary>1再訪報酬数</summary>
        public int SeqCmpBonusNum;

        /// <summary>1再訪報酬</summary>
        public SeqCmpBonus[] SeqCmpBonuss;

        /// <summary>地方キャンペーン判定</summary>
        public bool IsAreaCampaign;

        /// <summary>地方エリアクリアフラグ</summary>
        public bool IsAreaClear;

        /// <summary>地方エリアコンプリートメッセージ</summary>
        public string AreaMesClear;

        /// <summary>カテゴリID</summary>
        public string AreaTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string AreaCateId;

        /// <summary>アイテムID（32文字）</summary>
        public string AreaItemId;

        /// <summary>アイテムの数量</summary>
        public int AreaItemCount;

        /// <summary>未取得アイテムフラグ</summary>
        public bool IsAreaItemNew;

        /// <summary>地方エリア報酬数</summary>
        public int AreaBonusNum;

        /// <summary>地方エリア報酬</summary>
        public AreaBonus[] AreaBonuss;

        /// <summary>地方再訪修行クリアフラグ</summary>
        public bool IsAreaCmpClear;

        /// <summary>地方再訪コンプリートメッセージ</summary>
        public string AreaMesCmpClear;

        /// <summary>カテゴリID</summary>
        public string AreaCmpTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string AreaCmpCateId;

        /// <summary>アイテムID（32文字）</summary>
        public string AreaCmpItemId;

        /// <summary>アイテムの数量</summary>
        public int AreaCmpItemCount;

        /// <summary>未取得アイテムフラグ</summary>
        public bool IsAreaCmpItemNew;

        /// <summary>地方再訪報酬数</summary>
        public int AreaCmpBonusNum;

        /// <summary>地方再訪報酬</summary>
        public AreaCmpBonus[] AreaCmpBonuss;

        /// <summary>タワー判定</summary>
        public bool EntryTower;

        /// <summary>登録された件数</summary>
        public int ClearTCount;

        /// <summary>クリア訓練一覧</summary>
        public ClearTItem[] ClearTItems;

        /// <summary>全訓練数</summary>
        public int ClearTrainingNum;

        /// <summary>訓練数</summary>
        public int TrainingNum;

        /// <summary>都道府県クリアフラグ</summary>
        public bool IsPrefClear;

        /// <summary>都道府県コンプリートメッセージ</summary>
        public string PrefMesClear;

        /// <summary>カテゴリID</summary>
        public string NomTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string NomCategoryId;

        /// <summary>アイテムID（32文字）</summary>
        public string NomItemId;

        /// <summary>アイテムの数量</summary>
        public int NomCount;

        /// <summary>未取得アイテムフラグ</summary>
        public bool IsNomItemNew;

        /// <summary>都道府県ボーナス数</summary>
        public int NomBonusNum;

        /// <summary>都道府県ボーナス</summary>
        public NomBonus[] NomBonuss;

        /// <summary>都道府県クリアフラグ</summary>
        public bool IsPrefCmpClear;

        /// <summary>都道府県コンプリートメッセージ</summary>
        public string PrefMesCmpClear;

        /// <summary>カテゴリID</summary>
        public string CmpTypeId;

        /// <summary>アイテムID（32文字）</summary>
        public string CmpCategoryId;

        /// <summary>アイテムID（32文字）</summary>
        public string CmpItemId;

        /// <summary>アイテムの数量</summary>
        public int CmpCount;

        /// <summary>未取得アイテムフラグ</summary>
        public bool IsCmpItemNew;

        /// <summary>都道府県再訪報酬数</summary>
        public int CmpBonusNum;

        /// <summary>都道府県再訪報酬</summary>
        public CmpBonus[] CmpBonuss;

        /// <summary>TimeAttack 開始時刻</summary>
        public long TaStartTime;

        /// <summary>TimeAttack クリア時刻</summary>
        public long TaClearTime;

        /// <summary>TimeAttack 更新フラグ</summary>
        public bool TaIsNewRecord;

        /// <summary>TimeAttack 順位</summary>
        public int TaRank;

        /// <summary>About Achive more than once</summary>
        public bool MoreThanOnce;
    }

    /// <summary>Syugyo Items</summary>
    public static SyugyoItem[] SyugyoItems { get; private set; }

    /// <summary>
    /// 受信データのパース
    /// </summary>
    protected override void process()
    {
        // ResultNum comes first and fixes how many full records follow; with 0 the next read is
        // IsTimeAttackBtn.
        ResultNum = GetIntParam();
        // A negative count makes this array creation throw an OverflowException before SyugyoItems
        // is replaced, while ResultNum already holds the new value.
        SyugyoItems = new SyugyoItem[ResultNum];
        for (int i = 0; i < ResultNum; ++i)
        {
            // param_ is a struct, so it is built in this local and copied into SyugyoItems only at
            // the end of the iteration; its nested arrays are references, so the stored copy
            // points at the same filled arrays.
            var param_ = default(SyugyoItem);
            // The header is seven strings, the result ID followed by the seq, area and prefecture
            // IDs each followed by its name, and then the result type as an int.
            param_.ResultId = GetStrParam();
            param_.SeqId = GetStrParam();
            param_.SeqTitle = GetStrParam();
            param_.AreaId = GetStrParam();
            param_.AreaName = GetStrParam();
            param_.PrefId = GetStrParam();
            param_.PrefName = GetStrParam();
            param_.ResultType = GetIntParam();
            // Each reward section below uses the same layout: a clear flag, a message, type,
            // category and item IDs, a quantity, a new-item flag, then a counted bonus list. The
            // seq section starts here.
            param_.IsSeqClear = GetBoolParam();
            // Every field is read whether or not the flag before it is set, so the layout of a
            // record never depends on its values.
            param_.SeqMesClear = GetStrParam();
            param_.SeqTypeId = GetStrParam();
            param_.SeqCateId = GetStrParam();
            param_.SeqItemId = GetStrParam();
            param_.SeqItemCount = GetIntParam();
            param_.IsSeqItemNew = GetBoolParam();
            param_.SeqBonusNum = GetIntParam();
            // Sized by the count just read; with SeqBonusNum 2 the loop consumes six values (type,
            // item, quantity, twice) before IsSeqCmpClear.
            param_.SeqBonuss = new SeqBonus[param_.SeqBonusNum];
            for (int j = 0; j < param_.SeqBonusNum; ++j)
            {
                var param2_ = default(SeqBonus);
                param2_.SeqBonusTypeId = GetStrParam();
                param2_.SeqBonusItemId = GetStrParam();
                param2_.SeqBonusItemNum = GetIntParam();
                // Writing into param_.SeqBonuss changes the array that param_ refers to, so param_
                // does not need to be written back inside this loop.
                param_.SeqBonuss[j] = param2_;
            }
            // The seq completion section follows with the same layout as the section above.
            param_.IsSeqCmpClear = GetBoolParam();
            param_.SeqMesCmpClear = GetStrParam();
            param_.SeqCmpTypeId = GetStrParam();
            param_.SeqCmpCateId = GetStrParam();
            param_.SeqCmpItemId = GetStrParam();
            param_.SeqCmpItemCount = GetIntParam();
            param_.IsSeqCmpItemNew = GetBoolParam();
            param_.SeqCmpBonusNum = GetIntParam();
            // Same three reads per entry as the seq bonuses, filling SeqCmpBonus.
            param_.SeqCmpBonuss = new SeqCmpBonus[param_.SeqCmpBonusNum];
            for (int j = 0; j < param_.SeqCmpBonusNum; ++j)
            {
                var param2_ = default(SeqCmpBonus);
                param2_.SeqCmpBonusTypeId = GetStrParam();
                param2_.SeqCmpBonusItemId = GetStrParam();
                param2_.SeqCmpBonusItemNum = GetIntParam();
                param_.SeqCmpBonuss[j] = param2_;
            }
            // The area section has one extra leading flag, the campaign flag, read before its
            // clear flag; no other section has such a field.
            param_.IsAreaCampaign = GetBoolParam();
            param_.IsAreaClear = GetBoolParam();
            param_.AreaMesClear = GetStrParam();
            param_.AreaTypeId = GetStrParam();
            param_.AreaCateId = GetStrParam();
            param_.AreaItemId = GetStrParam();
            param_.AreaItemCount = GetIntParam();
            param_.IsAreaItemNew = GetBoolParam();
            param_.AreaBonusNum = GetIntParam();
            // Area bonuses are read with three values per entry and stored through param_ as
            // above.
            param_.AreaBonuss = new AreaBonus[param_.AreaBonusNum];
            for (int j = 0; j < param_.AreaBonusNum; ++j)
            {
                var param2_ = default(AreaBonus);
                param2_.AreaBonusTypeId = GetStrParam();
                param2_.AreaBonusItemId = GetStrParam();
                param2_.AreaBonusItemNum = GetIntParam();
                param_.AreaBonuss[j] = param2_;
            }
            // The area completion section uses the same layout as the seq sections.
            param_.IsAreaCmpClear = GetBoolParam();
            param_.AreaMesCmpClear = GetStrParam();
            param_.AreaCmpTypeId = GetStrParam();
            param_.AreaCmpCateId = GetStrParam();
            param_.AreaCmpItemId = GetStrParam();
            param_.AreaCmpItemCount = GetIntParam();
            param_.IsAreaCmpItemNew = GetBoolParam();
            param_.AreaCmpBonusNum = GetIntParam();
            // Area completion bonuses are read with three values per entry.
            param_.AreaCmpBonuss = new AreaCmpBonus[param_.AreaCmpBonusNum];
            for (int j = 0; j < param_.AreaCmpBonusNum; ++j)
            {
                var param2_ = default(AreaCmpBonus);
                param2_.AreaCmpBonusTypeId = GetStrParam();
                param2_.AreaCmpBonusItemId = GetStrParam();
                param2_.AreaCmpBonusItemNum = GetIntParam();
                param_.AreaCmpBonuss[j] = param2_;
            }
            // The tower flag sits between the area completion bonuses and the cleared training
            // list.
            param_.EntryTower = GetBoolParam();
            param_.ClearTCount = GetIntParam();
            // Each cleared training entry is read in full, including its own bonus list, before
            // the next entry starts.
            param_.ClearTItems = new ClearTItem[param_.ClearTCount];
            for (int j = 0; j < param_.ClearTCount; ++j)
            {
                var param2_ = default(ClearTItem);
                // Training ID, name and clear message come first, then the usual type, category
                // and item IDs, quantity and new-item flag.
                param2_.TrainingId = GetStrParam();
                param2_.TrainingName = GetStrParam();
                param2_.TrainingMesClear = GetStrParam();
                param2_.TTypeId = GetStrParam();
                param2_.TCategoryId = GetStrParam();
                param2_.TItemId = GetStrParam();
                param2_.TCount = GetIntParam();
                param2_.IsTItemNew = GetBoolParam();
                param2_.TBonusNum = GetIntParam();
                // This is the third nesting level: with ClearTCount 2 and a TBonusNum of 1 in each
                // entry, this inner loop runs once per entry and consumes three values each time.
                param2_.TBonuss = new TBonus[param2_.TBonusNum];
                for (int k = 0; k < param2_.TBonusNum; ++k)
                {
                    var param3_ = default(TBonus);
                    param3_.TBonusTypeId = GetStrParam();
                    param3_.TBonusItemId = GetStrParam();
                    param3_.TBonusItemNum = GetIntParam();
                    param2_.TBonuss[k] = param3_;
                }
                // The entry is stored only after its bonus list is filled, since assigning
                // ClearTItem to the array copies it.
                param_.ClearTItems[j] = param2_;
            }
            // Two training counts are read right after the list; they are stored apart from
            // ClearTCount and nothing here checks them against it.
            param_.ClearTrainingNum = GetIntParam();
            param_.TrainingNum = GetIntParam();
            // The prefecture section, kept in the Nom fields, has the same layout as the seq
            // section.
            param_.IsPrefClear = GetBoolParam();
            param_.PrefMesClear = GetStrParam();
            param_.NomTypeId = GetStrParam();
            param_.NomCategoryId = GetStrParam();
            param_.NomItemId = GetStrParam();
            param_.NomCount = GetIntParam();
            param_.IsNomItemNew = GetBoolParam();
            param_.NomBonusNum = GetIntParam();
            // Prefecture bonuses are read with three values per entry.
            param_.NomBonuss = new NomBonus[param_.NomBonusNum];
            for (int j = 0; j < param_.NomBonusNum; ++j)
            {
                var param2_ = default(NomBonus);
                param2_.NomBonusTypeId = GetStrParam();
                param2_.NomBonusItemId = GetStrParam();
                param2_.NomBonusItemNum = GetIntParam();
                param_.NomBonuss[j] = param2_;
            }
            // The prefecture completion section is kept in the Cmp fields.
            param_.IsPrefCmpClear = GetBoolParam();
            param_.PrefMesCmpClear = GetStrParam();
            param_.CmpTypeId = GetStrParam();
            param_.CmpCategoryId = GetStrParam();
            param_.CmpItemId = GetStrParam();
            param_.CmpCount = GetIntParam();
            param_.IsCmpItemNew = GetBoolParam();
            param_.CmpBonusNum = GetIntParam();
            // Prefecture completion bonuses are read with three values per entry.
            param_.CmpBonuss = new CmpBonus[param_.CmpBonusNum];
            for (int j = 0; j < param_.CmpBonusNum; ++j)
            {
                var param2_ = default(CmpBonus);
                param2_.CmpBonusTypeId = GetStrParam();
                param2_.CmpBonusItemId = GetStrParam();
                param2_.CmpBonusItemNum = GetIntParam();
                param_.CmpBonuss[j] = param2_;
            }
            // Time attack data closes the record: two longs for the start and clear times, a
            // new-record flag and a rank, then one more flag.
            param_.TaStartTime = GetLongParam();
            param_.TaClearTime = GetLongParam();
            param_.TaIsNewRecord = GetBoolParam();
            param_.TaRank = GetIntParam();
            // MoreThanOnce is the last value of each record, so the next read is either the next
            // record's ResultId or IsTimeAttackBtn.
            param_.MoreThanOnce = GetBoolParam();
            // The finished record is copied into its slot here, so every field must be set before
            // this line.
            SyugyoItems[i] = param_;
        }
        // Read once after all records, so it comes out right only if every record above was
        // consumed exactly.
        IsTimeAttackBtn = GetBoolParam();
    }
}
