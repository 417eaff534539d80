/*
 * Keeps the present and friend entry lists, plus flags for whether each set has been fetched.
 * destroyFreePresentItem calls destroy on every entry, empties both lists and clears both flags,
 * so the holder can be filled again. The constructor creates both lists, so neither list is null
 * on a new holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenFreePresentItemDataHolder
{
    public bool isGetPresent;
    public bool isGetFriend;
    public List<RamenFreePresentPresentItemSkelton> arrayPresent;
    public List<RamenFreePresentFriendItemSkelton> arrayFriend;

    public RamenFreePresentItemDataHolder()
    {
        arrayPresent = new List<RamenFreePresentPresentItemSkelton>();
        arrayFriend = new List<RamenFreePresentFriendItemSkelton>();
    }

    public void destroyFreePresentItem()
    {
        foreach (RamenFreePresentPresentItemSkelton item in this.arrayPresent)
        {
            item.destroy();
        }
        arrayPresent.Clear();
        foreach (RamenFreePresentFriendItemSkelton item in this.arrayFriend)
        {
            item.destroy();
        }
        arrayFriend.Clear();

        isGetPresent = false;
        isGetFriend = false;
    }

}
