using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain data for one gacha item: display flags and priority, plus a list of gacha methods, each
/// with a point type, consumed amount, item and held count. Its destroy does nothing.
/// </summary>
public class RamenGachaGachaItemSkelton
{
    public bool firstTime = true;
    
    public bool usedInDisplay = false;
    
    public float dispPriority = 0;
    
    public List<GachaMethod> GachaMethodList;

    public struct GachaMethod
    {
        public int PointType;
        public int Consumed;
        public int ItemType;
        public string ItemId;
        public int HasCount;
    }

    public void destroy()
    {
    }
}
