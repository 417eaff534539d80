/*
 * Keeps the client copy of the boss event: SetUp copies flags, times and encounter values from the
 * static APIBossBossStatus, while BossList and BossInsList are filled by SetUpBossList or the Add
 * methods. Lookups pick the first boss, the boss matching SelectedBossRBID, or the instance
 * matching RBInsId. GetResourceName and GetBossName pair a boss with a phase, and fall back to the
 * first boss when an argument is missing. ReceivedPrize needs TargetBossIns set first, and it
 * edits the shared BossStatus reached through StatusAccessor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MiniJSON;

/*
 * ボスのステータスデータ
 */
public class BossStatus
{
    public ItemBossIns targetBossIns_;
    public const float BossScale = 1.4f;

    private OnBossInsListCallback onBossInsList_;
    private bool isDefeat_;

    /// <summary>
    /// The three lists are created here and their setters are private, so later Add, Clear and Find
    /// calls never meet a null list.
    /// </summary>
    public BossStatus()
    {
        BossList = new List<ItemBoss>();
        BossInsList = new List<ItemBossIns>();
        GachaList2 = new List<ItemGacha2>();

        targetBossIns_ = null;
    }
    // ボス出現期間中フラグ
    public bool BossEnable { get; set; }
    // ボスのマスタ ID.
    public string RBId { get; set; }
    // ボスのイベント名.
    public string RBEventName { get; set; }
    //ボスの名前
    public string RBName { get; set; }
    // ボスの段階.
    public int Phase { get; set; }
    // ボスのオープン時刻.
    public long OpenDate { get; set; }
    // ボスのクローズ時刻.
    public long CloseDate { get; set; }
    // ボスのレベル.
    public int RBLevel { get; set; }
    // ガチャポイント
    public int GachaP { get; set; }
    // ユーザー対戦ポイント
    public int ManpkPt { get; set; }
    // 協力リクエストを受けているかどうかのフラグ.
    public bool HasCoopReq { get; set; }
    // 遭遇中フラグ.
    public bool IsEncount { get; set; }
    // 遭遇中フラグがオンの場合、有効.
    public string RBInsId { get; set; }
    // 残りライフ.
    public int MNZK { get; set; }
    // 最大ライフ.
    public int MaxMNZK { get; set; }
    // 協力リクエストを送っているかどうかのフラグ.
    public bool IsCoopReq { get; set; }
    // 遭遇開始時刻.
    public long EncountDate { get; set; }
    // 逃走時刻.
    public long EscapeDate { get; set; }

    // ボスリスト.
    public List<ItemBoss> BossList { get; private set; }
    // ボスインスタンスリスト.
    public List<ItemBossIns> BossInsList { get; private set; }
    // 選択中のボスのRBID
    public string SelectedBossRBID { get; set; }

    // GachaList2
    public List<ItemGacha2> GachaList2 { get; private set; }

    /// <summary>
    /// Reads the static APIBossBossStatus values as they stand at call time. When BossEnable is
    /// false nothing else is written. The encounter fields are written only when IsEncount is true,
    /// so earlier values stay in place otherwise.
    /// </summary>
    public void SetUp()
    {
        BossEnable = APIBossBossStatus.BossEnable;
        if (BossEnable) {
            RBId = APIBossBossStatus.RBId;   // myshopidじゃない。RemarkableBossIDだ。
            RBEventName = APIBossBossStatus.RBEventName; // battle名
            RBName   = APIBossBossStatus.RBName; // ボスの名前
            Phase = APIBossBossStatus.Phase;
            OpenDate = APIBossBossStatus.OpenDate;
            CloseDate = APIBossBossStatus.CloseDate;
            RBLevel = APIBossBossStatus.RBLevel;
            GachaP = APIBossBossStatus.GachaP;
            ManpkPt = APIBossBossStatus.ManpkPt;
            HasCoopReq = APIBossBossStatus.HasCoopReq;
            IsEncount = APIBossBossStatus.IsEncount;
            if (IsEncount) {
                RBInsId = APIBossBossStatus.RBInsId;
                MNZK = APIBossBossStatus.MNZK;
                MaxMNZK = APIBossBossStatus.MaxMNZK;
                IsCoopReq = APIBossBossStatus.IsCoopReq;
                EncountDate = APIBossBossStatus.EncountDate;
                EscapeDate = APIBossBossStatus.EscapeDate;
            }
        }
    }
    [Obsolete("IsEvo Depricated.")]
	public bool IsEvo {
		get { 
            return false; 
		}
	}

    /// <summary>
    /// APIBossBossListのセット
    /// </summary>
    public void SetUpBossList()
    {
        // ボス情報
        for (int i = 0, n = APIBossBossList.BossNum; i < n; i++) {
            // BossItems must hold at least BossNum items. Entries are appended without clearing
            // BossList, so a second call duplicates them unless DeleteAllBossList runs first.
            APIBossBossList.BossItem item = APIBossBossList.BossItems[i];
            BossList.Add(new ItemBoss(item));
        }
    }

    public ItemBossIns TargetBossIns {
        get {
            return targetBossIns_;
        }
        set {
            targetBossIns_ = value;

        }
    }

    // ロビーの変動チェックのためにチェック
    public bool GetIsExistBoss() {
        // Reflects the last SetUp that ran with BossEnable true.
        return IsEncount;
    }

