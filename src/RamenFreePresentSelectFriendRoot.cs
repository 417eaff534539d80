/*
 * Drives the friend picker for sending the chosen free present. initialize2 finds the count label
 * and asks the server who has already received a free present today. On success getFriendList
 * keeps only true friends missing from that answer, and displayItem rebuilds a copied grid whose
 * adapter draws one row per kept friend. Row taps toggle selection through FriendItemSelected,
 * SELECT_ALL_FRIEND fills up to SELECT_FRIEND_MAX_COUNT, and SEND sends the selected friends' RIDs
 * with the present id taken from RamenFreePresentRoot. After a successful send it shows a summary
 * message and closes the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenFreePresentSelectFriendRoot : MonoBehaviour, APIBase.IAPIBaseEventHandler
{
    /// <summary>
    /// Limits how many rows SELECT_ALL_FRIEND will select and is shown as the total in the count
    /// label.
    /// </summary>
    public const int SELECT_FRIEND_MAX_COUNT = 100;

    public GameObject itemDisplayGridFriend;
    /// <summary>
    /// The live grid: displayItem replaces it with a fresh clone of itemDisplayGridFriend each
    /// time.
    /// </summary>
    public GameObject itemDisplayGridCopied;

    public GameObject friendItemObject;
    /// <summary>
    /// Row positions and RamenFreePresentFriendItem.index are indexes into this list.
    /// </summary>
    public List<UserItemFriendPresent> presentableUserList;

    // 一括送ページを隠す制御で使用
    public List<GameObject> objectsForFriendPage;

    private RamenFreePresentItemDataHolder _itemDataHolder;

    public static RamenFreePresentSelectFriendRoot _instance;

    private bool isNowAccessingAPI = false;
    private bool isTransitionRemoved = false;

    private UILabel labelSelectedUser;
    public GameObject ketteiButton;

    // Singletonプロパティ
    public void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // Created here so the adapter has a list to count before the first server answer.
        presentableUserList = new List<UserItemFriendPresent>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // 初期化処理
    //   初回に起動時にだけコールする
    public void initialize()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLogin");
    }

    public void OnLogin(NotificationCenter.Notification notification)
    {
        initialize2();
    }

    public static RamenFreePresentSelectFriendRoot instance
    {
        get { return _instance; }
    }

    // 初期化処理2
    //   複数回シーンに入り直す時もコールする
    public void initialize2()
    {
        // Needs a child named "Label_Selected" somewhere under this object;
        // resetSelectedUsersLabel uses this label after the first response.
        this.labelSelectedUser = SGUtils.FindRecursive(this.gameObject, "Label_Selected").GetComponent<UILabel>();

        itemDataHolder = new RamenFreePresentItemDataHolder();

        isNowAccessingAPI = true;
        APIPresentGetTodayFreePresentReceiver.Exec(this);
    }

    public void OnDestroy()
    {
        reset();
    }
    private void reset()
    {
        this.isTransitionRemoved = false;
    }

    private void tryTransitionRemove()
    {
        if (isTransitionRemoved)
        {
            return;
        }

        Transition.Hide();
    }

    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        // Cleared first so SEND works again after any response, including a failed one.
        isNowAccessingAPI = false;

        if (!iSuccess)
        {
            tryTransitionRemove();
            return;
        }

        if (iSender is APIPresentGetTodayFreePresentReceiver )
        {
            // The list must be built before displayItem, since the adapter takes its row count
            // from it. displayItem still runs after getFriendList has asked to close the scene on
            // an empty list.
            getFriendList();
            displayItem();
            resetSelectedUsersLabel();
            resetSendButtonEnabled();
        }

        if ( iSender is APIPresentSendFreePresent )
        {
            int selectedCounter = 0;
            string friendNames = string.Empty;
            // Counts the selected friends and keeps the last selected nickname. With one friend
            // the message names them; with 3 it becomes "3人のフレンドに\n<item name>\nを贈ったよ".
            for ( int i = 0; i < this.presentableUserList.Count; i++)
            {
                if ( this.presentableUserList[i].IsSelected )
                {
                    selectedCounter++;
                    friendNames = this.presentableUserList[i].UserItemFriend.NickName;
                }
            }
            if (selectedCounter > 1)
            {
                friendNames = selectedCounter + "人のフレンド";
            }

            string str = friendNames + "に\n" + RamenFreePresentRoot.instance.getSelectedPresentItem().presentItemRef.ItemName + "\nを贈ったよ";
            MessageDialog.ShowMessage(str);

            // Closes with a null packet, so the present list screen stays open.
            Quit();
        }
    }

    private void getFriendList()
    {
        this.presentableUserList.Clear();
        // For each true friend, the loop scans the whole receiver list and skips anyone already
        // there. For example, 5 true friends with 2 already served leaves 3 rows.
        int trueFriendCount = StatusAccessor.Status.MyStatus.FriendList.GetTrueFriendCount();


        for (int j = 0; j < trueFriendCount; j++)
        {
            UserItemFriend friend = StatusAccessor.Status.MyStatus.FriendList.GetTrueFriendList()[j];

            UserItemFriendPresent item = new UserItemFriendPresent(friend);

            bool isFriendReceive = false;
            for (int i = 0; i < APIPresentGetTodayFreePresentReceiver.ListSize; i++)
            {
                APIPresentGetTodayFreePresentReceiver.UserItem productData = APIPresentGetTodayFreePresentReceiver.UserItems[i];
                if (productData.RId == item.UserItemFriend.RID)
                {
                    isFriendReceive = true;
                    break;
                }
            }
            if (isFriendReceive)
            {
                continue;
            }

            this.presentableUserList.Add(item);
        }
        NetLog.Log.d("presentableUserList.Count =", this.presentableUserList.Count);

        if(this.presentableUserList.Count == 0)
        {
            // An empty list means either there are no true friends at all or everyone has already
            // been sent a present today, and each case gets its own message.
            if (StatusAccessor.Status.MyStatus.FriendList.GetTrueFriendCount() == 0)
            {
                MessageDialog.ShowMessage("プレゼントできるラーともがいないよ～" + "\n" + "\n" + "ラーとも検索から検索して" + "\n" + "ラーともを作ってみよう！");
            }
            else
            {
                MessageDialog.ShowMessage("今日の分はみんなに贈っちゃったよ。" + "\n" + "また明日きてね！");
            }
            RamenPacket packet = new RamenPacket(string.Empty, null);
            // Sets the key that RamenFreePresentSceneController.OnPopScene checks, so the present
            // list closes as well when this packet reaches it.
            packet.SetValue("free_present_error_close", string.Empty);
            Quit(packet);
        }
    }

    private void dispListOfObject(List<GameObject> list, bool b)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetActive(b);
        }
    }

    private void resetScrollPosition()
    {
        if (this.itemDisplayGridCopied != null)
        {
            // The previous copy is destroyed so only one live grid sits under the panel.
            Destroy(this.itemDisplayGridCopied);
        }

        this.itemDisplayGridCopied = Instantiate(this.itemDisplayGridFriend) as GameObject;
        this.itemDisplayGridCopied.name = "Grid_COPIED";

        this.itemDisplayGridCopied.transform.parent = this.itemDisplayGridFriend.transform.parent;
        this.itemDisplayGridCopied.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The clone goes under the template's parent at the template's local position, so it takes
        // the template's place in the layout.
        this.itemDisplayGridCopied.transform.localPosition = this.itemDisplayGridFriend.transform.localPosition;

        UIPanel panel = this.itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIPanel>();
        // Puts the parent panel back at a fixed local position and clip range each time the grid
        // is rebuilt.
        panel.gameObject.transform.localPosition = new Vector3(0.0f, 235.0f, 0.0f);

        panel.clipRange = new Vector4(0.0f, -298.0f, 700.0f, 650.0f);

        if (panel == null)
        {
            return;
        }
    }

    private void displayItem()
    {
        resetScrollPosition();

        RamenFreePresentSelectFriendLiteUIGridAdapter adapter = this.itemDisplayGridCopied.GetComponent<RamenFreePresentSelectFriendLiteUIGridAdapter>();
        // Reloads rows from presentableUserList through the copied grid's adapter.
        adapter.ReloadItems();

        resetZposOfItemsFriend();

        tryTransitionRemove();
    }

    public APIFriend2GetFriends.FriendData getUserItemFriendPresent(int n)
    {
        // Builds a new FriendData each call, holding only the RID and nickname of the friend at
        // index n.
        return getAPIFriendDataWithUserItemFriendPresent(this.presentableUserList[n].UserItemFriend);
    }

    public static APIFriend2GetFriends.FriendData getAPIFriendDataWithUserItemFriendPresent(UserItemFriend uiFriend)
    {
        return new APIFriend2GetFriends.FriendData()
        {
            FriendRId = uiFriend.RID,
            FriendName = uiFriend.NickName,
        };
    }

    public bool isSelected(int idx)
    {
        // idx must be a valid index into presentableUserList.
        return this.presentableUserList[idx].IsSelected;
    }

    public void FriendItemSelected(RamenFreePresentFriendItem fitem)
    {
        // Flips the selection, redraws only the tapped row, then refreshes the label and the send
        // button.
        if (isSelected(fitem.index))
        {
            this.presentableUserList[fitem.index].IsSelected = false;
        }
        else
        {
            this.presentableUserList[fitem.index].IsSelected = true;
        }
        fitem.dispCheckBox();

        this.resetSelectedUsersLabel();
        this.resetSendButtonEnabled();
    }

    private void resetSendButtonEnabled()
    {
        bool b = false;
        // The send button is enabled when at least one friend is selected.
        for (int i = 0; i < this.presentableUserList.Count; i++)
        {
            if (this.presentableUserList[i].IsSelected)
            {
                b = true;
                break;
            }
        }

        this.ketteiButton.GetComponent<SGButton>().isEnabled = b;
    }

    private void resetSelectedUsersLabel()
    {
        // For 3 selected the label reads "選択人数 3/100人".
        int t = 0;
        for (int i = 0; i < this.presentableUserList.Count; i++)
        {
            if (this.presentableUserList[i].IsSelected)
            {
                t = t + 1;
            }
        }

        this.labelSelectedUser.text = "選択人数 " + t + "/" + SELECT_FRIEND_MAX_COUNT + "人";
    }

    // 送信ボタン
    public void OnClickSendButton()
    {
        buttonClicked(RamenFreePresentSelectFriendButtonSendToRoot.BUTTON_TYPE.SEND);
    }

    private void resetZposOfItemsFriend()
    {
        // attach品の裏返り対応 全てのテクスチャを表向きにする
        int n = this.itemDisplayGridCopied.transform.childCount;
        for (int i = 0; i < n; i++)
        {
            Vector3 lpos = this.itemDisplayGridCopied.transform.GetChild(i).gameObject.transform.localPosition;
            this.itemDisplayGridCopied.transform.GetChild(i).gameObject.transform.localPosition = new Vector3(lpos.x, lpos.y, 0.0f);
        }
    }

    // 終了ボタン
    public void Quit(RamenPacket packet = null)
    {
        // The packet defaults to null; getFriendList passes its close packet here.
        RamenFreePresentSelectFriendSceneController.instance.RemoveSelf(packet);
    }

    // ボタンが押されたら、入力を受け取る
    public void buttonClicked(RamenFreePresentSelectFriendButtonSendToRoot.BUTTON_TYPE type)
    {
        int friendCounter = 0;
        int sumFriendCount;
        int i;

        switch (type)
        {
            case RamenFreePresentSelectFriendButtonSendToRoot.BUTTON_TYPE.QUIT:
                Quit();
                break;
            case RamenFreePresentSelectFriendButtonSendToRoot.BUTTON_TYPE.SELECT_ALL_FRIEND:
                friendCounter = 0;
                for (i = 0; i < this.presentableUserList.Count; i++)
                {
                    if (this.presentableUserList[i].IsSelected) { friendCounter++; }
                }
                // The remaining room under the cap. For example, with 30 already selected and 150
                // rows, 70 more are picked from the top of the list, skipping rows already
                // selected.
                sumFriendCount = SELECT_FRIEND_MAX_COUNT - friendCounter;

                for (i = 0; i < this.presentableUserList.Count; i++)
                {
                    if (sumFriendCount <= 0) { break; }
                    if (this.presentableUserList[i].IsSelected == false)
                    {
                        this.presentableUserList[i].IsSelected = true;
                        sumFriendCount--;
                    }
                }

                // Only rows that currently exist under the copied grid are redrawn here; rows
                // bound later get the current state from GetView's disp call.
                for (i = 0; i < this.itemDisplayGridCopied.transform.childCount; i++)
                {
                    RamenFreePresentFriendItem ffitem = this.itemDisplayGridCopied.transform.GetChild(i).gameObject.GetComponent<RamenFreePresentFriendItem>();
                    if (ffitem != null)
                    {
                        ffitem.dispCheckBox();
                    }
                }

                this.resetSelectedUsersLabel();
                resetSendButtonEnabled();
                break;
            case RamenFreePresentSelectFriendButtonSendToRoot.BUTTON_TYPE.SEND:
                // Ignored while any request is pending, including the first receiver lookup.
                if (isNowAccessingAPI == true) { return; }
                friendCounter = 0;
                for (i = 0; i < this.presentableUserList.Count; i++)
                {
                    if (this.presentableUserList[i].IsSelected) { friendCounter++; }
                }

                // プレゼント相手が選ばれていなければ、即終了
                if (friendCounter == 0)
                {
                    // アラートを出し通知する
                    MessageDialog.ShowMessage("送る相手を選んでから「贈る」を押してね！");
                    return;
                }

                // The array is sized to the exact count and filled in list order.
                string[] rIds = new string[friendCounter];
                int n = 0;
                for (i = 0; i < this.presentableUserList.Count; i++)
                {
                    if (this.presentableUserList[i].IsSelected)
                    {
                        rIds[n++] = this.presentableUserList[i].UserItemFriend.RID;
                    }
                }

                isNowAccessingAPI = true;
                // The present id comes from the tile stored by
                // RamenFreePresentRoot.PresentItemSelected; the response goes to APIEventHandler.
                APIPresentSendFreePresent.Exec(this, RamenFreePresentRoot.instance.getSelectedPresentItem().presentItemRef.PresentId, rIds);

                break;

            default:
                break;
        }
    }

    public RamenFreePresentItemDataHolder itemDataHolder
    {
        get { return _itemDataHolder; }
        set { _itemDataHolder = value; }
    }

}
