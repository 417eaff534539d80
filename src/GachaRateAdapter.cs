/*
 * Feeds a grid one probability row per entry in items. GetView reuses a pooled row when one
 * exists, otherwise clones mRateUnit, then binds items[position]. GetItemCount reports the list
 * size.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaRateAdapter : LiteUIGridAdapter
{
    public GameObject mRateUnit;
    public List<APIGacha2GetGachaContent.GachaItemProbability> items = new List<APIGacha2GetGachaContent.GachaItemProbability>();

    public override Transform GetView(int position)
    {
        GameObject gameObject;
        if (PoolIsEmpty())
        {
            gameObject = Instantiate(mRateUnit) as GameObject;
        }
        else
        {
            gameObject = PopFromPool();
        }
        gameObject.GetComponent<GachaRateUnit>().Initialize(items[position]);
        return gameObject.transform;
    }

    public override int GetItemCount()
    {
        return items.Count;
    }

    public void ClearItems()
    {
        items.Clear();
    }
}