    // ボスリストの先頭のボスを返す
    public ItemBoss GetCurrentBoss()
    {
        // Returns null on an empty list. The fallback paths of GetResourceName and GetBossName use
        // this result without a check.
        if (BossList.Count > 0) {
            return BossList[0];
        }

        return null;
    }

    /// <summary>
    /// 選択中のボスを返す
    /// </summary>
    public ItemBoss GetSelectedBoss()
    {
        return BossList.Find((ItemBoss iItem) => {
            return iItem.BossRBID == SelectedBossRBID;
        });
    }

    /// <summary>
    /// 遭遇中のボスインスタンスを返す
    /// </summary>
    public ItemBossIns GetMyShopBossIns()
    {
        // Insの検索
        for (int i = 0;i < BossInsList.Count;i++) {
            // RBInsId is only refreshed by SetUp during an encounter. Null is returned when no
            // instance matches.
            ItemBossIns item = BossInsList[i];
            // 戦っていたボス
            if (item.RBInsId == RBInsId) {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// リソース名を取得する
    /// </summary>
    public string GetResourceName(ItemBoss iItemBoss = null, ItemBossIns iItemBossIns = null,bool iIsLevelUp = false)
    {
        string bossName = string.Empty;
        int phase;

        NetLog.Log.d("BossStatus.GetResourceName...iItemBoss:",iItemBoss,"iItemBossIns:",iItemBoss,"iIsLevelUp:",iIsLevelUp);

        // If either argument is null, the first boss in BossList and
        // APIBossGetNextBossPhase.NextPhase are used instead, so BossList must then be non-empty.
        // Example: BossRBID "rb" with phase 2 gives "rb_2".
        if (iItemBoss == null || iItemBossIns == null) {
            bossName = this.GetCurrentBoss().BossRBID;
            phase = APIBossGetNextBossPhase.NextPhase;
        }
        else {
            bossName = iItemBoss.BossRBID;
            phase = iItemBossIns.Phase;
        }

        NetLog.Log.d("BossStatus.GetResourceName...phase:",phase);

        return bossName + "_" + phase;
    }

    /// <summary>
    /// ボスの名前を取得する
    /// </summary>
    public string GetBossName(ItemBoss iItemBoss = null,ItemBossIns iItemBossIns = null,bool iIsLevel1 = false)
    {
        NetLog.Log.d("BossStatus.GetBossName...iItemBoss:",iItemBoss,"iItemBossIns:",iItemBoss,"iIsLevel1:",iIsLevel1);
        string result = string.Empty;

        // With iIsLevel1 set, iItemBossIns is ignored and the phase comes from the shared
        // BossStatus via StatusAccessor. Otherwise the instance phase is used only when both
        // arguments are given.
        if (iIsLevel1) {
            if (iItemBoss == null) {
                result = GetCurrentBoss().GetBossName(StatusAccessor.Status.BossStatus.Phase);
            }
            else {
                result = iItemBoss.GetBossName(StatusAccessor.Status.BossStatus.Phase);
            }
            
        }
        else {
            if (iItemBoss == null || iItemBossIns == null) {
                result = GetCurrentBoss().GetBossName(StatusAccessor.Status.BossStatus.Phase);
            }
            else {
                NetLog.Log.d("BossStatus.GetBossName Phase:",iItemBossIns.Phase);
                result = iItemBoss.GetBossName(iItemBossIns.Phase);
            }
        }

        return result;
    }

    /// <summary>
    /// すべてのボスの情報を削除する
    /// </summary>
    public void DeleteAllBossList()
    {
        BossList.Clear();
    }

    public void AddBoss(ItemBoss iBoss)
    {
        BossList.Add(iBoss);
    }

    /// <summary>
    /// すべてのお店にいるボスの情報を削除する
    /// </summary>
    public void DeleteAllBossInsList()
    {
        BossInsList.Clear();
    }

    public void AddBossIns(ItemBossIns iBossIns)
    {
        BossInsList.Add(iBossIns);
    }

    // ボスを各配列から探して返す
    public ItemBoss GetBossByRBID(string iRBID)
    {
        // Searches the BossList of the shared instance from StatusAccessor, which may not be this
        // object. Returns null when no BossRBID matches.
        return StatusAccessor.Status.BossStatus.BossList.Find(
            (ItemBoss item2) => {
                return item2.BossRBID == iRBID;
            }
        );
    }

    /// <summary>
    /// Marks the prize on the boss named by APIBossRecvPrize.RBId and on TargetBossIns, then
    /// removes that instance by reference from the shared BossInsList. An unknown id or a null
    /// TargetBossIns throws NullReferenceException.
    /// </summary>
    public void ReceivedPrize()
    {
        string id = APIBossRecvPrize.RBId;

        GetBossByRBID(id).ReceivedPrize();

        TargetBossIns.ReceivedPrize();
        StatusAccessor.Status.BossStatus.BossInsList.Remove(StatusAccessor.Status.BossStatus.TargetBossIns);
    }

    // IsDefeat
    public bool IsDefeat {
        get {
            return isDefeat_;
        }
        set {
            isDefeat_ = value;
        }
    }

    public delegate void OnBossInsListCallback(bool success);
    
}
