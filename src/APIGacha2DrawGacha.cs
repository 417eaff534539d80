/*
 * Draws from a gacha and records what was won. Exec sends the gacha id and a point type as decimal
 * text. process reads the reply into static properties in a fixed sequence: the gacha id, an event
 * flag, a counted list of won items, then a counted list of bonus items.
 * CreateGachaItem2FromPaymentResult builds the same GachaItem shape from a payment result instead
 * of a draw reply.
 */
using System;

public class APIGacha2DrawGacha : APIBase
{
    /// <summary>
    /// These are the values for the ptype argument of Exec, sent as text, so POINT_TYPE_TICKET goes
    /// out as "6".
    /// </summary>
    public const int POINT_TYPE_GOLD      = 0;
    public const int POINT_TYPE_COIN      = 1;
    public const int POINT_TYPE_THANKS    = 4;
    public const int POINT_TYPE_MANPUKU   = 5;
    public const int POINT_TYPE_TICKET    = 6;
    public const int POINT_TYPE_FOOD	  = 9;

    public static APIGacha2DrawGacha Exec(
        APIBase.IAPIBaseEventHandler iHandler, string gachaid, int ptype)
    {
        return APIBase.Create<APIGacha2DrawGacha>(
            iHandler,
            APIBase.CreateParams(
                "gachaid", gachaid, "ptype", ptype.ToString())
        );
    }
    
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/gacha2/draw_gacha.api");
    }
    
    protected override bool NeedEncoded()
    {
        return false;
    }
    
    public static string GachaId { get; private set; }
    public static Boolean IsEventOccured { get; private set; }
    public static Int32 ItemNum { get; private set; }
    public static Int32 BonusNum { get; private set; }
    public struct GachaItem
    {
        public string TypeId;
        public string ItemId;
        public Int32 Num;
        public Int32 TotalNum;
        public Boolean IsFirst;
        public string PostOpt;
    }
    public static GachaItem[] GachaItems { get; private set; }
    public struct BonusItem
    {
        public string BonusTypeId;
        public string BonusItemId;
        public Int32 BonusNum;
        public Boolean IsBonusFirst;
    }
    public static BonusItem[] BonusItems { get; private set; }
    
    /// <summary>
    /// BonusNum is read only after every item field, so it is found only if the item loop takes
    /// exactly six values per item. A count of 0 leaves the matching array empty.
    /// </summary>
    protected override void process()
    {
        GachaId = GetStrParam();
        IsEventOccured = GetBoolParam();
        ItemNum = GetIntParam();
        GachaItems = new GachaItem[ItemNum];
        for(int i = 0; i < ItemNum; i++)
        {
            GachaItem lGachaItem = new GachaItem();
            lGachaItem.TypeId = GetStrParam();
            lGachaItem.ItemId = GetStrParam();
            lGachaItem.Num = GetIntParam();
            lGachaItem.TotalNum = GetIntParam();
            lGachaItem.IsFirst = GetBoolParam();
            lGachaItem.PostOpt = GetStrParam();
            GachaItems[i] = lGachaItem;
        }
        BonusNum = GetIntParam();
        BonusItems = new BonusItem[BonusNum];
        for(int i = 0; i < BonusNum; i++)
        {
            BonusItem lBonusItem = new BonusItem();
            lBonusItem.BonusTypeId = GetStrParam();
            lBonusItem.BonusItemId = GetStrParam();
            lBonusItem.BonusNum = GetIntParam();
            lBonusItem.IsBonusFirst = GetBoolParam();
            BonusItems[i] = lBonusItem;
        }
    }
    
    /// <summary>
    /// Fields the payment result does not supply keep their struct defaults, so TotalNum is 0 and
    /// PostOpt is null. IsFirst is taken from OptFlg.
    /// </summary>
    public static APIGacha2DrawGacha.GachaItem CreateGachaItem2FromPaymentResult(APIPlatformSaPayment.ResultData iData)
    {
		GachaItem lGachaItem = new GachaItem();
		lGachaItem.TypeId = iData.TypeId;
		lGachaItem.ItemId = iData.ItemId;
		lGachaItem.Num = iData.Num;
		lGachaItem.IsFirst = iData.OptFlg;
		return lGachaItem;
    }
}
