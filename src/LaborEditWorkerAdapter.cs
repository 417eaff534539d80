/*
 * Feeds a grid from the items list, where each requested view either reuses a pooled unit or
 * instantiates mLaborUnit.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaborEditWorkerAdapter : LiteUIGridAdapter
{
	public GameObject mLaborUnit;	

	public List<ItemLabor> items = new List<ItemLabor>();

	override public Transform GetView(int position)
	{
		GameObject popUnit;
		if (PoolIsEmpty()) 
		    popUnit = Instantiate(mLaborUnit) as GameObject;
		else
		    popUnit = PopFromPool();

        // Position must be below items.Count, which GetItemCount reports.
        popUnit.GetComponent<LaborEditWorkerUnit>().Initialize(this.items[position]);

        return popUnit.transform;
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
