/*
 * When pressed down, plays a sound and switches the search dialog to this button's tab.
 */
using UnityEngine;

public class RamenFriendsSearchTabButton : MonoBehaviour
{
    public RamenFriendsSearchTabScript tab;
    public int index;

    void OnPress(bool b)
    {
        if (b)
        {
            SoundManager.PlaySE("se28");
            tab.TabClicked(index);
        }
    }
}
