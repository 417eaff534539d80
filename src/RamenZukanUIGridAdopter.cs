/*
 * Supplies grid views from RamenZukanRoot.instance.filteredSkeltonList and records which item type
 * was last reloaded.
 */
using UnityEngine;

public class RamenZukanUIGridAdopter : LiteUIGridAdapter
{
    public ItemStatus.ITEMTYPE nowViewingType;

    public GameObject instanceTemplateObject;

    /// <summary>
    /// Reuses a pooled view when one is available and otherwise clones instanceTemplateObject.
    /// Either way, setSkeltonintoView fills it, so a reused view is fully redrawn.
    /// </summary>
    public override Transform GetView(int position)
    {
        GameObject grid;
        if ( PoolIsEmpty() )
        {
            grid = Instantiate(instanceTemplateObject) as GameObject;
            setSkeltonintoView(grid, position);
        }
        else
        {
            grid = PopFromPool();
            setSkeltonintoView(grid, position);
        }
        return grid.transform;
    }

    public void setSkeltonintoView(GameObject view, int position)
    {
        RamenZukanZukanItem item = view.GetComponent<RamenZukanZukanItem>();
        // position must be below GetItemCount, which returns the list's Count, or 0 when the list
        // is null.
        item.skeltonref = RamenZukanRoot.instance.filteredSkeltonList[position];
        item.posnum = position;
        item.disp();
    }

    public override int GetItemCount()
    {
        if (RamenZukanRoot.instance.filteredSkeltonList != null)
        {
            return RamenZukanRoot.instance.filteredSkeltonList.Count;
        }
        else
        {
            return 0;
        }
    }


    public void ReloadItemsByType( ItemStatus.ITEMTYPE type)
    {
        nowViewingType = type;
        ReloadItems();
    }
}
