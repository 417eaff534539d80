/*
 * Holds one gacha entry for listing and buying. The list constructor copies a server GachaItem,
 * maps its numeric status code onto Gacha2Status, and calls addWay once per payment way. Each
 * ItemGacha2Way therefore carries both the way's own price data and gacha-level fields copied from
 * the header. WayNum counts the ways added through addWay. The price and name helpers scan
 * WayItems by payment type: getProperPrice returns the first match, while the ticket and
 * ingredient names come from the last match.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガチャ情報(新)
/// </summary>
public class ItemGacha2 : ItemBaseItem
{
    /// <summary>
    /// GOLD and COIN take 0 and 1 by position, while TICKET and GUZAI have explicit codes; ways
    /// store these as plain ints and are compared through casts.
    /// </summary>
    public enum PointType
    {
        GOLD,		// キンカ
        COIN,		// ラーコイン
        TICKET = 6,
        GUZAI = 9,
    }

    /// <summary>
    /// ガチャ種別
    /// </summary>
    public enum GachaTypes
    {
        NORMAL = 0,	// 通常
        CHAIN = 1,	// 限定
    }

    /// <summary>
    /// ガチャ抽選状況
    /// </summary>
    public enum Gacha2Status
    {
        /// <summary>
        /// Values run 0 to 5 in declaration order, but both status switches map the server codes
        /// explicitly, so they do not depend on this order.
        /// </summary>
        AVAILABLE = 0,   //ガチャ引ける
        REACHED_TO_MAX,  //ゲーム内序盤においてひける回数ちょうど引いてもう引けない
        UNDER_MIN_LEVEL,  //最小レベルに満たないのでひけない
        OVER_MAX_LEVEL,  //最大レベルを超えているのでひけない
        DREW_ONCE_PER_PLAYER,  //期間内に１回数しか引けないがもう引いている
        EXCEED_IMGAME_LIMIT  // ギルドのガチャ回数上限を超えている
    }

    /// <summary>
    /// ガチャの抽選方法情報
    /// </summary>
    public struct ItemGacha2Way
    {
        /// <summary>
        /// Holds a PointType code as an int, and is compared with (int)PointType values by the
        /// lookup helpers.
        /// </summary>
        public int PointType;		// 支払い種別
        public int Price;			// 価格
        public string TypeId;		// 支払いアイテム種別
        public string ItemId;		// 支払いアイテムID
        public int OwnNum;			// 所持数
        public string GachaId;		// ガチャID
        public string BonusGachaId;	// チャレンジ(ボーナス)ガチャID
        public int BonusGachaNum;	// チャレンジ(ボーナス)ガチャ必要数
        public int DrawItemCount;	// 一回の抽選で当たる数
        public Gacha2Status status;	// ガチャ抽選状況
        public int CurDrawCount;	// ユーザーが最後に引いた時の回数
        public long PeriodBegin;	// 開始日時
    }

    public string GachaId;
    public string Caption;				// アイテムに関する説明
    public string Description;				// アイテムに関する説明
    public bool IsDisplay;
    public string BonusGachaId;			// チャレンジ(ボーナス)ガチャID(seq_chain_gacha_key)
    public int BonusGachaNum;				// チャレンジ(ボーナス)ガチャ必要数
    public int WayNum;			// ガチャの抽選方法の数

    public List<ItemGacha2Way> WayItems;

    public Gacha2Status Status;// ガチャ抽選状況

    public int CurDrawCount;// ユーザーが最後に引いた時の回数
    public bool IsDispCount;			// ガチャ排出アイテム数を表示するか
    public long PeriodBegin;// 開始日時（過度期間）
    public long PeriodEnd;// 終了日時（配布期間)
    public int MaxCount;
    public int GcurDrawCount;// SPG引いた回数
    public int GMaxCount;// SPGガチャ回数上限
    public int MinLevel;	// 必要レベル
    public int MaxLevel;	// 最大レベル
    public int TabName;	//タブの名前
    public string GroupId;	// グループID
    public bool IsSpecial;	// SPガチャかどうか
    public int DrawItemCount;//一回の抽選で当たる数

    //
    // ガチャボックス用
    //
    public bool IsBox;					// ガチャボックス対象か
    public int BoxResetMode;			// あたり枠排出数リセット方式(0...初回のみ) 1...排出毎
    public string BoxRewardId;			// あたり枠報酬ID
    public int BoxDrawCount;			// あたり枠必須排出数
    public int BoxRemain;				// あたり枠残数(server update)
    /////////////////////////

    public ItemGacha2()
    {
        // Only the list is created; WayNum stays 0 and every other field keeps its default.
        WayItems = new List<ItemGacha2Way>();
    }

    public ItemGacha2(APIGacha2GetGachaList.GachaItem item)
    {
        //ガチャID
        this.GachaId = item.GachaId;
        // The gacha ID is written to GachaId, Id and ItemId alike, so code reading any of the
        // three sees the same value.
        this.Id = item.GachaId;	//contractManagerに送る時に使っているので

        this.ItemId = item.GachaId;	//大部分のPageで共通で使われているので

        //タイトル
        this.Caption = item.Caption;
        //説明文
        this.Description = item.Description;
        //タイトルの別名みたいな感じで使われているので
        this.ItemName = item.Caption;
        //表示するか否か
        this.IsDisplay = item.IsDisplay;
        //チャレンジ(ボーナス)ガチャID
        this.BonusGachaId = item.BonusGachaId;
        //チャレンジ(ボーナス)ガチャ必要数
        this.BonusGachaNum = item.BonusGachaNum;

        //２回以上引く奴らはLine単位で切って配列に突っ込んであげよう
        this.WayNum = 0;
        // The counter and list are reset before the loop so that WayNum ends equal to the number
        // of ways added. The loop reads item.WayNum entries from item.WayItems, so that array must
        // hold at least that many.
        this.WayItems = new List<ItemGacha2Way>();
        for (int i = 0; i < item.WayNum; i++)
        {
            addWay(item.WayItems[i], item);
        }
        //headerにstatusが入っていないので、直接指定指せてあげよう
        switch (item.Status)
        {
            // A code outside 0 to 5 matches no case and leaves Status at its default, AVAILABLE.
            case 0:
                this.Status = Gacha2Status.AVAILABLE;
                break;
            case 1:
                this.Status = Gacha2Status.REACHED_TO_MAX;
                break;
            case 2:
                this.Status = Gacha2Status.UNDER_MIN_LEVEL;
                break;
            case 3:
                this.Status = Gacha2Status.OVER_MAX_LEVEL;
                break;
            case 4:
                this.Status = Gacha2Status.DREW_ONCE_PER_PLAYER;
                break;
            case 5:
                this.Status = Gacha2Status.EXCEED_IMGAME_LIMIT;
                break;
        }

        //ユーザーが最後に引いた時の回数
        this.CurDrawCount = item.CurDrawCount;
        // ガチャ排出アイテム数を表示するか
        this.IsDispCount = item.IsDispCount;
        //開始日時（過度期間）
        this.PeriodBegin = item.PeriodBegin;
        //終了日時（配布期間)
        this.PeriodEnd = item.PeriodEnd;
        //回数上限
        this.MaxCount = item.MaxCount;
        //ユーザーが最後に引いた時の回数
        this.GcurDrawCount = item.GcurDrawCount;
        //回数上限
        this.GMaxCount = item.GMaxCount;
        //プレイヤーレベル下限
        this.MinLevel = item.MinLevel;
        //プレイヤーレベル上限
        this.MaxLevel = item.MaxLevel;
        //タブの名前
        this.TabName = item.TabName;
        //グループID
        this.GroupId = item.GroupId;
        //SPGかどうか
        this.IsSpecial = item.IsSpecial;
        //一回の抽選で当たる数を格納
        this.DrawItemCount = item.DrawItemCount;
        //ガチャBOX情報
        this.IsBox = item.IsBox;
        this.BoxResetMode = item.BoxResetMode;
        this.BoxRewardId = item.BoxRewardId;
        this.BoxDrawCount = item.BoxDrawCount;
        this.BoxRemain = item.BoxRemain;
    }

    /// <summary>
    /// APInGacha2GetGachaListのway用構造体とgachaの構造体の両方を利用する感じに添加
    /// </summary>
    /// <param name="way">way用のデータ</param>
    /// <param name="gachaitem">headerの中に入っているstatusを添加する際に入ってるので御注意せよ</param>
    public void addWay(APIGacha2GetGachaList.WayItem way, APIGacha2GetGachaList.GachaItem gachaitem)
    {
        // The struct is filled locally and copied into the list by Add; later edits to this local
        // would not reach the stored entry.
        ItemGacha2Way gachaitemway = new ItemGacha2Way();
        gachaitemway.PointType = way.PointType;
        gachaitemway.Price = way.Price;
        gachaitemway.TypeId = way.TypeId;
        gachaitemway.ItemId = way.ItemId;
        gachaitemway.OwnNum = way.OwnNum;
        // These header fields are duplicated into every way so that a single way can be handed on
        // without its parent gacha.
        gachaitemway.GachaId = gachaitem.GachaId;
        gachaitemway.BonusGachaId = gachaitem.BonusGachaId;
        gachaitemway.BonusGachaNum = gachaitem.BonusGachaNum;
        gachaitemway.DrawItemCount = gachaitem.DrawItemCount;
        // Same code mapping as the constructor; an unmatched code leaves the way's status at
        // AVAILABLE.
        switch (gachaitem.Status)
        {
            case 0:
                gachaitemway.status = Gacha2Status.AVAILABLE;
                break;
            case 1:
                gachaitemway.status = Gacha2Status.REACHED_TO_MAX;
                break;
            case 2:
                gachaitemway.status = Gacha2Status.UNDER_MIN_LEVEL;
                break;
            case 3:
                gachaitemway.status = Gacha2Status.OVER_MAX_LEVEL;
                break;
            case 4:
                gachaitemway.status = Gacha2Status.DREW_ONCE_PER_PLAYER;
                break;
            case 5:
                gachaitemway.status = Gacha2Status.EXCEED_IMGAME_LIMIT;
                break;
        }
        gachaitemway.CurDrawCount = gachaitem.CurDrawCount;
        gachaitemway.PeriodBegin = gachaitem.PeriodBegin;
        this.WayItems.Add(gachaitemway);
        // Incremented together with the Add so that WayNum tracks the list's count.
        this.WayNum++;
    }

    // ガチャ商品画像URL
    public override string IconURL
    {
        get
        {
            return URLs.GetGachaIconUrl(ItemId);
        }
    }

    /// <summary>
    /// GOLD and COIN return fixed labels. TICKET and GUZAI look up an ItemTopping under category
    /// "4" using the way's ItemId; the loop does not break, so when several ways match, the last
    /// one's name wins. Code 13 has a fixed label although PointType does not name it. Any other
    /// code, or no matching way, returns an empty string.
    /// </summary>
    public string getItemNameByType(int priceType)
    {
        var loadString = string.Empty;

        switch (priceType)
        {
            case (int)PointType.GOLD:
                loadString = "キンカ";
                break;
            case (int)PointType.COIN:
                loadString = "ラーコイン";
                break;
            case (int)PointType.TICKET:
                {
                    int wayNum = this.WayItems.Count;
                    for (int i = 0; i < wayNum; i++)
                    {
                        ItemGacha2Way way = this.WayItems[i];
                        if (way.PointType == priceType)
                        {
                            loadString = StatusAccessor.Status.Master.GetItem<ItemTopping>(
                                "4", this.WayItems[i].ItemId
                                ).ItemName;
                        }
                    }
                }
                break;
            case (int)PointType.GUZAI:
                {
                    int wayNum = this.WayItems.Count;
                    for (int i = 0; i < wayNum; i++)
                    {
                        ItemGacha2Way way = this.WayItems[i];
                        if (way.PointType == priceType)
                        {
                            loadString = StatusAccessor.Status.Master.GetItem<ItemTopping>(
                                "4", this.WayItems[i].ItemId
                                ).ItemName;
                        }
                    }
                }
                break;
            case 13:
                loadString = "和解ポイント";
                break;
        }

        return loadString;
    }

    /// <summary>
    /// Returns the price of the first way whose type matches, or -1 when none does. Example: with
    /// ways [GOLD 300, COIN 5], getProperPrice(1) gives 5 and getProperPrice(6) gives -1.
    /// </summary>
    public int getProperPrice(int priceType)
    {
        int wayNum = this.WayItems.Count;

        for (int i = 0; i < wayNum; i++)
        {
            ItemGacha2Way way = this.WayItems[i];
            if (way.PointType == priceType)
            {
                return this.WayItems[i].Price;
            }
        }
        return -1;
    }

    /// <summary>
    /// PaymentTypeにCOINを含んでいるかどうかを判定する
    /// 
    /// 内部でWayにあるIDを見て、COINがあるかどうかを見ている
    /// </summary>
    /// <returns>COINIDがPaymentTypeのIDリストに含まれていたらtrue</returns>
    public bool GetIsExistPaymentTypeIsCoin()
    {
        bool isExistCoin = false;
        // Iterates WayNum entries rather than WayItems.Count, relying on the two staying equal as
        // addWay keeps them.
        for (int iindex = 0; iindex < this.WayNum; iindex++)
        {
            if (this.WayItems[iindex].PointType == (int)PointType.COIN)
            {
                isExistCoin = true;
                break;
            }
        }
        return isExistCoin;
    }

    /// <summary>
    /// 値段をコインで取ってくる
    /// </summary>
    /// <returns></returns>
    public int GetPriceCoin()
    {
        // Yields -1 when the gacha has no coin way; GetIsExistPaymentTypeIsCoin tells the two
        // cases apart.
        return this.getProperPrice((int)PointType.COIN);
    }

    /// <summary>
    /// 値段をゴールドで取ってくる
    /// </summary>
    /// <returns></returns>
    public int GetPriceGold()
    {
        // Yields -1 when no way is paid in gold.
        return this.getProperPrice((int)PointType.GOLD);
    }

}
