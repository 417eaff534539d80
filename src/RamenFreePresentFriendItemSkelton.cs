/*
 * Holds a friend reference and checked flag; destroy has no body.
 */
using UnityEngine;

public class RamenFreePresentFriendItemSkelton
{
    public APIFriendGetFriends.FriendItem friendItemRef;
    public bool isChecked;

    public void destroy()
    {
    }

}
