/*
 * One row in the friend picker list. disp shows the friend's name and checkbox, hides bg and asks
 * UserThumbnail to attach the friend's picture under attachTarget. Update turns bg back on once
 * the row's local x is exactly zero. dispCheckBox mirrors the selection that
 * RamenFreePresentSelectFriendRoot holds for index, switching the on and off boxes and selectFrame
 * together.
 */
using UnityEngine;

public class RamenFreePresentFriendItem : MonoBehaviour
{
    public APIFriend2GetFriends.FriendData friendItemRef;

    public GameObject checkBox_ON;
    public GameObject checkBox_OFF;

    public UILabel labelItemName;
    /// <summary>
    /// Position of this row in RamenFreePresentSelectFriendRoot.presentableUserList; set by the
    /// grid adapter before disp.
    /// </summary>
    public int index;

    public GameObject attachTarget;

    public GameObject bg;
    public GameObject selectFrame;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Exact float comparison, so bg comes back only when x is precisely 0.0.
        if ( this.gameObject.transform.localPosition.x == 0.0f )
        {
            if (this.bg.activeSelf == false)
            {
                this.bg.SetActive(true);
            }
        }
    }

    public void disp()
    {
        dispName(friendItemRef.FriendName);
        dispCheckBox();

        bg.SetActive(false);

        UserThumbnail.Instance.Show(friendItemRef.FriendRId, attachTarget, null, true);
    }
    public void dispCheckBox()
    {
        if (RamenFreePresentSelectFriendRoot.instance.isSelected(index))
        {
            checkBox_ON.SetActive(true);
            checkBox_OFF.SetActive(false);
            selectFrame.SetActive(true);
        }
        else
        {
            checkBox_ON.SetActive(false);
            checkBox_OFF.SetActive(true);
            selectFrame.SetActive(false);
        }
    }

    private void dispName(string str)
    {
        this.labelItemName.text = str;
    }
}
