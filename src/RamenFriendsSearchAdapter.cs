/*
 * Supplies the grid with one view per found user. GetView fills a pooled or new unit with name,
 * level, last access, avatar and a UserItemFriend, and records each view so clearItem can destroy
 * them all. GetItems hands out the items list itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenFriendsSearchAdapter : LiteUIGridAdapter
{
	public GameObject unit;
	public RamenFriendSearchDialog main;
	private List<APIPlatformSaSearchByLevel.UserData> items = new List<APIPlatformSaSearchByLevel.UserData>(); 
    private List<GameObject> views = new List<GameObject>();
    public override Transform GetView(int position)
	{
        GameObject view = null;
        // Pooled views are reused before any new unit is instantiated.
        if (PoolIsEmpty()) {
            view = Instantiate(unit) as GameObject;
        } else {
            view = PopFromPool();
        }

        // UPDATE - unit's friend data
        view.transform.FindChild("Name").GetComponent<UILabel>().text = items[position].NickName;
        view.transform.FindChild("level").GetComponent<UILabel>().text = "レベル " + items[position].UserLevel;
        view.transform.FindChild ("lastAccess").GetComponent<UILabel> ().text = SGUtils.GetLastAccessString(items [position].LastAccess);
        view.GetComponent<RamenFriendsSearchUnit>().friend = new UserItemFriend(items[position]);

        // avatar
        GameObject iconObject = view.transform.FindChild("Avatar").gameObject;
        UserThumbnail.Instance.Show(items[position].UserRId, iconObject, null, true);

        // No Pressed Or Focus Effect
        UIButton button = view.transform.FindChild("AvatarButton").GetComponent<UIButton>();
        // Alpha zero makes the hover and press tints invisible on the avatar button.
        button.hover = new Color(0, 0, 0, 0);
        button.pressed = new Color(0, 0, 0, 0);
        
        // A pooled view can come back more than once; this check keeps it in views only once.
        if (views.IndexOf(view) < 0) {
            views.Add(view);
        }
        return view.transform;
	}
	
	public override int GetItemCount()
	{
		return items.Count;
	}

	public void addItem(APIPlatformSaSearchByLevel.UserData userData)
	{
		items.Add(userData);
	}

	public void clearItem()
	{
        foreach (GameObject view in views) {
            Destroy(view);
        }

        // clear inventory
        items.Clear();
	}

    /// <summary>
    /// Returns the list itself, so callers that change it change the adapter's data.
    /// </summary>
    public List<APIPlatformSaSearchByLevel.UserData> GetItems()
    {
        return items;
    }
}
