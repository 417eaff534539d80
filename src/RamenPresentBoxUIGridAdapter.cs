/*
 * Supplies the present-box grid with row views and reads the dialog's static instance to pick the
 * data source. In user-present mode the row count is the normal list length and each row gets the
 * list entry at its position. In bottle mode the count is ItemBoxNum and each row gets a new entry
 * with no normal present, so ItemSelected treats a tap as a bottle receive.
 */
using UnityEngine;

public class RamenPresentBoxUIGridAdapter : LiteUIGridAdapter
{
	public GameObject instanceTemplateObject;

	public override Transform GetView (int position)
	{
		GameObject itemObject;
		
		// A pooled view is reused when one is free, otherwise the template is cloned; both paths
		// bind data the same way.
		if ( PoolIsEmpty() )
		{
			itemObject = Instantiate( instanceTemplateObject ) as GameObject;
			setSkeltonintoView( itemObject , position);			
		}
		else
		{
			itemObject = PopFromPool();
			setSkeltonintoView( itemObject , position);			
		}
		
		return itemObject.transform;
	}

	public void setSkeltonintoView(GameObject view , int position)
	{
		var item = view.GetComponent<RamenPresentBoxItem>();
		item.itemnum = position;
		if( RamenPresentBoxDialog.instance.dispMode == RamenPresentBoxDialog.DISP_MODE.USER_PRESENT )
		{
			item.skeltonRef = RamenPresentBoxDialog.instance.itemDataHolder.arrayNormal[position];
		}
		if( RamenPresentBoxDialog.instance.dispMode == RamenPresentBoxDialog.DISP_MODE.DAREKANI_PRESENT )
		{
			var s = new RamenPresentBoxPresentBoxItemSkelton();
			s.hasNormalPresentRef = false;
			item.skeltonRef = s;
			
		}
		item.disp();
	}

	public override int GetItemCount ()
	{	
		if( RamenPresentBoxDialog.instance.dispMode == RamenPresentBoxDialog.DISP_MODE.USER_PRESENT )
		{
			return RamenPresentBoxDialog.instance.itemDataHolder.arrayNormal.Count;
		}
		if( RamenPresentBoxDialog.instance.dispMode == RamenPresentBoxDialog.DISP_MODE.DAREKANI_PRESENT )
		{
			return StatusAccessor.Status.MyStatus.ItemBoxNum;
		}
		return 0;
	}
}
