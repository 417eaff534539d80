/*
 * An entry type with nothing in it; destroy has no body.
 */
using UnityEngine;

public class RamenFreePresentPresentItemSkelton
{
    public void destroy()
    {
    }
}
