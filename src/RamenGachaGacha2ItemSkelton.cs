/*
 * Wraps one gacha list entry with display flags, a priority and a list of payment methods. The
 * constructor stores the entry, and getProperItemGacha returns it unchanged. GachaMethodList is
 * not set here and stays null until assigned.
 */
using System.Collections.Generic;


public class RamenGachaGacha2ItemSkelton
{
    public APIGacha2GetGachaList.GachaItem itemGachaRef;
    public bool usedInDisplay;
    public float dispPriority;
    public struct GachaMethod2 {
        public int PointType;
        public int Consumed;
        public int ItemType;
        public string ItemId;
        public int HasCount;
    }
    public List<GachaMethod2> GachaMethodList;

    public RamenGachaGacha2ItemSkelton(APIGacha2GetGachaList.GachaItem igacha)
    {
        // 内部データ領域にガチャ情報をキープ。
        itemGachaRef = igacha;
    }

    public APIGacha2GetGachaList.GachaItem getProperItemGacha()
    {
        return itemGachaRef;
    }


    public void destroy()
    {
    }
}
