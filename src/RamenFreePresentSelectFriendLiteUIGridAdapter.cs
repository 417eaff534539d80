/*
 * Supplies rows for the friend picker grid. GetView takes a view from the pool, or makes a new one
 * from instanceTemplateObject when the pool is empty. In both cases it binds the view to the given
 * position in RamenFreePresentSelectFriendRoot.presentableUserList. GetItemCount returns that
 * list's count, or 0 when the list is null.
 */
using UnityEngine; 

public class RamenFreePresentSelectFriendLiteUIGridAdapter : LiteUIGridAdapter
{
    public GameObject instanceTemplateObject;

    public override Transform GetView(int position)
    {
        GameObject item;
        if (this.PoolIsEmpty())
        {
            item = Instantiate(instanceTemplateObject) as GameObject;
            setSkeltonintoView(item, position);
        }
        else
        {
            item = this.PopFromPool();
            setSkeltonintoView(item, position);
        }
        return item.transform;
    }

    /// <summary>
    /// Sets friendItemRef and index before disp, because disp's checkbox refresh reads the
    /// selection at that index.
    /// </summary>
    public void setSkeltonintoView(GameObject view, int position)
    {
        RamenFreePresentFriendItem item = view.GetComponent<RamenFreePresentFriendItem>();
        item.friendItemRef = RamenFreePresentSelectFriendRoot.instance.getUserItemFriendPresent(position);

        item.index = position;
        item.disp();
    }

    public override int GetItemCount()
    {
        if (RamenFreePresentSelectFriendRoot.instance.presentableUserList != null)
        {
            return RamenFreePresentSelectFriendRoot.instance.presentableUserList.Count;
        }
        else
        {
            return 0;
        }
    }
}
