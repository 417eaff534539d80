using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Groups gacha item lists. The constructor makes array the first element of allArrayArray, so both
/// refer to one list. destroyGachaItem calls destroy on every item, clears each inner list, array
/// included, and then empties allArrayArray.
/// </summary>
public class RamenGachaItemDataHolder
{
    public bool isGet;
    public List<RamenGachaGachaItemSkelton> array;
    
    public List<List<RamenGachaGachaItemSkelton>> allArrayArray;

    public RamenGachaItemDataHolder()
    {
        allArrayArray = new List<List<RamenGachaGachaItemSkelton>>();
        array = new List<RamenGachaGachaItemSkelton>();
        allArrayArray.Add(array);
    }

    public void destroyGachaItem()
    {
        foreach (List<RamenGachaGachaItemSkelton> tmpItemArray in allArrayArray)
        {
            foreach (RamenGachaGachaItemSkelton gItem in tmpItemArray)
            {
                gItem.destroy();
            }
            tmpItemArray.Clear();
        }
        allArrayArray.Clear();
    }
}
