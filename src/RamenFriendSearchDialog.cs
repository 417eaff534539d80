/*
 * Drives the friend search screen. It lists random players near the user's level, or one player
 * found by friend code, and sends friend requests one at a time or to the whole list. Searches and
 * requests go out as API calls with this dialog as handler. APIEventHandler then dispatches on the
 * sender type to refresh the tab script and adapter, remove units already sent and show
 * confirmation dialogs. A static Instance, set in Show, lets list units reach the dialog, and
 * CreatePanel replaces the adapter field whenever it builds a new list panel.
 */
using UnityEngine;

public class RamenFriendSearchDialog : BaseDialog, APIBase.IAPIBaseEventHandler
{
    /// <summary>
    /// Reload cooldown in milliseconds, compared in Update against server-adjusted epoch
    /// milliseconds, so 10000 is ten seconds.
    /// </summary>
    const int DISABLING_TIME = 10000;

    public GameObject tabs;
    public GameObject ramenFriends;

    /// <summary>
    /// Each RequestFriendExec call overwrites this. In a request-all batch every call happens
    /// before the loop ends, so it holds the batch's last friend when responses arrive.
    /// </summary>
    private UserItemFriend lastRequestFriend;

    /// <summary>
    /// Responses still awaited from a request-all batch; at zero, the next request response is
    /// handled as a single request.
    /// </summary>
    private int demandAllCount;
    /// <summary>
    /// Starts at the batch size and drops by one per failed response, giving the count shown in the
    /// sent dialog.
    /// </summary>
    private int demandAllLength;
    /// <summary>
    /// Zero while reload is allowed; otherwise it holds the server-adjusted time at which the
    /// reload button was disabled.
    /// </summary>
    private long disabledTime = 0;							// REFRESH DISABLING TIME
    private UIButton reloadBtn;
    /// <summary>
    /// Set when a request-all batch is sent; OnCloseClick reads it together with the units' static
    /// Changed flag.
    /// </summary>
    private bool changed = false;

	public GameObject PanelObject { get; private set; }
    public RamenFriendsSearchAdapter adapter;
    public RamenFriendsSearchTabScript tabScript;

    // item panel
    public Transform mainPanelTransform = null;
    public GameObject panelPrefab = null;			// PREFAB - draggable panel & grid
    public UIDragPanelContents dragPanel = null;	// SCROLLER - it contains many Item and AssignButton

    /// <summary>
    /// Added to the friend count in OnDemandAllClick so that pending requests count against the
    /// friend limit.
    /// </summary>
    public int requestFriendCount = 0;

    private static RamenFriendSearchDialog instance_;
    public static RamenFriendSearchDialog Instance
    {
        get {
            return instance_;
        }
    }

    public static GameObject Show()
    {
        GameObject go = (GameObject)Instantiate(Resources.Load ("RamenFriendSearchDialog"));
        DialogManager.Instance.Show(null, go, null);

        return go;
    }

    void APIBase.IAPIBaseEventHandler.APIEventHandler(APIBase iSender, bool iSuccess)
    {
        Disabler.Hide();
        if (iSuccess)
        {
            // ゲーム内ライブラリの フレンドリストを更新します。
            APIFriend2GetFriends.Exec(RamenFriendsDialog.instance);
        }

        // A friend code search result always resets the list position and clears the prompt label,
        // even on failure, where PutIdUserDatas shows the not-found message instead.
        if (iSender is APIPlatformSaSearchByFriendCode)
        {
            Instance.adapter.transform.localPosition = new Vector3(0, 0, -1);
            tabs.GetComponent<RamenFriendsSearchTabScript>().PutIdUserDatas(iSuccess);
            GameObject.Find("NoInputMessage").GetComponent<UILabel>().text = string.Empty;
            return;
        }

        // A failed level search falls through the remaining checks, so its only effect is the
        // hidden disabler.
        if (iSender is APIPlatformSaSearchByLevel && iSuccess)
        {
            tabs.GetComponent<RamenFriendsSearchTabScript>().PutLevelUserDatas();
            return;
        }
        
        if (iSender is APIFriend2RequestFriend)
        {
            if (iSuccess)
            {
                // The panel is looked up under both its prefab name and its clone name. The unit
                // whose friend RID matches the request's FRId is destroyed so it leaves the list.
                GameObject p = SGUtils.FindRecursive(gameObject, "FriendsPanel");
                if (p == null)
                {
                    p = SGUtils.FindRecursive(gameObject, "FriendsPanel(Clone)");
                }

                int iMax = 0;
                if (p != null)
                {
                    iMax = p.transform.childCount;
                }

                for (int i = 0; i < iMax; i++)
                {
                    var t = p.transform.GetChild(i);
                    if (t == null)
                    {
                        continue;
                    }
                    
                    var unit = t.gameObject.GetComponent<RamenFriendsSearchUnit>();
                    if (unit == null)
                    {
                        continue;
                    }
                    
                    if (unit.friend.RID != iSender.FRId)
                    {
                        continue;
                    }
                    
                    GameObject.Destroy(unit.gameObject);
                    break;
                }
            }

            // Example: a batch of three with one failure counts demandAllCount down 3, 2, 1 and
            // demandAllLength down 3, 2. The third response then shows the sent dialog with 2,
            // using that last response's success flag and result code.
            if (demandAllCount > 1)
            {
                if (!iSuccess)
                {
                    demandAllLength--;
                }
                demandAllCount--;
                return;
            }
            if (demandAllCount == 1)
            {
                if (!iSuccess)
                {
                    demandAllLength--;
                }
                demandAllCount = 0;
                
                // After the sent dialog, only lastRequestFriend, the batch's last friend, is added
                // to the local friend list.
                ShowDemandSentDialog(true, iSuccess, iSender.ResultCode);

                // add requesting friend list.
                StatusAccessor.Status.MyStatus.FriendList.Add(lastRequestFriend);
                return;
            }
            
            // For a single request the sent dialog appears only on success. The local friend list
            // gains the friend on any result except the max friends error, where the list panel is
            // moved back to x 0 instead.
            ShowDemandSentDialog(false, iSuccess, iSender.ResultCode);
            if (iSender.ResultCode == ServerError.ERROR_MAX_FRIENDS || iSender.ResultCode == ServerError.ERROR_MAX_FRIENDS)
            {
                Instance.adapter.transform.localPosition = new Vector3(0, 0, -1);
            }
            else
            {
                // add requesting friend list.
                StatusAccessor.Status.MyStatus.FriendList.Add(lastRequestFriend);
            }
        }
    }

