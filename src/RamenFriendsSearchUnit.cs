/*
 * Holds one found user in the search list and sends that user a friend request after confirmation.
 * The static Changed flag records that any unit has sent a request: the dialog clears it when
 * shown and reads it when closed. After a confirmed request the unit tells the dialog, updates the
 * level draw and destroys itself.
 */
using UnityEngine;

public class RamenFriendsSearchUnit : MonoBehaviour
{
    public UserItemFriend friend;

    public static bool Changed
    {
        get;
        private set;
    }

    public static void ClearChanged()
    {
        Changed = false;
    }

    // Use this for initialization
    void Start()
    {
    }
    
    // Update is called once per frame
    void Update()
    {
        // Each frame, moves the unit back to z 0 whenever something has shifted it off that plane.
        Vector3 pos = gameObject.transform.localPosition;
        if (pos.z != 0) {
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0);
        }
    }

        
    //****************************************************************
    //
    //
    //	UI EVENT - functions linked to UI components with the same names
    //
    //
    //****************************************************************


    public void OnDemandClick()
    {
        int friendsCount = StatusAccessor.Status.MyStatus.FriendList.Count;
		int friendsLimit = APIFriend2GetFriends.MaxFriends;

        // Unlike request-all, this counts only current friends, not pending requests.
        if (friendsCount >= friendsLimit)
        {
            MessageDialog.ShowMessage("これ以上申請できないよ！");
            return;
        }

        GameObject go = DialogManager.Instance.CreateDialog("DialogDemand");
        go.GetComponent<DialogDemand>().SetData(friend.NickName, friend.RID, OnDialogYesClick);
        DialogManager.Instance.Show(GameObject.Find("RamenFriendsSearch/UI Root (2D)/Camera/Anchor/Panel/Main"), go);
    }

    //****************************************************************
    //
    //
    //	OTHERS FUNCTIONS
    //
    //
    //****************************************************************

    void OnDialogYesClick()
    {
        // Moves the list panel 10000 units along x; a later refresh of the list sets it back to x
        // 0.
        RamenFriendSearchDialog.Instance.adapter.transform.localPosition = new Vector3(10000, 0, -1);
		RamenFriendSearchDialog.Instance.adapter.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, -145, 680, 680);
        RamenFriendSearchDialog.Instance.RequestFriendExec(friend);

        Changed = true;
        // ラーともがいると、いないとでリセットは無い
        Mission.Instance.Check(null);

        // リストの再抽選
        var tab = RamenFriendSearchDialog.Instance.tabScript;
        if (tab.activeTab == 0)
        {
            // Only the level tab keeps a draw to realign; on the ID tab the unit is simply
            // destroyed.
            RamenFriendsSearchTabScript.RealignLevel(friend.RID);
        }

        Destroy (this.gameObject);
    }

    public void OnAvatarClick()
    {
        NetLog.Log.d ("RamenFriendsSearchUnit.OnAvatarClick !");
		DialogManager.Instance.Clear();
		// Open dialogs are cleared first, then the friend's shop is opened, with the Main
		// component of the main object receiving the response.
		APIOperationGetFriendShopDirect.Exec(Loader.Instance.Main.GetComponent<Main>(), friend.RID, "1", "");
    }
    

    private void OnClickShop()
    {
        OnAvatarClick();
    }
}
