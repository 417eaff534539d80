/*
 * Supplies the cells of a grid of labor entries. For each requested position it takes an instance
 * from the pool, or instantiates mBaseLaborUnit when the pool is empty, and fills it from items.
 * The count of items sets the grid size.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseLaborAdapter : LiteUIGridAdapter
{
	public GameObject mBaseLaborUnit;
	public LaborTraining mMain;
	
	public List<ItemLabor> items = new List<ItemLabor>();
	
	public override Transform GetView(int position)
	{
		GameObject instance;
		if (PoolIsEmpty()) {
			instance = Instantiate(mBaseLaborUnit) as GameObject;
		} else {

			instance = PopFromPool();
			
		}
		instance.GetComponent<BaseLaborUnit>().Initialize(items[position]);
		
		return instance.transform;
	}

	public override int GetItemCount()
	{
		return items.Count ;

	}
	
	public void ClearItems()
	{
		items.Clear();
	}

}