    void Update()
    {
		// Once the cooldown has run out, the reload button is enabled again and the timer is
		// cleared, so OnReloadClick accepts presses again.
		if (disabledTime != 0) {
			var now = APIBase.GetEpochMillsAdjustServer();
			if (now - disabledTime > DISABLING_TIME) {
				reloadBtn.isEnabled = true;
				disabledTime = 0;							// CLEAR DISABLING TIME
			}
		}
    }

    public GameObject CreatePanel ()
    {
        // Only one list panel exists at a time: the old one is destroyed before its replacement is
        // built.
        if (PanelObject != null){
            Destroy(PanelObject);
        }

        PanelObject = Instantiate(panelPrefab) as GameObject;
        PanelObject.transform.parent = mainPanelTransform;
        PanelObject.transform.localScale = Vector3.one;
        PanelObject.transform.localPosition = new Vector3(0, 0, -1);

        // SCROLLER - attach contens(GridLayout & Item & AssignButton) to SCROLLER
        dragPanel.draggablePanel = PanelObject.GetComponent<UIDraggablePanel>();
        
        // REFRESH - grid and buttons
        adapter = PanelObject.GetComponent<RamenFriendsSearchAdapter>();
        // From here the adapter field points at the new panel's adapter, so references taken
        // before this call no longer match it.
        adapter.main = this;
        adapter.ReloadItems();

        return PanelObject;
    }

    public override void Show(GameObject parent)
    {
        base.Show(parent);

        // Instance must be set before the search starts, because list units and the event handler
        // read it.
        instance_ = this;
        CreatePanel();

        // This only starts the level search. TabClicked(0) then fills the list from whatever level
        // results are already held, and the response handler redraws the list when the search
        // returns.
        SearchByLevelExec();
        tabs.GetComponent<RamenFriendsSearchTabScript>().TabClicked(0);

        ramenFriends = GameObject.Find("RamenFriends");
        if (ramenFriends != null)
        {
            ramenFriends.SetActive(false);
        }
        // Both change flags are cleared each time the dialog opens, so only requests sent since
        // then mark the friend list for reloading.
        changed = false;
        RamenFriendsSearchUnit.ClearChanged();
    }

    //****************************************************************
    //
    //
    //	UI EVENT - functions linked to UI components with the same names
    //
    //
    //****************************************************************
    public void OnCloseClick()
    {
        RamenPacket packet = new RamenPacket(string.Empty, null);
        if (RamenFriendsSearchUnit.Changed || changed)
        {
            packet.SetValue("reload_friends", string.Empty);
        }
        DialogManager.Instance.Hide(this);
    }

	public void OnReloadClick() {
		// While the cooldown runs, extra presses are ignored.
		if (disabledTime != 0) {												// HAS DISABLING TIME ?
			return;
		}

		// The reload button is found by name on first use and kept for later presses.
		if (reloadBtn == null) {
			reloadBtn = SGUtils.FindRecursive<UIButton>(gameObject, "Reload");
		}
		reloadBtn.isEnabled = false;
		disabledTime = APIBase.GetEpochMillsAdjustServer();

        SearchByLevelExec();
	}

