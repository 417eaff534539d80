/*
 * Supplies item views to a grid: each view is taken from the pool, or cloned from
 * instanceTemplateObject when the pool is empty, then bound to the entry at the same position in
 * RamenShopRoot's selectedSkeltonList.
 */
using UnityEngine;


public class RamenShopUIGridAdopter : LiteUIGridAdapter {

	public GameObject instanceTemplateObject;

	public override Transform GetView(int position)
	{
		GameObject ui;
		if (PoolIsEmpty ())
		{
			ui = Instantiate (instanceTemplateObject) as GameObject;
		}
		else {
			ui = PopFromPool ();
		}
		setSkeltonintoView (ui, position);
		return ui.transform;
	}
	public void setSkeltonintoView(GameObject view,int position)
	{
		RamenShopShopItem item = view.GetComponent<RamenShopShopItem> ();
		// position indexes the list directly, so it must be below the count GetItemCount returns.
		item.skeltonref = RamenShopRoot.instance.selectedSkeltonList [position];
		item.disp();
	}
	/// <summary>
	/// A null list counts as zero items instead of throwing.
	/// </summary>
	public override int GetItemCount()
	{
		if (RamenShopRoot.instance.selectedSkeltonList != null)
		{
			Debug.Log ("GetItemCount:" + RamenShopRoot.instance.selectedSkeltonList.Count.ToString ());
			return RamenShopRoot.instance.selectedSkeltonList.Count;
		}
		Debug.Log ("RamenShopRoot.instance.selectedSkeltonList==NULL");
		return 0;
	}
}
