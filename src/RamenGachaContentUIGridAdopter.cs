/*
 * Supplies grid cells on demand: GetView reuses a pooled view or clones the template, then binds
 * the skeleton at that position from the root's data holder and calls disp. GetItemCount is 0
 * while the holder's array is null.
 */
using UnityEngine;

public class RamenGachaContentUIGridAdopter : LiteUIGridAdapter
{
	public GameObject instanceTemplateObject;
	
	public override Transform GetView(int position)
	{
		
		GameObject view;
		if(PoolIsEmpty()){
			view = (GameObject)Instantiate(instanceTemplateObject);
			setSkeltonintoView(view,position);
			
		}else{
			view = PopFromPool();
			setSkeltonintoView(view,position);
		}
		return view.transform;
	}
	
	public void setSkeltonintoView(GameObject view,int position)
	{
		RamenGachaContentItem itemcomponent = view.GetComponent<RamenGachaContentItem>();
		itemcomponent.skeltonref = RamenGachaContentRoot.instance.itemDataHolder.array[position];
		itemcomponent.disp();
	}
	
	public override int GetItemCount()
	{
		if( RamenGachaContentRoot.instance.itemDataHolder.array != null )
			return RamenGachaContentRoot.instance.itemDataHolder.array.Count;
		
		return 0;
	}
}
