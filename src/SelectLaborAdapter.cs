/*
 * Builds one row per staff member in items for the grid, reusing pooled rows before creating new
 * ones from mSelectLaborUnit, and fills each row through SelectLaborUnit.Initialize.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Feeds the training screen's material grid from items.
/// </summary>
public class SelectLaborAdapter : LiteUIGridAdapter
{
	public GameObject mSelectLaborUnit;

	public List<ItemLabor> items = new List<ItemLabor>();

	public override Transform GetView(int position)
	{
		GameObject instance;
		if (PoolIsEmpty()) {
			instance = Instantiate(mSelectLaborUnit) as GameObject;
		} else {
			instance = PopFromPool();
		}
		// A pooled row still shows its previous staff member until this call refills it.
		instance.GetComponent<SelectLaborUnit>().Initialize(items[position]);

		return instance.transform;
	}

	public override int GetItemCount()
	{
		return items.Count;
	}
}
