/*
 * Supplies grid cells from RamenInventoryRoot.filteredSkeltonList. GetView takes a pooled view or
 * instantiates the template, then binds the skeleton at that position and calls disp. GetItemCount
 * reports the list size, or 0 while the list is null.
 */
using System;
using UnityEngine;

public class RamenInventoryUIGridAdopter : LiteUIGridAdapter
{
	public GameObject instanceTemplateObject;

	public RamenInventoryUIGridAdopter()
	{
	}

	public override Transform GetView(int position)
	{
		GameObject gameObject;
		if (this.PoolIsEmpty())
		{
			gameObject = (UnityEngine.Object.Instantiate(this.instanceTemplateObject) as GameObject);
			this.setSkeltonintoView(gameObject, position);
		}
		else
		{
			gameObject = this.PopFromPool();
			this.setSkeltonintoView(gameObject, position);
		}
		return gameObject.transform;
	}

	public void setSkeltonintoView(GameObject view, int position)
	{
		RamenInventoryInventoryItem component = view.GetComponent<RamenInventoryInventoryItem>();
		// position must be below GetItemCount, or the list indexer throws.
		component.skeltonref = RamenInventoryRoot.instance.filteredSkeltonList[position];
		component.disp();
	}

	public override int GetItemCount()
	{
		if (RamenInventoryRoot.instance.filteredSkeltonList != null)
		{
			return RamenInventoryRoot.instance.filteredSkeltonList.Count;
		}
		return 0;
	}
}
