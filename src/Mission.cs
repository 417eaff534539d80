/*
 * Tracks player mission progress. Each public event method (cooking, buying, selling, earning gold
 * and so on) raises counters in StatusAccessor.Status.MissionCounter and asks the incomplete
 * missions for that trigger whether they are now met; each hit queues a cleared
 * UserItemMissionStatus. judge then runs a "without_trigger" pass and, if anything is queued,
 * starts sendStatus, which passes one queued status at a time to SetMissionStatus. A successful
 * result returns through APIEventHandler, which grants rewards, lines up child missions in
 * released_, shows the clear dialog and calls sendStatus again. Once queue_ is empty, released
 * missions are introduced one by one; once both lists are empty, CheckAllItems rescans the
 * inventory and calls judge, which fires OnComplete when nothing new cleared.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The instance passes itself to SetMissionStatus in sendStatus, and the server results for those
/// calls reach it through APIEventHandler.
/// </summary>
public class Mission : APIBase.IAPIBaseEventHandler
{
    /// <summary>
    /// Signature of OnComplete, which judge invokes when a check leaves nothing queued.
    /// </summary>
    public delegate void OnCompleteDelegate();

    /// <summary>
    /// Created on the first read of Instance. The private constructor keeps every caller on this
    /// one object, so all event sources share queue_ and released_.
    /// </summary>
    static Mission instance_ = null;

    /// <summary>
    /// Item type codes for the master GetItem lookups. ITEMTYPE_SOUP has the same value "1" as
    /// ITEMTYPE_SOUPRECIPE, so getSoup queries the same type as getSoupRecipe.
    /// </summary>
    private const string ITEMTYPE_SOUPRECIPE = "1";
    private const string ITEMTYPE_NOODLE = "2";
    private const string ITEMTYPE_SOUP = "1";
    private const string ITEMTYPE_GUZAI = "4";
    private const string ITEMTYPE_USEITEM = "5";
    private const string ITEMTYPE_PARTTIMEWORKER = "6";
    /// <summary>
    /// Subcategory codes. CheckAllItems walks the soup recipe, noodle and topping sets of these in
    /// order, and addItem compares a topping's ItemSubCategory against the GUZAITYPE values.
    /// </summary>
    private const string SOUPRECIPETYPE_SHOYU = "1";
    private const string SOUPRECIPETYPE_TONKOTSU = "2";
    private const string SOUPRECIPETYPE_MISO = "3";
    private const string SOUPRECIPETYPE_SIO = "4";
    private const string SOUPRECIPETYPE_GYOKAI = "5";
    private const string SOUPRECIPETYPE_SPECIAL = "6";
    private const string NOODLETYPE_THICK = "1";
    private const string NOODLETYPE_NORMALTHICK = "2";
    private const string NOODLETYPE_SLIM = "3";
    private const string SOUPTYPE_SHOYU = "1";
    private const string SOUPTYPE_TONKOTSU = "2";
    private const string SOUPTYPE_MISO = "3";
    private const string SOUPTYPE_SIO = "4";
    private const string SOUPTYPE_GYOKAI = "5";
    private const string SOUPTYPE_SPECIAL = "6";
    private const string GUZAITYPE_NIKU = "1";
    private const string GUZAITYPE_GYOKAI = "2";
    private const string GUZAITYPE_YASAI = "3";
    private const string GUZAITYPE_YAKUMI = "4";
    private const string GUZAITYPE_SPICE = "5";
    private const string GUZAITYPE_ETC = "6";

    /// <summary>
    /// Cleared statuses waiting to go to the server. checkMission appends to the end and sendStatus
    /// takes from the front, so statuses are sent in the order their missions cleared.
    /// </summary>
    List<UserItemMissionStatus> queue_;
    /// <summary>
    /// Missions waiting for their start scenario or detail dialog. ReleaseMissions fills it, as do
    /// the children of each mission the server confirms as cleared. sendStatus drains it only when
    /// queue_ is empty.
    /// </summary>
    List<ItemClientMission> released_;

    /// <summary>
    /// Called by judge when its check queues nothing. When a pending clear starts the send chain
    /// instead, it can fire only later, from the judge that CheckAllItems calls at the end of the
    /// chain.
    /// </summary>
    public OnCompleteDelegate OnComplete;

    private Mission()
    {
        queue_ = new List<UserItemMissionStatus>();
        released_ = new List<ItemClientMission>();
    }

    public static Mission Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new Mission();
            return instance_;
        }
    }

    /// <summary>
    /// Each get helper asks the master data for the id under one item type code and returns null
    /// when the id is not of that type. The matching is helper only tests that result for null.
    /// </summary>
    private ItemSoupRecipe getSoupRecipe(string id)
    {
        return StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>(ITEMTYPE_SOUPRECIPE, id);
    }

    private bool isSoupRecipe(string id)
    {
        return getSoupRecipe(id) != null;
    }

    private ItemNoodle getNoodle(string id)
    {
        return StatusAccessor.Status.Master.GetItem<ItemNoodle>(ITEMTYPE_NOODLE, id);
    }

    private bool isNoodle(string id)
    {
        return getNoodle(id) != null;
    }

    private ItemSoupRecipe getSoup(string id)
    {
        return StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>(ITEMTYPE_SOUP, id);
    }

    private bool isSoup(string id)
    {
        return getSoup(id) != null;
    }

    private ItemTopping getGuzai(string id)
    {
        return StatusAccessor.Status.Master.GetItem<ItemTopping>(ITEMTYPE_GUZAI, id);
    }

    private bool isGuzai(string id)
    {
        return getGuzai(id) != null;
    }

    private ItemLabor getLabor(string id)
    {
        return StatusAccessor.Status.Master.GetItem<ItemLabor>(ITEMTYPE_PARTTIMEWORKER, id);
    }

    private bool isLabor(string id)
    {
        return getLabor(id) != null;
    }

    /// <summary>
    /// Shops are not looked up by type code. This is a linear scan of ShopTemplateRightsList that
    /// returns the first entry whose ItemId equals id, or null.
    /// </summary>
    private ItemShopTemplateRights getShop(string id)
    {
        foreach (ItemShopTemplateRights shop in StatusAccessor.Status.Master.ShopTemplateRightsList)
        {
            if (shop.ItemId == id) return shop;
        }
        return null;
    }

    private bool isShop(string id)
    {
        return getShop(id) != null;
    }

    private ItemAvatar getAvatar(string id)
    {
        return StatusAccessor.Status.Master.GetItem<ItemAvatar>("7", id);
    }

    private bool isAvatarParts(string id)
    {
        return getAvatar(id) != null;
    }

    /// <summary>
    /// Tries each item type in a fixed order and returns the first hit, so an id present under
    /// several types resolves to the earliest one. getSoup repeats the getSoupRecipe query, so it
    /// adds no new match. Returns null when no type knows the id.
    /// </summary>
    private RamenBaseItem getItem(string id)
    {
        // アイテムを識別する
        // マスターとしてRamenBaseItem(のサブクラス)を取得する

        RamenBaseItem item = null;
        item = getSoupRecipe(id);
        if (item != null) return item;
        item = getNoodle(id);
        if (item != null) return item;
        item = getSoup(id);
        if (item != null) return item;
        item = getGuzai(id);
        if (item != null) return item;
        item = getLabor(id);
        if (item != null) return item;
        item = getShop(id);
        if (item != null) return item;
        item = getAvatar(id);
        if (item != null) return item;

        return null;
    }

    /// <summary>
    /// IDからカテゴリ名を取得
    /// </summary>
    public string GetCategory(string id)
    {
        // Returns an empty string, not null, when getItem finds nothing for the id; GetSubCategory
        // below follows the same rule.
        RamenBaseItem item = getItem(id);
        if (item != null) return item.ItemCategory;
        return string.Empty;
    }

    /// <summary>
    /// IDからサブカテゴリ名を取得
    /// </summary>
    public string GetSubCategory(string id)
    {
        RamenBaseItem item = getItem(id);
        if (item != null) return item.ItemSubCategory;
        return string.Empty;
    }

    /// <summary>
    /// Raises the first-acquisition counters for one item. A noodle raises NoodleCount, a topping
    /// raises ToppingCount plus at most one per-subcategory counter, and a soup recipe raises
    /// SoupRecipeCount; any other id changes nothing. Example: a topping with subcategory "3" adds
    /// one to VegetableToppingCount and one to ToppingCount, while "6" or an unknown code adds only
    /// to ToppingCount. Noodles are tested first, so an id that is both a noodle and a topping
    /// counts only as a noodle.
    /// </summary>
    private void addItem(string id, bool isFirst = false)
    {
        if (isNoodle(id))
        {
            StatusAccessor.Status.MissionCounter.NoodleCount++;
        }
        else
        {
            ItemTopping topping;
            if ((topping = StatusAccessor.Status.Master.GetItem<ItemTopping>(ITEMTYPE_GUZAI, id)) != null)
            {
                string cat = topping.ItemSubCategory;
                if (cat == GUZAITYPE_NIKU)
                {
                    StatusAccessor.Status.MissionCounter.MeatToppingCount++;
                    StatusAccessor.Status.MissionCounter.ToppingCount++;
                }
                else if (cat == GUZAITYPE_GYOKAI)
                {
                    StatusAccessor.Status.MissionCounter.FishToppingCount++;
                    StatusAccessor.Status.MissionCounter.ToppingCount++;
                }
                else if (cat == GUZAITYPE_YASAI)
                {
                    StatusAccessor.Status.MissionCounter.VegetableToppingCount++;
                    StatusAccessor.Status.MissionCounter.ToppingCount++;
                }
                else if (cat == GUZAITYPE_YAKUMI)
                {
                    StatusAccessor.Status.MissionCounter.SpiceToppingCount++;
                    StatusAccessor.Status.MissionCounter.ToppingCount++;
                }
                else if (cat == GUZAITYPE_SPICE)
                {
                    StatusAccessor.Status.MissionCounter.SeasoningToppingCount++;
                    StatusAccessor.Status.MissionCounter.ToppingCount++;
                }
                else
                {
                    StatusAccessor.Status.MissionCounter.ToppingCount++;
                }
            }
            else if (isSoupRecipe(id))
            {
                StatusAccessor.Status.MissionCounter.SoupRecipeCount++;
                Debug.LogWarning(StatusAccessor.Status.MissionCounter.SoupRecipeCount);
            }
        }
    }

    /// <summary>
    /// トップからのおまかせ構想
    /// </summary>
    public bool Omatase()
    {
        if (V2Tutorial.IsTutorial) return false;

        // Raised before the check, so any mission condition that reads MissionCounter during
        // checkMissions already sees this event.
        StatusAccessor.Status.MissionCounter.OmataseCount++;
        checkMissions("Omatase", null, 1);
        return judge();
    }

    private void CookedRamenTimes(string[] ids = null)
    {
        checkMissions("CookedRamenTimes", ids, 1);
    }

    /// <summary>
    /// ラーメンが完成した
    /// 完成した数ずつ呼ばれる
    /// </summary>
    /// <param name="ids">できたラーメン</param>
    /// <param name="aCount">作成数</param>
    public bool CookedRamen(string[] ids, int aCount = 1)
    {
        if (V2Tutorial.IsTutorial) return false;

        // Two triggers run per call. "CookedRamenTimes" always advances by 1 and "CookedRamen"
        // advances by aCount. A call with aCount 3 therefore adds 1 to per-call missions, 3 to
        // quantity missions and 1 to RamenCompleteCount. The "Times" check runs before the counter
        // changes; the "CookedRamen" check runs after.
        CookedRamenTimes(ids);
        StatusAccessor.Status.MissionCounter.RamenCompleteCount++;
        checkMissions("CookedRamen", ids, aCount);
        return judge(ids);
    }

    private void CookedSoupTimes(string[] ids = null)
    {
        checkMissions("CookedSoupTimes", ids, 1);
    }

    /// <summary>
    /// スープが完成した
    /// </summary>
    /// <param name="id">スープ</param>
    public bool CookedSoup(string id, int aCount = 1)
    {
        if (V2Tutorial.IsTutorial) return false;

        // Same split as CookedRamen for a single soup id, but the closing judge gets no ids, so
        // its without_trigger pass sees none.
        CookedSoupTimes(new string[]{id});
        StatusAccessor.Status.MissionCounter.SoupCompleteCount++;
        checkMissions("CookedSoup", new string[]{id}, aCount);
        return judge();
    }

    /// <summary>
    /// スープを買った
    /// 買った数だけ呼ぶんじゃない1個ずつよばなければならない
    /// </summary>
    /// <param name="id">スープ</param>
    public bool BoughtFood(string id, bool isFirst = false)
    {
        if (V2Tutorial.IsTutorial) return false;

        // The counters are raised here once. The Got* calls below leave isFirst false, so the same
        // purchase is not counted twice.
        if (isFirst) addItem(id);
        var id2 = new string[]{id};
        checkMissions("BoughtFood", id2, 1);

        // After the "BoughtFood" check, a noodle, topping or soup recipe also runs its Got*
        // trigger, and that call's judge gives the return value. Only other items reach the judge
        // at the end. Example: buying a noodle checks both "BoughtFood" and "GotNoodle" missions.
        if (isNoodle(id)) return GotNoodle(id);
        else if (getGuzai(id) != null) return GotTopping(id);
        else if (isSoupRecipe(id)) return GotSoupRecipe(id);

        return judge(id2);
    }

    /// <summary>
    /// Forwards unchanged to BoughtFood; the Obsolete attribute flags each use. The other Obsolete
    /// members below forward the same way.
    /// </summary>
    [System.Obsolete("\"BoughtIngredient\" is Deprecated. use \"BoughtFood\"")]
    public bool BoughtIngredient(string id, bool isFirst = false)
    {
        return BoughtFood(id, isFirst);
    }

    public bool BoughtAvatarParts(string id, bool isFirst = false)
    {
        if (V2Tutorial.IsTutorial) return false;
        var id2 = new string[] { id };
        checkMissions("BoughtAvatarParts", id2, 1);
        return judge(id2);
    }

    [System.Obsolete("\"BoughtCloths\" is Deprecated. use \"BoughtAvatarParts\"")]
    public bool BoughtCloths(string id, bool isFirst = false)
    {
        return BoughtAvatarParts(id, isFirst);
    }


    /// <summary>
    /// ラーメンを売った
    /// </summary>
    public bool SoldRamen(int aCount = 1)
    {
        if (V2Tutorial.IsTutorial) return false;

        // The full aCount goes to SellCount and is passed as the increment, so selling 4 at once
        // advances quantity missions by 4 in one step.
        StatusAccessor.Status.MissionCounter.SellCount += aCount;
        checkMissions("SoldRamen", null, aCount);
        return judge();
    }

    /// <summary>
    /// ラーメンを自分で食べた
    /// </summary>
    public bool NamedRamen()
    {
        return false;
    }

    /// <summary>
    /// ラーメンを届けて、お客が食べた
    /// </summary>
    public bool AteRamen()
    {
        if (V2Tutorial.IsTutorial) return false;

        StatusAccessor.Status.MissionCounter.EatCount++;
        checkMissions("AteRamen", null, 1);
        return judge();
    }

    /// <summary>
    /// マイプロフ画面で着替えた
    /// </summary>
    public bool ChangedAvatarParts(string[] ids = null)
    {
        if (V2Tutorial.IsTutorial) return false;

        checkMissions("ChangedAvatarParts", ids, 1);
        return judge(ids);
    }
    [System.Obsolete("\"ChangedCloths\" is Deprecated. use \"ChangedAvatarParts\"")]
    public bool ChangedCloths(string[] ids = null)
    {
        return ChangedAvatarParts(ids);
    }

    /// <summary>
    /// 異国のラーメン屋からラーメンが届いた
    /// </summary>
    public bool Gifted(string id)
    {
        if (V2Tutorial.IsTutorial) return false;

        StatusAccessor.Status.MissionCounter.PresentCount++;
        var idList = new string[]{id};
        checkMissions("Gifted", idList, 1);
        return judge(idList);
    }

    /// <summary>
    /// 店を拡張した
    /// </summary>
    public bool ExpandedShop(string size)
    {
        if (V2Tutorial.IsTutorial) return false;
        checkMissions("ExpandedShop", null, 1);
        return judge();
    }

    /// <summary>
    /// 厨房を変更した
    /// </summary>
    public bool RemodeledShop(string id)
    {
        if (V2Tutorial.IsTutorial) return false;

        StatusAccessor.Status.MissionCounter.ShopChangeCount++;
        var idList = new string[]{id};
        checkMissions("RemodeledShop", idList, 1);
        return judge(idList);
    }

    /// <summary>
    /// vs対戦した（勝負・ラーメン交換）
    /// </summary>
    public bool Fought()
    {
        if (V2Tutorial.IsTutorial) return false;

        // Only the counter changes here. No trigger-specific check runs, so the one mission check
        // is judge's without_trigger pass; Reviewed works the same way.
        StatusAccessor.Status.MissionCounter.FriendBattleCount++;
        return judge();
    }

    public bool Won()
    {
        //フレンド対戦の勝利
        return false;
    }

    /// <summary>
    /// 店の設備を追加した
    /// </summary>
    /// <param name="id">店設備</param>
    public bool AddedIngredient(string id, bool isFirst = false)
    {
        return false;
    }

    /// <summary>
    /// レベルアップ！（ぼく）
    /// </summary>
    public bool LevelUp()
    {
        if (V2Tutorial.IsTutorial) return false;

        // "LevelUp" is checked with inc 0. Unlike judge, this never calls OnComplete. After
        // recording whether anything is queued, ReleaseMissions collects newly available missions
        // and starts sendStatus, which still drains queue_ before releasing any of them. The
        // return value reflects clears only, not releases.
        checkMissions("LevelUp");
        checkMissions("without_trigger", null, 0);
        bool result = queue_.Count > 0;
        ReleaseMissions();
        return result;
    }

    /// <summary>
    /// バイトを雇い入れた
    /// </summary>
    public bool Employed(string[] ids)
    {
        if (V2Tutorial.IsTutorial) return false;

        checkMissions("Employed", ids, 1);
        return judge(ids);
    }

    /// <summary>
    /// レジが肩代わりしてくれた
    /// </summary>
    public bool Helped()
    {
        if (V2Tutorial.IsTutorial) return false;

        StatusAccessor.Status.MissionCounter.HelpCount++;
        checkMissions("Helped", null, 1);
        return judge();
    }

    /// <summary>
    /// ラーメンを届けた
    /// </summary>
    public bool Delivered(string id)
    {
        // Delivered has no tutorial guard of its own. During the tutorial checkMissions returns at
        // once, but judge still runs and may send what queue_ already holds or call OnComplete.
        var id2 = new string[]{id};
        checkMissions("Delivered", id2, 1);
        return judge(id2);
    }

    /// <summary>
    /// ストーリー上で対戦して勝った
    /// </summary>
    public bool Reviewed()
    {
        if (V2Tutorial.IsTutorial) return false;

        StatusAccessor.Status.MissionCounter.StoryBattleCount++;
        return judge();
    }

    /// <summary>
    /// スープの製法を手に入れた
    /// </summary>
    public bool GotSoupRecipe(string id, bool isFirst = false)
    {
        if (V2Tutorial.IsTutorial) return false;

        // addItem runs only for a first acquisition of an id that really is a soup recipe.
        // GotTopping and GotNoodle guard the same way with their own type test.
        if (isFirst && isSoupRecipe(id)) addItem(id);
        var id2 = new string[]{id};
        checkMissions("GotSoupRecipe", id2, 1);
        return judge(id2);
    }

    /// <summary>
    /// 具材を手に入れた
    /// </summary>
    public bool GotTopping(string id, bool isFirst = false)
    {
        if (V2Tutorial.IsTutorial) return false;

        if (isFirst && isGuzai(id)) addItem(id);
        var id2 = new string[]{id};
        checkMissions("GotTopping", id2, 1);
        return judge(id2);
    }

    [System.Obsolete("\"GotIngredient\" is Deprecated. use \"GotTopping\"")]
    public bool GotIngredient(string id, bool isFirst = false)
    {
        return GotTopping(id, isFirst);
    }

    /// <summary>
    /// 麺を手に入れた
    /// </summary>
    public bool GotNoodle(string id, bool isFirst = false)
    {
        if (V2Tutorial.IsTutorial) return false;

        if (isFirst && isNoodle(id)) addItem(id);
        var id2 = new string[]{id};
        checkMissions("GotNoodle", id2, 1);
        return judge(id2);
    }

    /// <summary>
    /// 所持ゴールドが増えた
    /// </summary>
    public bool EarnedGold(long gold)
    {
        if (V2Tutorial.IsTutorial) return false;

        // The gold amount itself is the increment, so earning 500 adds 500 to TotalEarnings and
        // advances amount-based missions by 500. PaidGold, GotExp, PaidCoin and PlayedGacha pass
        // their amounts the same way.
        StatusAccessor.Status.MissionCounter.TotalEarnings += gold;
        checkMissions("EarnedGold", null, gold);
        return judge();
    }

    /// <summary>
    /// ゴールドを支払った
    /// </summary>
    public bool PaidGold(long gold)
    {
        if (V2Tutorial.IsTutorial) return false;

        StatusAccessor.Status.MissionCounter.PaidGold += gold;
        checkMissions("PaidGold", null, gold);
        return judge();
    }

    /// <summary>
    /// 経験値を獲得
    /// </summary>
    public bool GotExp(long exp)
    {
        if (V2Tutorial.IsTutorial) return false;

        checkMissions("GotExp", null, exp);
        return judge();
    }

    /// <summary>
    /// ガチャ回した（種類指定）
    /// </summary>
    public bool PlayedGacha(string id, int count = 1)
    {
        if (V2Tutorial.IsTutorial) return false;

        var id2 = new string[]{id};
        checkMissions("PlayedGacha", id2, count);
        return judge(id2);
    }

    /// <summary>
    /// コインを支払った
    /// </summary>
    public bool PaidCoin(long coin)
    {
        if (V2Tutorial.IsTutorial) return false;

        checkMissions("PaidCoin", null, coin);
        return judge();
    }

    /// <summary>
    /// ガチャチケットを使った
    /// </summary>
    public bool UsedGachaTicket(string id)
    {
        if (V2Tutorial.IsTutorial) return false;

        var id2 = new string[]{id};
        checkMissions("UsedGachaTicket", id2, 1);
        return judge(id2);
    }

    /// <summary>
    /// 招待メール送信
    /// </summary>
    public bool InviteFriend()
    {
        if (V2Tutorial.IsTutorial) return false;

        checkMissions("InviteFriend", null, 1);
        return judge();
    }

    /// <summary>
    /// ログイン回数が達した
    /// </summary>
    public bool CheckLoginedCount()
    {
        if (V2Tutorial.IsTutorial) return false;

        checkMissions("CheckLoginedCount");
        return judge();
    }

    /// <summary>
    /// 対戦勝利回数達した
    /// </summary>
    public bool CheckVsWinTodayCount()
    {
        if (V2Tutorial.IsTutorial) return false;

        checkMissions("CheckVsWinTodayCount");
        return judge();
    }

    /// <summary>
    /// チュートリアル終了
    /// </summary>
    public bool CompleteTutorial()
    {
        if (V2Tutorial.IsTutorial) return false;

        checkMissions("CompleteTutorial");
        return judge();
    }

    /// <summary>
    /// だれかを応急処置した
    /// </summary>
    public bool Treated(string id)
    {
        if (V2Tutorial.IsTutorial) return false;

        var id2 = new string[]{id};
        checkMissions("Treated", id2, 1);
        // Unlike Supported and ClearedTraining, the judge here gets no ids.
        return judge();
    }

    /// <summary>
    /// だれかを応援した
    /// </summary>
    public bool Supported(string id)
    {
        if (V2Tutorial.IsTutorial) return false;

        var id2 = new string[]{id};
        checkMissions("Supported", id2, 1);
        return judge(id2);
    }

    /// <summary>
    /// だれかを一人で倒した
    /// </summary>
    public bool ClearedTraining(string id)
    {
        if (V2Tutorial.IsTutorial) return false;

        var id2 = new string[]{id};
        checkMissions("ClearedTraining", id2, 1);
        return judge(id2);
    }

    public bool Check(OnCompleteDelegate onComplete = null)
    {
        // Runs only judge's without_trigger pass. It either starts sending a clear it finds or
        // calls OnComplete.
        return judge();
    }

    /// <summary>
    /// Checks "without_trigger" missions with inc 0, so they can clear on current state alone. A
    /// non-empty queue_ afterwards, including clears queued by the caller's own checks just before,
    /// starts sendStatus and returns true. An empty queue_ calls OnComplete and returns false.
    /// </summary>
    private bool judge(string[] idList = null)
    {
        checkMissions("without_trigger", idList, 0);
        bool result = queue_.Count > 0;
        if (result)
        {
            sendStatus();
        }
        else
        {
            if (OnComplete != null) OnComplete();
        }
        return result;
    }

    /// <summary>
    /// Advances the chain by one step, in priority order: first the oldest queued status, then the
    /// oldest released mission, and when both are empty a full rescan through CheckAllItems. If
    /// SetMissionStatus returns false, the next status is tried at once by recursion. If it returns
    /// true, the chain resumes only when APIEventHandler or a dialog or scenario callback calls
    /// sendStatus.
    /// </summary>
    private void sendStatus(ItemClientMission mission = null)
    {
        if (queue_.Count > 0)
        {
            UserItemMissionStatus status = queue_[0];
            queue_.RemoveAt(0);
            if (!status.SetMissionStatus(this))
            {
                sendStatus();
            }
        }
        else if (released_.Count > 0)
        {
            ItemClientMission newMission = released_[0];
            released_.RemoveAt(0);
            ReleaseMission(newMission);
        }
        else
        {
            CheckAllItems();
        }
    }

    /// <summary>
    /// Only a successful APICmissionSetMissionStatus result is acted on. For a failure or any other
    /// sender, no sendStatus follows and the chain stops. The cleared missions are read from the
    /// static ClearNum and Missions of that API class.
    /// </summary>
    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        if (iSuccess)
        {
            if (iSender is APICmissionSetMissionStatus)
            {
                for (int n = 0, count = APICmissionSetMissionStatus.ClearNum; n < count; n++)
                {
                    APICmissionSetMissionStatus.Mission mission = APICmissionSetMissionStatus.Missions[n];

                    ItemClientMission item = StatusAccessor.Status.Master.ClientMissionList.GetMission(mission.MissionId);
                    Debug.LogWarning("MissionId " + mission.MissionId);
                    // ここに サーバサイドでクリア完了になった処理
                    FoxUtils.CallMission(item.Cond.Fox);
                    //報酬付与とか
                    item.IsNew = false;
                    // Each reward adds one to PresentBoxCount and is granted through GotItem. flg3
                    // is true when GetItemCount reports a negative count for that type and id
                    // before the grant.
                    for (int i = 0, r = mission.RewardNum; i < r; i++)
                    {
                        APICmissionSetMissionStatus.Reward reward = mission.Rewards[i];
                        bool flg3 = StatusAccessor.Status.MyStatus.ItemList.GetItemCount(reward.TypeId, reward.ItemId, -1) < 0;
                        StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
                        StatusAccessor.Status.MyStatus.GotItem(reward.TypeId,reward.ItemId,reward.Num, flg3, true);
                    }
                    // Posted once per cleared mission, after its rewards, so listeners can refresh
                    // the shown status.
                    NotificationCenter.DefaultCenter.PostNotification(null, "OnChangeStatus");
                    // クリアした場合の後続ミッションの解禁
                    foreach ( ItemClientMission i in item.Children) released_.Add(i);

                    // Outside the tutorial the chain continues per cleared mission. A visible
                    // mission first shows the clear dialog, then plays its finish scenario if it
                    // has one, and only the last of these callbacks calls sendStatus; a hidden
                    // mission continues at once. During the tutorial nothing here calls
                    // sendStatus, and a response with several clears calls it once per mission.
                    if (!V2Tutorial.IsTutorial)
                    {
                        if (item.IsVisible)
                        {
                            DialogMissionClear.Show(mission.MissionId, delegate(Component aSender, Hashtable aData)
                            {
                                if (item.HasFinScenario)
                                {
                                    Scenario.PlayWithArray(item.FinScenarios,
                                       delegate()
                                       {
                                           sendStatus();
                                       });
                                }
                                else
                                {
                                    sendStatus();
                                }
                            });
                        }
                        else
                            sendStatus();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds each mission from the empty-trigger incomplete list whose start scenario has not
    /// played. It then refreshes the new-mission count and badges and starts sendStatus. The
    /// returned count is read after sendStatus, which may already have taken one mission off
    /// released_.
    /// </summary>
    public bool ReleaseMissions()
    {
        if (V2Tutorial.IsTutorial) return false;

        ClientMissionList missionList = StatusAccessor.Status.Master.ClientMissionList.GetIncompleteMissions(string.Empty);
        foreach (ItemClientMission mission in missionList)
        {
            if (!mission.IsPlayedScenario) released_.Add(mission);
        }
        StatusAccessor.Status.Master.ClientMissionList.RecalcNewCount();
        MainUI.UpdateBadges();
        this.sendStatus();
        return released_.Count > 0;
    }

    private void ReleaseMission(ItemClientMission mission)
    {
        // An already cleared mission, or one whose scenario has played, just moves the chain on;
        // this also absorbs a mission listed twice in released_. Otherwise the start scenario
        // plays if there is one, and IsPlayedScenario is set so the mission is not introduced
        // again. The detail dialog shows when IsPlayScenario is set, and a mission with no trigger
        // is checked on the spot before sendStatus continues.
        if (!mission.IsClear && !mission.IsPlayedScenario)
        {
            if (mission.HasStartScenario)
            {
                Scenario.PlayWithArray(mission.StartScenarios,
                    delegate()
                    {
                        mission.IsPlayedScenario = true;
                        if (mission.IsPlayScenario)
                        {
                            DialogMissionDetail.Show(mission.MissionId,
                                delegate(Component aSender, Hashtable aData)
                                {
                                    if (string.IsNullOrEmpty(mission.Cond.Trigger)) checkMission(mission);
                                    sendStatus();
                                });
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(mission.Cond.Trigger)) checkMission(mission);
                            sendStatus();
                        }
                    });
            }
            else
            {
                // Same steps as the scenario callback above, run immediately.
                mission.IsPlayedScenario = true;
                if (mission.IsPlayScenario)
                {
                    DialogMissionDetail.Show(mission.MissionId,
                        delegate(Component aSender, Hashtable aData)
                        {
                            if (string.IsNullOrEmpty(mission.Cond.Trigger)) checkMission(mission);
                            sendStatus();
                        });
                }
                else
                {
                    if (string.IsNullOrEmpty(mission.Cond.Trigger)) checkMission(mission);
                    sendStatus();
                }
            }
        }
        else
        {
            sendStatus();
        }
    }

    /// <summary>
    /// Picks the first uncleared mission among the first count entries, where count is the server
    /// value "recommend_mission_count" (default: the whole list), capped by Math.Min. Failing that,
    /// it returns the first uncleared limited mission anywhere in the list, or null. Example: with
    /// count 2 and both leading entries cleared, an uncleared mission at position 3 is skipped
    /// unless it is limited.
    /// </summary>
    public ItemClientMission GetTickerItemMission()
    {
        ClientMissionList list = StatusAccessor.Status.Master.ClientMissionList.GetMissions(string.Empty, 0);
        int count = StatusAccessor.Status.ServerStatus.GetInt("recommend_mission_count", list.Count);
        // クリア済みでないかつ 新着未着に関わらず 並び順の一番初め
        for (int n = 0, len = Math.Min(list.Count, count); n < len; n++)
        {
            ItemClientMission mission = list[n];
            if (mission != null && !mission.IsClear) return mission;
        }
        // クリア済みでないかつ 新着
        foreach (var i in list) if (i.IsLimited && !i.IsClear) return i;
        return null;
    }

    /// <summary>
    /// Recomputes the ticker pick on every read.
    /// </summary>
    public bool IsTickerDisplayed
    {
        get { return GetTickerItemMission() != null; }
    }

    /// <summary>
    /// Skips cleared missions; otherwise mission.Check decides from idList and inc. A hit reuses
    /// the mission's existing MissionStatus or creates one, marks it cleared and not new, and
    /// appends it to queue_. Nothing reaches the server until sendStatus. Returns whether a status
    /// was queued.
    /// </summary>
    private bool checkMission(ItemClientMission mission, string[] idList = null, long inc = 0)
    {
        if (!mission.IsClear && mission.Check(idList, inc))
        {
            UserItemMissionStatus status = mission.MissionStatus;
            if (status == null) status = new UserItemMissionStatus(mission.MissionId);
            status.IsClear = true;
            status.IsNew = false;
            queue_.Add(status);
            return true;
        }
        return false;
    }

    /// <summary>
    /// ミッションを達成しているかチェックする
    /// </summary>
    /// <param name="trigger">ミッション達成タイミング</param>
    /// <param name="idList">ミッションのキーになるカテゴリ</param>
    /// <param name="inc">ミッションのキーがint系の数字の場合の増加分</param>
    public void checkMissions(string trigger = "", string[] idList = null, long inc = 0)
    {
        // During the tutorial no mission is checked. Otherwise each incomplete mission for the
        // trigger is checked in list order, with the same ids and increment.
        if (V2Tutorial.IsTutorial) return;

        ClientMissionList missionList = StatusAccessor.Status.Master.ClientMissionList.GetIncompleteMissions(trigger);
        foreach (ItemClientMission mission in missionList)
        {
            checkMission(mission, idList, inc);
        }
    }

    /// <summary>
    /// 	装備とかインベントリとかラーメンとかをミッション達成チェックする
    /// </summary>
    /// <param name="items">チェックしたいアイテム類</param>
    private bool CheckItems<T>(List<T> items) where T : UserItem
    {
        // Replays each item as a purchase through BoughtFood, leaving isFirst false so counters
        // stay unchanged. Stops at the first item that leads to a clear and leaves the rest
        // unchecked.
        foreach (T item in items)
        {
            if (BoughtFood(item.ItemId)) return true;
        }
        return false;
    }
    private string[] GetIds<T>(List<T> items) where T : UserItem
    {
        // A null list yields an empty array rather than null, so checkMissions always receives an
        // array.
        int count = items == null ? 0 : items.Count;
        string[] ids = new string[count];
        for (int i = 0, len = count; i < len; i++)
            ids[i] = items[i].ItemId;
        return ids;
    }

    /// <summary>
    /// アイテムやスープもろもろミッションが達成しているか丸めて調べる
    /// </summary>
    public bool CheckAllItems()
    {
        // Re-derives checks from current holdings rather than from an event. The shop triggers run
        // only when the current layout id matches a shop template rights entry. It ends in judge,
        // which restarts sendStatus on a new clear or calls OnComplete, so the sendStatus and
        // CheckAllItems loop ends only when a rescan clears nothing.
        MyStatus status = StatusAccessor.Status.MyStatus;
        UserItemList list = status.ItemList;

        string[] subType_noodle = { NOODLETYPE_THICK, NOODLETYPE_NORMALTHICK, NOODLETYPE_SLIM };
        string[] subType_soup = { SOUPRECIPETYPE_SHOYU, SOUPRECIPETYPE_TONKOTSU, SOUPRECIPETYPE_MISO, SOUPRECIPETYPE_SIO, SOUPRECIPETYPE_GYOKAI, SOUPRECIPETYPE_SPECIAL };

        // One checkMissions call per subcategory, each with inc 1, so each check sees only that
        // subcategory's owned ids. A subcategory the player owns nothing of still runs, with an
        // empty array.
        for (int i = 0, len = subType_soup.Length; i < len; i++)
        {
            List<UserItemSoupRecipe> ssrs = list.GetItems<UserItemSoupRecipe>(ITEMTYPE_SOUPRECIPE, subType_soup[i]);
            string[] ids = GetIds(ssrs);
            checkMissions("GotSoupRecipe", ids, 1);
        }
        for (int i = 0, len = subType_noodle.Length; i < len; i++)
        {
            List<UserItemNoodle> uns = list.GetItems<UserItemNoodle>(ITEMTYPE_NOODLE, subType_noodle[i]);
            string[] ids = GetIds(uns);
            checkMissions("GotNoodle", ids, 1);
        }
        string[] subType_topping = { GUZAITYPE_NIKU, GUZAITYPE_GYOKAI, GUZAITYPE_YASAI, GUZAITYPE_YAKUMI, GUZAITYPE_SPICE, GUZAITYPE_ETC };
        for (int i = 0, len = subType_topping.Length; i < len; i++)
        {
            List<UserItemTopping> uts = list.GetItems<UserItemTopping>(ITEMTYPE_GUZAI, subType_topping[i]);
            string[] ids = GetIds(uts);
            checkMissions("GotTopping", ids, 1);
        }
        List<ItemShopTemplateRights> rights = StatusAccessor.Status.Master.ShopTemplateRightsList;
        ItemShopTemplateRights geki = null;
        // Linear search for the rights entry of the current layout; the first match wins.
        for (int i = 0, len = rights.Count; i < len; i++)
        {
            if (rights[i].ItemId == status.ShopStatus.LayoutID)
            {
                geki = rights[i];
                break;
            }
        }
        if (geki != null)
        {
            checkMissions("ExpandedShop", null, 1);
            checkMissions("RemodeledShop", new string[]{geki.ItemId}, 1);
        }
        checkMissions("AteRamen", null, 1);
        checkMissions("Helped", null, 1);
        return judge();
    }
}