    public void OnInputBoxClick()
    {
        InputDialog.Show("ユーザーIDを入力してください", string.Empty, (string inputId) => {
            // Empty or absent input does nothing, and the user's own friend code is rejected with
            // a message before any search starts.
            if (inputId == null || inputId.Length == 0)
            {
                return;
            }
            if (inputId == StatusAccessor.Status.MyStatus.FriendCode) {
                MessageDialog.ShowMessage("正しいフレンドIDを入力してください", null, false, null);
                return;
            }

            GameObject.Find("IDInputText").GetComponent<UILabel>().text = inputId;
            SearchByIdExec(inputId);
        }, 14);
    }

    public void OnDemandAllClick() {
        // Example: with a limit of 50, 45 friends, 2 pending requests and 5 listed users, the
        // total is 52 > 50. The message then says only 3 more can be requested, and nothing is
        // sent.
        int demandsCount = tabs.GetComponent<RamenFriendsSearchTabScript>().GetItems().Count;
        int friendcCount = StatusAccessor.Status.MyStatus.FriendList.Count;
        int friendsLimit = APIFriend2GetFriends.MaxFriends;

        // include friends requesting
        friendcCount += requestFriendCount;

        if (friendcCount + demandsCount > friendsLimit) {
            int acceptCount = friendsLimit - friendcCount;
            // When no room is left at all, a different message is shown.
            if (acceptCount <= 0) {
                MessageDialog.ShowMessage("これ以上申請できないよ！");
            } else {
                MessageDialog.ShowMessage("ラーともは、あと" + (friendsLimit - friendcCount) + "人しか申請できないよ！");
            }
            return;
        }
        
        GameObject go = DialogManager.Instance.CreateDialog("DialogDemand");
        go.GetComponent<DialogDemand>().SetData(demandsCount, OnDialogYesClick);
        DialogManager.Instance.Show(GameObject.Find("RamenFriendsSearch/UI Root (2D)/Camera/Anchor/Panel/Main"), go);
    }

    
    //****************************************************************
    //
    //
    //	API CALLS
    //
    //
    //****************************************************************

    public void SearchByLevelExec()
    {
        // APIEventHandler hides this disabler when the response arrives.
        Disabler.Show(true, true);
        APIPlatformSaSearchByLevel.Exec(this);
    }

    public void SearchByIdExec(string friendCode)
    {
        // No disabler is shown for the friend code search, though the handler still calls
        // Disabler.Hide.
        APIPlatformSaSearchByFriendCode.Exec(this, friendCode);
    }

    public void RequestFriendExec(UserItemFriend friend)
    {
        // Kept so the response handler can name the friend in the sent dialog and add it to the
        // local friend list.
        lastRequestFriend = friend;
        APIFriend2RequestFriend.Exec(this, friend.RID);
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
        // Every listed user is requested in one loop. The batch counters are set after all
        // requests are issued and count down as the responses come back.
        Disabler.Show(true, true);

        var items = tabs.GetComponent<RamenFriendsSearchTabScript>().GetItems();
        for (int i=0; i<items.Count; i++)
        {
            RequestFriendExec(new UserItemFriend(items[i]));
        }
        demandAllCount = items.Count;
        demandAllLength = items.Count;
        changed = true;
    }

    private void ShowDemandSentDialog(bool isDemandAll, bool iSuccess, int resultCode)
    {
        // Failed requests get no sent dialog, but the list is still refreshed below.
        if (iSuccess)
        {
            GameObject go = DialogManager.Instance.CreateDialog("DialogDemandSent");
            DialogDemandSent dialog = go.GetComponent<DialogDemandSent>();
            if (isDemandAll)
            {
                dialog.SetData(demandAllLength);
            }
            else
            {
                dialog.SetData(lastRequestFriend.NickName, lastRequestFriend.RID, resultCode);
            }
            DialogManager.Instance.Show(GameObject.Find("RamenFriendsSearch/UI Root (2D)/Camera/Anchor/Panel/Main"), go);
        }

        // The level tab runs a new level search, while the ID tab empties the list and restores
        // the input prompt.
        if (tabScript.activeTab == 0)
        {
            SearchByLevelExec();
        }
        else if (tabScript.activeTab == 1)
        {
            adapter.clearItem();
            adapter.ReloadItems();

            GameObject.Find("IDInputText").GetComponent<UILabel>().text = string.Empty;
            GameObject.Find("NoInputMessage").GetComponent<UILabel>().text = "ユーザーIDを入力してください";
            return;
        }
    }

    public void OnClose () {
        DialogManager.Instance.Hide(this);
    }
}
