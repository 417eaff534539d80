/*
 * Runs a Unity inventory screen that lists the player's toppings, noodles and soup recipes by
 * category tab, and lets the player gift or sell a selected item. A tab click goes through
 * challengeGetAPI. That either redraws from the lists cached in the item data holder or starts a
 * fetch whose reply returns through APIEventHandler, which rebuilds the list and calls
 * displayItem. Picking an item opens a detail dialog whose buttons reach
 * GlobalDialogButtonClicked; gift and sale replies come back to APIEventHandler, which deducts
 * sendNum and shows a result dialog. The isNowAccessingAPI and isNowOpenDialog flags gate input,
 * and loginReady must be set before any fetch runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serves both as the receiver of detail-dialog button presses and as the callback target of every
/// API request started here, so all replies funnel into APIEventHandler or ConnectorEventHandler.
/// </summary>
public class RamenInventoryRoot : MonoBehaviour, IGlobalDialogMessageReceive,
            APIBase.IAPIBaseEventHandler
{
    /// <summary>
    /// Default quantity to send or sell. It also serves as the fallback held count in
    /// roundedSendNum and as the default for the server's "present_unit" value.
    /// </summary>
    public const int DEFAULT_SENDNUM = 100;
    /// <summary>
    /// Set by the first Awake only; a later instance leaves the existing reference in place.
    /// </summary>
    public static RamenInventoryRoot instance;
    public RamenShopCategoryTab bigCategoryPanel;
	public RamenShopCategoryTab midCatTopping;
	public RamenShopCategoryTab midCatNoodle;
	public RamenShopCategoryTab midCatSoupRecepi;
	public GameObject dialogAttachTarget;
	/// <summary>
	/// The dialog shown most recently. Many handlers call GetComponent on it, so they need a dialog
	/// to have been shown first.
	/// </summary>
	private GameObject dialogObject;
	public GameObject itemDisplayGrid;
	/// <summary>
	/// Live clone of itemDisplayGrid; resetScrollPosition destroys and recreates it on every
	/// displayItem call, while the template itself is never filled.
	/// </summary>
	public GameObject itemDisplayGridCopied;
    /// <summary>
    /// Chosen in ItemSelected. Every gift, sell and count-consuming path reads skeltonref from it,
    /// so those paths need an item selected first.
    /// </summary>
    public RamenInventoryInventoryItem _selecteditem { get;private set; }
	/// <summary>
	/// Quantity used by gifting and selling. roundedSendNum clamps it into the range 0 to min(held
	/// count, "present_unit").
	/// </summary>
	public int sendNum = DEFAULT_SENDNUM;
	private RamenInventoryItemDataHolder _itemDataHolder;
    public UserItemFriend selectedfriend { get; set;}
    // Private fields
    private bool loginReady;
    /// <summary>
    /// -1 means idle. startDelayedResetScroll sets 3 and each Update lowers it: 3→2→1→0 fires the
    /// reset on the third frame, then 0→-1 stops the countdown.
    /// </summary>
    private int resetScrollWaitCount = -1;
    // Other fields
    private bool isNowAccessingAPI;
    private bool isTransitionRemoved;//トランジションが消された。もう吹き出しを出していいよ、動いていいよなど
	/// <summary>
	/// True while a dialog opened by this screen is up; OnClose and some error paths clear it, and
	/// ItemSelected and buttonClicked ignore input while it is set.
	/// </summary>
	public bool isNowOpenDialog;
	public string sendFriendRID;
	public string sendFriendNickName;
	/// <summary>
	/// Replaced with a new list on each displayItem call, so a reference taken earlier keeps the
	/// previous filter result.
	/// </summary>
	public List<RamenInventoryInventoryItemSkelton> filteredSkeltonList;
	/// <summary>
	/// Stored by challengeGetAPI so the fetch handlers and reloadScroll redisplay the same big and
	/// mid tab.
	/// </summary>
	private int lastBigCategoryIndex;
	private int lastMidCategoryIndex;

    #region Delegates(MonoBehaviour methods)
	/// <summary>
	/// First instance wins the static slot; duplicates keep running but are not reachable through
	/// instance.
	/// </summary>
	public void Awake()
    {
		if (instance == null) {
			instance = this;
		}
    }
	private void Start()
    {
		// Starts with an empty item data holder; lists are only filled once a fetch reply arrives.
		_itemDataHolder = new RamenInventoryItemDataHolder();
	}
	/// <summary>
	/// Puts every tab back to index 0, disposes the held item objects, and resets the send quantity
	/// and selection, so the next opening of this content starts from the default tab state.
	/// </summary>
	public void OnDestroy()
    {

		//コンテンツが削除される時にタブをリセットしておく
		isTransitionRemoved = false;
		bigCategoryPanel.selectedIndex = 0;
		bigCategoryPanel.dispTab(0);
		midCatTopping.selectedIndex = 0;
		midCatTopping.dispTab(0);
		midCatNoodle.selectedIndex = 0;
		midCatNoodle.dispTab(0);
		midCatSoupRecepi.selectedIndex = 0;
		midCatSoupRecepi.dispTab(0);
        // Dispose all data
        if (_itemDataHolder != null)
        {
            // Lets the holder destroy its items before it is replaced by a fresh one.
            _itemDataHolder.destroyInventoryItem();
        }
        _itemDataHolder = new RamenInventoryItemDataHolder();
        isNowAccessingAPI = false;
        isNowOpenDialog = false;
        sendNum = DEFAULT_SENDNUM;
        _selecteditem = null;
	}
    private void Update()
    {
        // Drives the delayed scroll reset one step per frame.
        countDownDelayedResetScroll();
    }
    
    #endregion

	private void startDelayedResetScroll()
    {
		// Three frames lets the freshly built grid settle before the panel is pulled back within
		// bounds.
		resetScrollWaitCount = 3;
	}
    
	private void countDownDelayedResetScroll()
    {
		// Only counts while active; the reset fires exactly once, when the counter reaches 0.
		if (resetScrollWaitCount > -1) {
			resetScrollWaitCount--;
			if (resetScrollWaitCount == 0) {
				resetsozaiscrollposition();
			}
		}
	}

	private void resetsozaiscrollposition()
    {
		// Asks the UIDraggablePanel above the copied grid to move its content back inside its
		// bounds.
		itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIDraggablePanel>().RestrictWithinBounds(false);
	}
    
	private void initialize()
    {
		// After this registration the NotificationCenter calls OnLogin, which only sets
		// loginReady; it does not fetch anything.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLogin");
	}
    
	/// <summary>
	/// Resets all tabs to index 0 and shows only the topping mid-tab row. It then installs a new
	/// data holder and sets loginReady itself, so the closing challengeGetAPI(0, 0) is not blocked
	/// and requests or shows the topping list.
	/// </summary>
	public void initialize2()
    {
		lastMidCategoryIndex = 0;
		bigCategoryPanel.selectedIndex = 0;
		bigCategoryPanel.dispTab(0);
		midCatTopping.selectedIndex = 0;
		midCatTopping.dispTab(0);
		midCatNoodle.selectedIndex = 0;
		midCatNoodle.dispTab(0);
		midCatSoupRecepi.selectedIndex = 0;
		midCatSoupRecepi.dispTab(0);
		midCatTopping.show();
		midCatNoodle.hide();
		midCatSoupRecepi.hide();

		_itemDataHolder = new RamenInventoryItemDataHolder();
		loginReady = true;
		isNowAccessingAPI = false;
		challengeGetAPI(0, 0);
	}
    
	/// <summary>
	/// Marks login done and clears a stale busy flag so the next tab click can fetch.
	/// </summary>
	public void OnLogin(NotificationCenter.Notification notification)
    {
		loginReady = true;
        isNowAccessingAPI = false;
		
	}
    #region IAPIBaseEventHandler
    /// <summary>
    /// Any connector event, success or not, retries the topping tab through challengeGetAPI(0, 0).
    /// </summary>
    public void ConnectorEventHandler(APIBase iSender, bool iSuccess)
    {
        challengeGetAPI(0, 0);
    }
    #endregion

	/// <summary>
	/// Does nothing before login or while a request is pending. Otherwise it remembers the indices
	/// and, per big category, redraws from cache or starts the matching fetch. The cached path
	/// filters by the mid tab's selectedIndex, while the fetch path later filters by mcidx through
	/// lastMidCategoryIndex.
	/// </summary>
	private void challengeGetAPI(int bcidx, int mcidx)
    {
		//logで見たらGUIServerResorceManager.Instance.EndOfLoadingと同時に呼ばれているようだが・・・
		if (!loginReady) {
            return;
		}
		if (isNowAccessingAPI) {
			return;
		}

		lastBigCategoryIndex = bcidx;
		lastMidCategoryIndex = mcidx;

		switch (bcidx) {	
		case 0:
			// isGet4 set means the topping list already came back with ResultCode 0, so no request
			// is needed.
			if (itemDataHolder.isGet4) {
				displayItem(ItemStatus.ITEMTYPE.TOPPING, midCatTopping.selectedIndex);
			} else {
				// Set before Exec so a second tab click during the request is dropped instead of
				// starting a duplicate.
				isNowAccessingAPI = true;
                APIToppingUserTopping.Exec(this, "0", 0, 0);
			}
			break;
		case 1:
			if (itemDataHolder.isGet2) {
				displayItem(ItemStatus.ITEMTYPE.NOODLE, midCatNoodle.selectedIndex);
			} else {
				isNowAccessingAPI = true;
                APINoodleUserNoodle.Exec(this, "0", 1, int.MaxValue); 
			}
			break;
		case 2:
			if (itemDataHolder.isGet1) {
				displayItem(ItemStatus.ITEMTYPE.SOUPRECIPE, midCatSoupRecepi.selectedIndex);
			} else {
				isNowAccessingAPI = true;
                APISouprecipeUserSoupRecipe.Exec(this, "0", 1, int.MaxValue);
			}
			break;
		}
	}
    
	/// <summary>
	/// Called at the end of displayItem to take down the Transition overlay, unless
	/// isTransitionRemoved says it is already gone.
	/// </summary>
	private void tryTransitionRemove()
    {
		if (isTransitionRemoved) {
			return;
		}
        Transition.Hide(0L);
    }
    #region APIBase.IAPIBaseEventHandler
    /// <summary>
    /// Clears the busy flag before any early return, so even a failed or blacklisted reply unblocks
    /// new requests. Each reply type is then matched by its concrete class.
    /// </summary>
    public void APIEventHandler(APIBase iSender,bool iSuccess) {
        isNowAccessingAPI = false;

        //通信切断からのログインやり直し処理
        if (SpAPILists.isBlack(iSender.ResultCode))
        {
            // A result code in the SpAPILists black list stops all handling here, including list
            // rebuilding and dialog updates.
            return;
        }

        if (iSender is APIFriendGetFriends) {
			if (iSender.ResultCode != 0) {
				return;
			}
			// On success, prepares friend data and opens the friend-picker dialog with SendPresent
			// as its send callback; the gift request itself starts from there.
			StatusAccessor.Status.MyStatus.SetUpFriend();
			isNowOpenDialog = true;
			GameObject dialogObj = Instantiate(Resources.Load("DialogPresentSend")) as GameObject;
			dialogObj.GetComponent<DialogPresentSend>().SetData(SendPresent, 1);
			dialogObject = DialogManager.Instance.Show(null, dialogObj, OnClose);
            
		}
        // The list handlers run whatever the ResultCode; each one only marks its list as cached
        // when the code is 0.
        if (iSender is APIToppingUserTopping) {
			getToppingListHandler(iSender);
		}
		if (iSender is APISouprecipeUserSoupRecipe) {
			getSouprecepiListHandler(iSender);
		}
		if (iSender is APINoodleUserNoodle) {
			getNoodleListHandler(iSender);
		}
		if (iSender is APIPresentSendUserPresent) {
            NetLog.Log.d("iSender is APIPresentSendUserPresent", iSender.ResultCode);
			// A failed gift closes the open dialog and leaves the held count untouched.
			if (iSender.ResultCode != 0) {
				isNowOpenDialog = false;
				DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
				return;
			}
            // Only toppings and noodles set an id, so for any other type Mission receives an empty
            // string.
            string itemId = string.Empty;
			   if (_selecteditem.skeltonref.itemType == ItemStatus.ITEMTYPE.TOPPING) {
				itemId = _selecteditem.skeltonref.itemToppingDataRef.ItemId;
			   }
               if (_selecteditem.skeltonref.itemType == ItemStatus.ITEMTYPE.NOODLE) {
				itemId = _selecteditem.skeltonref.itemNoodleDataRef.ItemId;
			   }
            NetLog.Log.d("Mission.Instance.Gifted(" + itemId + ")");
            
            // Notify Mission received
            Mission.Instance.Gifted(itemId);
            // Deducts sendNum locally, refreshes the cell's count, then shows the sent-result
            // dialog.
            consumeSentItem();
			_selecteditem.refreshHaveCount();
			sendUserPresentComplete(iSender);
		}
		if (iSender is APIBottleDisposeBottle) {
            NetLog.Log.d("iSender is APIBottleDisposeBottle");
			// Failure closes the dialog without deducting anything.
			if (iSender.ResultCode != 0) {
				isNowOpenDialog = false;
				DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
				return;
			}
			isNowOpenDialog = false;
			DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
			consumeSentItem();
			_selecteditem.refreshHaveCount();
			PresentSentComplete();
			GameObject dialogObj = Instantiate(Resources.Load("DialogPresentSentSomeoneComplete")) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, dialogObj, null);
			// MyStatus.SendNum drops by exactly 1 per successful disposal, whatever quantity
			// sendNum held.
			StatusAccessor.Status.MyStatus.SendNum -= 1;
		}

		if (iSender is APIShopSellItem)
        {
			// This branch checks iSuccess, not ResultCode; on failure it only clears the dialog
			// flag.
			if (!iSuccess) {
				isNowOpenDialog = false;
				return;
			}
			// Gold is taken from the sell reply, and then the sold quantity is deducted locally.
			StatusAccessor.Status.MyStatus.Gold = APIShopSellItem.Gold;
			consumeSentItem();
			_selecteditem.refreshHaveCount();

			isNowOpenDialog = true;
			string itemTypeID = string.Empty;
			// When both refs are set, the noodle checks run last and so win: "2" and the noodle
			// name, id and icon.
			if (_selecteditem.skeltonref.itemToppingDataRef != null) {
				itemTypeID = "4";
			}
			if (_selecteditem.skeltonref.itemNoodleDataRef != null) {
				itemTypeID = "2";
			}
			sendFriendRID = string.Empty;
			sendFriendNickName = string.Empty;
			string dispString = string.Empty;
			GameObject dialogObj = Instantiate(Resources.Load("DialogToppingSale")) as GameObject;
			DialogToppingSale d = dialogObj.GetComponent<DialogToppingSale>();
			d.Init();
			// Reuses the sale dialog in RESULT mode with its yes/no buttons hidden, showing the
			// quantity just sold.
			d.yesNoButton.SetActive(false);
			d.Count = sendNum;
			d.countSet();
			d.itemType = itemTypeID;
			d.ramenInventory = this;
			d.type = DialogToppingSale.TYPE.RESULT;
			if (_selecteditem.skeltonref.itemToppingDataRef != null) {
				d.itemId = _selecteditem.skeltonref.itemToppingDataRef.ItemId;
				dispString = _selecteditem.skeltonref.itemToppingDataRef.ItemName;
				TextureLoader.LoadTexture(d.spriteWindow, _selecteditem.skeltonref.itemToppingDataRef.IconURL);
				d.typeIcon.dispIcon("4", _selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory);
			}
			if (_selecteditem.skeltonref.itemNoodleDataRef != null) {
				d.itemId = _selecteditem.skeltonref.itemNoodleDataRef.ItemId;
				dispString = _selecteditem.skeltonref.itemNoodleDataRef.ItemName;
				TextureLoader.LoadTexture(d.spriteWindow, _selecteditem.skeltonref.itemNoodleDataRef.IconURL);
				d.typeIcon.dispIcon("2", _selecteditem.skeltonref.itemNoodleDataRef.ItemSubCategory);
			}
			d.dispItemName(dispString);
			d.description.text = dispString + "を売却しました。";
			dialogObject = DialogManager.Instance.Show(null, dialogObj, null);
		}
	}
    #endregion
    /// <summary>
    /// Redraws the selected cell's held count from its data.
    /// </summary>
    public void PresentSentComplete()
    {
		_selecteditem.refreshHaveCount();
	}    
    /// <summary>
    /// 贈ったアイテムの減りを反映させます。
    /// </summary>
	private void consumeSentItem()
    {
		string itemTypeID = string.Empty;
		string itemSubCat = string.Empty;
		string itemId = string.Empty; 
        if (_selecteditem.skeltonref.itemType == ItemStatus.ITEMTYPE.TOPPING) {
			itemTypeID = "4";
			itemSubCat = _selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory;
			itemId = _selecteditem.skeltonref.itemToppingDataRef.ItemId;
		}
        if (_selecteditem.skeltonref.itemType == ItemStatus.ITEMTYPE.NOODLE)
        {
			itemTypeID = "2";
			itemSubCat = _selecteditem.skeltonref.itemNoodleDataRef.ItemSubCategory;
			itemId = _selecteditem.skeltonref.itemNoodleDataRef.ItemId;
		}
		_selecteditem.skeltonref.itemHaveCount -= sendNum;

        StatusAccessor.Status.MyStatus.UseItem(itemTypeID, itemSubCat, itemId, _selecteditem.skeltonref.itemHaveCount);
	}
    
	/// <summary>
	/// Runs only after consumeSentItem on a successful gift. It fills DialogPresentSent with the
	/// item name, the quantity and the friend recorded by SendPresent.
	/// </summary>
	private void sendUserPresentComplete(APIBase iSender)
    {
		NetLog.Log.d("RamenInventoryRoot.sendUserPresentComplete", iSender.ResultCode);
		if (iSender.ResultCode != 0) {
			return;
		}

		isNowOpenDialog = true;
		string dispName = string.Empty;
		if (_selecteditem.skeltonref.itemToppingDataRef != null) {
			dispName = _selecteditem.skeltonref.itemToppingDataRef.ItemName;
		}
		if (_selecteditem.skeltonref.itemNoodleDataRef != null) {
			dispName = _selecteditem.skeltonref.itemNoodleDataRef.ItemName;
		}

		GameObject dialogObj = Instantiate(Resources.Load("DialogPresentSent")) as GameObject;
        DialogPresentSent d = dialogObj.GetComponent<DialogPresentSent>();
		d.sentItemName = dispName;
		d.sentItemNum = sendNum;
		d.sentFriendRID = sendFriendRID;
		d.sentFriendNickName = sendFriendNickName;
		d.isMessageOnly = false;
        dialogObject = DialogManager.Instance.Show(null, dialogObj, OnClose);
	}
    
	/// <summary>
	/// Closes the detail dialog and opens the dialog for sending to someone, prefilled with the
	/// current quantity, type code, id, icon and name. No request is made here.
	/// </summary>
	private void sendDarekaniPresent()
    {

		DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
        
		isNowOpenDialog = true;
		string itemTypeID = string.Empty;
		if (_selecteditem.skeltonref.itemToppingDataRef != null) {
			itemTypeID = "4";
		}
		if (_selecteditem.skeltonref.itemNoodleDataRef != null) {
			itemTypeID = "2";
		}
		sendFriendRID = string.Empty;
		sendFriendNickName = string.Empty;
		string dispString = string.Empty;
		GameObject dialogObj = Instantiate(Resources.Load("DialogPresentSentSomeone")) as GameObject;
		DialogPresentSentSomeone d = dialogObj.GetComponent<DialogPresentSentSomeone>();
		d.Init();
		d.Count = sendNum;
		d.countSet();
		d.itemType = itemTypeID;
		d.ramenInventory = this;
		if (_selecteditem.skeltonref.itemToppingDataRef != null) {
			d.itemId = _selecteditem.skeltonref.itemToppingDataRef.ItemId;
			dispString = _selecteditem.skeltonref.itemToppingDataRef.ItemName;
			TextureLoader.LoadTexture(d.spriteWindow, _selecteditem.skeltonref.itemToppingDataRef.IconURL);
			d.typeIcon.dispIcon("4", _selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory);
		}
		if (_selecteditem.skeltonref.itemNoodleDataRef != null) {
			d.itemId = _selecteditem.skeltonref.itemNoodleDataRef.ItemId;
			dispString = _selecteditem.skeltonref.itemNoodleDataRef.ItemName;
			TextureLoader.LoadTexture(d.spriteWindow, _selecteditem.skeltonref.itemNoodleDataRef.IconURL);
			d.typeIcon.dispIcon("2", _selecteditem.skeltonref.itemNoodleDataRef.ItemSubCategory);
		}
		d.dispItemName(dispString);
		dialogObject = DialogManager.Instance.Show(null, dialogObj, null);
	}
    
    #region プレゼント送信
	/// <summary>
	/// Closes the detail dialog and opens the sale confirmation. A non-zero cnt replaces sendNum;
	/// ALL_SELL passes the whole held count, while SELL passes 0 to keep the quantity already
	/// chosen.
	/// </summary>
	private void OnSell(int cnt=0)
    {
        
        
        DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
        
		isNowOpenDialog = true;
        if(cnt!=0)
        {
            sendNum = cnt;
        }
		string itemTypeID = string.Empty;
		if (_selecteditem.skeltonref.itemToppingDataRef != null) {
			itemTypeID = "4";
		}
		if (_selecteditem.skeltonref.itemNoodleDataRef != null) {
			itemTypeID = "2";
		}
		sendFriendRID = string.Empty;
		sendFriendNickName = string.Empty;
		string dispString = string.Empty;
		GameObject dialogObj = Instantiate(Resources.Load("DialogToppingSale")) as GameObject;
		DialogToppingSale d = dialogObj.GetComponent<DialogToppingSale>();
		d.Init();
		d.Count = sendNum;
		d.countSet();
		d.itemType = itemTypeID;
		d.ramenInventory = this;
        d.closeButton.SetActive(false);
        // Example: selling 30 at a SalePrice of 50 shows a price of 1500.
        long price = sendNum * _selecteditem.skeltonref.itemToppingDataRef.SalePrice;
        

		// Items whose Umasa reaches the server's "warning_at_selling" threshold get the WARNING
		// dialog, which is handed the quantity and item. If the key is absent the threshold is 0,
		// so any Umasa of 0 or more warns.
		if (_selecteditem.skeltonref.itemToppingDataRef.Umasa >= StatusAccessor.Status.ServerStatus.GetInt("warning_at_selling", 0)) {
			d.type = DialogToppingSale.TYPE.WARNING;
			d.description.text = _selecteditem.skeltonref.itemToppingDataRef.ItemName + "\nこの具材はうまさ" + StatusAccessor.Status.ServerStatus.GetInt("warning_at_selling", 0).ToString() + "以上の具材です。\n本当に売却してよろしいですか？";
            d.sendNum = sendNum;
            d._selecteditem = this._selecteditem;
		} else {
			d.type = DialogToppingSale.TYPE.SALE_CONFIRM;
			d.description.text ="この食材を[ff0000]"+sendNum+"個[-]売却します。\n売値 : "+price.ToString()+"\n本当によろしいですか？";
		}

		if (_selecteditem.skeltonref.itemToppingDataRef != null) {
			d.itemId = _selecteditem.skeltonref.itemToppingDataRef.ItemId;
			dispString = _selecteditem.skeltonref.itemToppingDataRef.ItemName;
			TextureLoader.LoadTexture(d.spriteWindow, _selecteditem.skeltonref.itemToppingDataRef.IconURL);
			d.typeIcon.dispIcon("4", _selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory);
		}
		if (_selecteditem.skeltonref.itemNoodleDataRef != null) {
			d.itemId = _selecteditem.skeltonref.itemNoodleDataRef.ItemId;
			dispString = _selecteditem.skeltonref.itemNoodleDataRef.ItemName;
			TextureLoader.LoadTexture(d.spriteWindow, _selecteditem.skeltonref.itemNoodleDataRef.IconURL);
			d.typeIcon.dispIcon("2", _selecteditem.skeltonref.itemNoodleDataRef.ItemSubCategory);
		}
		d.dispItemName(dispString);
		dialogObject = DialogManager.Instance.Show(null, dialogObj, null);
	}
    #endregion
    #region アイテム取得
    /// <summary>
    /// Marks the topping list cached only on ResultCode 0, then rebuilds it from the static reply
    /// data. Each entry carries its held count and PresentLevel as level lock, before the tab is
    /// redisplayed with the remembered mid index.
    /// </summary>
    private void getToppingListHandler(APIBase iSender)
    {
		if (iSender.ResultCode == 0) {
			itemDataHolder.isGet4 = true;
		}
		// The list is emptied first, so a refetch after a failed one does not repeat entries.
		itemDataHolder.array4.Clear();
		for (int i = 0; i < APIToppingUserTopping.ItemCount; i++) {
			APIToppingUserTopping.ToppingItem item = APIToppingUserTopping.ToppingItems[i];
			RamenInventoryInventoryItemSkelton skelton = new RamenInventoryInventoryItemSkelton();
			ItemTopping data = StatusAccessor.Status.GetItemInDictionary<ItemTopping>("4", item.SubCategoryId, item.ItemId);
			// Any exception from setting HaveCount is swallowed, and the loop goes on to the next
			// lines.
			try {
				data.HaveCount = item.Count;
			} catch {

			}
			skelton.initWithItemTopping(data);
			skelton.itemHaveCount = item.Count;
			// The level lock is later compared with the player's level before a gift is allowed.
			skelton.intOfLevelLock = data.PresentLevel;
			itemDataHolder.array4.Add(skelton);
		}
		displayItem(ItemStatus.ITEMTYPE.TOPPING, lastMidCategoryIndex);
	}
	/// <summary>
	/// Same flow as the topping handler, using the noodle reply's HasCount as the held count.
	/// </summary>
	private void getNoodleListHandler(APIBase iSender)
    {
		if (iSender.ResultCode == 0) {
			itemDataHolder.isGet2 = true;
        }
		itemDataHolder.array2.Clear();
		for (int i = 0; i < APINoodleUserNoodle.ItemCount; i++) {
			APINoodleUserNoodle.UserNoodleItem item = APINoodleUserNoodle.UserNoodleItems[i];
			RamenInventoryInventoryItemSkelton skelton = new RamenInventoryInventoryItemSkelton();
			ItemNoodle data = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>("2", item.SubCategoryId, item.ItemId);
			try {
				data.HaveCount = item.HasCount;
			} catch {
				
			}
			skelton.initWithItemNoodle(data);
			skelton.itemHaveCount = item.HasCount;
			skelton.intOfLevelLock = data.PresentLevel;
			itemDataHolder.array2.Add(skelton);
		}
		displayItem(ItemStatus.ITEMTYPE.NOODLE, lastMidCategoryIndex);
	}
	/// <summary>
	/// Soup recipes get no held count or level lock; only their data ref is set.
	/// </summary>
	private void getSouprecepiListHandler(APIBase iSender)
    {
		if (iSender.ResultCode == 0) {
			itemDataHolder.isGet1 = true;
		}
		itemDataHolder.array1.Clear();
		for (int i = 0; i < APISouprecipeUserSoupRecipe.ItemCount; i++) {
			APISouprecipeUserSoupRecipe.SoupRecipeItem item = APISouprecipeUserSoupRecipe.SoupRecipeItems[i];
			RamenInventoryInventoryItemSkelton skelton = new RamenInventoryInventoryItemSkelton();
			ItemSoupRecipe data = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>("1", item.SubCategoryId, item.ItemId);
			skelton.initWithItemSoupRecipe(data);
			itemDataHolder.array1.Add(skelton);
		}
		displayItem(ItemStatus.ITEMTYPE.SOUPRECIPE, lastMidCategoryIndex);
	}
    #endregion
    /// <summary>
    /// A big-tab click hides every mid-tab row, shows the matching one and loads that category with
    /// its current subcategory. A mid-tab click reloads its own category.
    /// </summary>
    public void tabClicked(RamenShopCategoryTab.TAB_KIND kind, int idx)
    {
		switch (kind) {
		case RamenShopCategoryTab.TAB_KIND.BIG:
			midCatTopping.hide();
			midCatNoodle.hide();
			midCatSoupRecepi.hide();
			if (idx == 0) {
				midCatTopping.show();
				challengeGetAPI(0, midCatTopping.selectedIndex);
			} else if (idx == 1) {
				midCatNoodle.show();
				challengeGetAPI(1, midCatNoodle.selectedIndex);
			} else if (idx == 2) {
				midCatSoupRecepi.show();
				challengeGetAPI(2, midCatSoupRecepi.selectedIndex);
			}
			break;
		case RamenShopCategoryTab.TAB_KIND.MID_TOPPING:
			challengeGetAPI(0, midCatTopping.selectedIndex);
			break;
		case RamenShopCategoryTab.TAB_KIND.MID_NOODLE:
			challengeGetAPI(1, midCatNoodle.selectedIndex);
			break;
		case RamenShopCategoryTab.TAB_KIND.MID_SOUP_RECEPI:
			challengeGetAPI(2, midCatSoupRecepi.selectedIndex);
			break;
		}
	}

    #region IGlobalDialogMessageReceive

    /// <summary>
    /// Handles buttons from the detail dialog. Gifts need a non-zero quantity and a player level at
    /// least the item's level lock. Buttons that fail a check do nothing and leave the dialog open.
    /// </summary>
    public void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type)
    {
		switch (type) {

		case GlobalDialogButton.ButtonType.SENDPRESENT_FRIEND:
			if (sendNum == 0) {
				return;
			}

			if (_selecteditem.skeltonref.intOfLevelLock > StatusAccessor.Status.MyStatus.Level) {
				return;
			}
			Hashtable table = new Hashtable();
			table.Add("result", "OK");
			// Closes the detail dialog with result "OK" before asking for the friend list, whose
			// reply opens the picker.
			DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>(), table);
			isNowAccessingAPI = true;
			APIFriendGetFriends.Exec(this);
			break;
		case GlobalDialogButton.ButtonType.SENDPRESENT_DAREKANI:
			if (sendNum == 0) {
				return;
			}

			if (_selecteditem.skeltonref.intOfLevelLock > StatusAccessor.Status.MyStatus.Level) {
				return;
			}
			sendFriendRID = string.Empty;
			sendFriendNickName = string.Empty;
			sendDarekaniPresent();
            NetLog.Log.d("GlobalDialogButton.ButtonType.SENDPRESENT_DAREKANI");
			break;
			
			
		case GlobalDialogButton.ButtonType.SELL:
			// Selling refuses a zero quantity; ALL_SELL instead checks the held count, since it
			// replaces sendNum.
			if (sendNum == 0) {
				return;
			}
            OnSell(0);
			break;
        case GlobalDialogButton.ButtonType.ALL_SELL:
            if (_selecteditem.haveCount == 0)
            {
                return;
            }
            OnSell(_selecteditem.haveCount);
            break;
        }
	}
    
	/// <summary>
	/// Clamps the requested quantity and shows it on the open detail dialog, which must be a
	/// GlobalDialogDetailSozai.
	/// </summary>
	public void challengeInputSendNum(int n)
    {
		sendNum = roundedSendNum(n);
		dialogObject.GetComponent<GlobalDialogDetailSozai>().dispPresentCount(sendNum);
	}
    
	/// <summary>
	/// Caps n by the held count, then by the server's "present_unit", then floors it at 0. Example:
	/// holding 40 with a request of 100 and a unit of 100 gives 40; holding 500 with a request of
	/// 300 gives 100; -5 gives 0. For soup recipes the held-count cap is DEFAULT_SENDNUM.
	/// </summary>
	public int roundedSendNum(int n)
    {
		int haveCount = DEFAULT_SENDNUM;
		if (_selecteditem.skeltonref.itemToppingDataRef != null) {
			haveCount = _selecteditem.skeltonref.itemToppingDataRef.HaveCount;
		} 
		if (_selecteditem.skeltonref.itemNoodleDataRef != null) {
			haveCount = _selecteditem.skeltonref.itemNoodleDataRef.HaveCount;
		}
		if (n > haveCount) {
			n = haveCount;
		}
		int unitCount = StatusAccessor.Status.ServerStatus.GetInt("present_unit", DEFAULT_SENDNUM);
		if (n > unitCount) {
			n = unitCount;
		}
		if (n < 0) {
			n = 0;
		}
		return n;
	}
    
	public bool checkSendFriendIsReady()
    {
        return selectedfriend.EnablePresent;
	}
    
	/// <summary>
	/// Needs a friend picked; without one nothing is sent. It records the friend's RID and nickname
	/// for the result dialog that sendUserPresentComplete builds.
	/// </summary>
	public void SendPresent()
    {
		if (selectedfriend == null) {
			return;
		}
		string itemTypeID = string.Empty;
		string itemId = string.Empty;
		// The type code pairs with the item type: "4" for toppings, "2" for noodles; other types
		// send empty strings.
		if (_selecteditem.skeltonref.itemType == ItemStatus.ITEMTYPE.TOPPING) {
			itemTypeID = "4";
			itemId = _selecteditem.skeltonref.itemToppingDataRef.ItemId;
		}
		if (_selecteditem.skeltonref.itemType == ItemStatus.ITEMTYPE.NOODLE) {
			itemTypeID = "2";
			itemId = _selecteditem.skeltonref.itemNoodleDataRef.ItemId;
		}

        APIPresentSendUserPresent.Exec(this, selectedfriend.RID, itemTypeID, itemId, sendNum);
		sendFriendRID = selectedfriend.RID;
		sendFriendNickName = selectedfriend.NickName;
	}
    
	/// <summary>
	/// Reads the choice from the open friend-picker dialog and returns an empty string when none is
	/// chosen.
	/// </summary>
	public string GetSelectedFriendRID()
    {
        UserItemFriend friend = dialogObject.GetComponent<DialogPresentSend>().GetSelectFriend();
		if (friend != null) {
			return friend.RID;
		}
		return string.Empty;
	}

    #endregion

	/// <summary>
	/// Only QUIT is handled, and it is ignored while any dialog is showing or a request is pending.
	/// </summary>
	public void buttonClicked(RamenInventoryButtonSendToRoot.BUTTON_TYPE type)
    {
		if (isNowOpenDialog || DialogManager.Instance.IsShow) {
			return;
		}
        if (isNowAccessingAPI) {
            return;
        }
		switch (type) {
		case RamenInventoryButtonSendToRoot.BUTTON_TYPE.QUIT:
			SoundManager.PlaySE("se6");
			RamenInventorySceneController.instance.RemoveSelf();
			break;
		}
	}
    
	/// <summary>
	/// Resets the old clone's scroll panel, destroys the clone and makes a new one from the
	/// template under the same parent, at unit scale and the template's position. Unity defers
	/// Destroy to the end of the frame, so the old clone still exists briefly beside the new one.
	/// </summary>
	private void resetScrollPosition()
    {
		if (itemDisplayGridCopied != null) {
			UIDraggablePanel panel = itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
			if (panel != null) {
				panel.DisableSpring();
				panel.ResetPosition();
			}
		}

		if (itemDisplayGridCopied != null) {
			Destroy(itemDisplayGridCopied);
		}
		itemDisplayGridCopied = Instantiate(itemDisplayGrid) as GameObject;
		itemDisplayGridCopied.name = "Grid_COPIED";
		itemDisplayGridCopied.transform.parent = itemDisplayGrid.transform.parent;
		itemDisplayGridCopied.transform.localScale = new Vector3(1f, 1f, 1f);
		itemDisplayGridCopied.transform.localPosition = itemDisplayGrid.transform.localPosition;
		//移動速度を超安定させるために、クリップパネルを補正してローカル空間用のサイズに統一する。
		UIPanel clipPanel = itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIPanel>();
		clipPanel.gameObject.transform.localPosition = new Vector3(0f, -855f, 0f);  
		clipPanel.clipRange = new Vector4(0f, 0f, 800, 850);
		if (clipPanel == null) {
			return;
		}
	}
    
	/// <summary>
	/// Rebuilds the grid and fills filteredSkeltonList with the category's items whose subcategory
	/// string equals subcat; subcat 0 keeps everything. Example: subcat 3 keeps toppings whose
	/// ItemSubCategory is "3". Then the grid reloads and the transition overlay is hidden.
	/// </summary>
	private void displayItem(ItemStatus.ITEMTYPE type, int subcat)
    {
		resetScrollPosition();
		RamenInventoryUIGridAdopter gridAdopter = itemDisplayGridCopied.GetComponent<RamenInventoryUIGridAdopter>();
        filteredSkeltonList = new List<RamenInventoryInventoryItemSkelton>();
		
		switch (type) {
			case ItemStatus.ITEMTYPE.TOPPING:
			for (int i = 0; i < itemDataHolder.array4.Count; i++) {
				RamenInventoryInventoryItemSkelton skelton = itemDataHolder.array4[i];
				if (skelton.itemToppingDataRef.ItemSubCategory == subcat.ToString() || subcat == 0) {
					filteredSkeltonList.Add(skelton);
				}
			}
			break;
			case ItemStatus.ITEMTYPE.NOODLE:
			for (int i = 0; i < itemDataHolder.array2.Count; i++) {
				RamenInventoryInventoryItemSkelton skelton = itemDataHolder.array2[i];
				if (skelton.itemNoodleDataRef.ItemSubCategory == subcat.ToString() || subcat == 0) {
					filteredSkeltonList.Add(skelton);
				}
			}
			break;
			case ItemStatus.ITEMTYPE.SOUPRECIPE:
			var subcatNumber = subcat;
			
			// For soup recipes, tab index 5 is matched against subcategory "6"; other indices
			// match their own number, and 0 still keeps all.
			if (subcatNumber == 5) {
				subcatNumber = 6;
			}

			for (int i = 0; i < itemDataHolder.array1.Count; i++) {
				RamenInventoryInventoryItemSkelton skelton = itemDataHolder.array1[i];
				if (skelton.itemSoupRecepiDataRef.ItemSubCategory == subcatNumber.ToString() || subcat == 0) {
					filteredSkeltonList.Add(skelton);
				}
			}
			break;
		}
		
		gridAdopter.ReloadItems();
        tryTransitionRemove();
    }
    
	/// <summary>
	/// Flattens the z position of every child of the copied grid to 0, keeping x and y.
	/// </summary>
	private void resetZposOfItems()
    {
		int numOfChild = itemDisplayGridCopied.transform.childCount;
		for (int i = 0; i < numOfChild; i++) {
			Vector3 tempVector = itemDisplayGridCopied.transform.GetChild(i).gameObject.transform.localPosition;
			itemDisplayGridCopied.transform.GetChild(i).gameObject.transform.localPosition = new Vector3(tempVector.x, tempVector.y, 0f);
		}
	}
    
	/// <summary>
	/// Ignored while any dialog is open. It stores the item and opens the detail dialog for its
	/// type, with this object as the receiver so its buttons reach GlobalDialogButtonClicked and
	/// closing reaches OnClose.
	/// </summary>
	public void ItemSelected(RamenInventoryInventoryItem item)
    {
		if (isNowOpenDialog || DialogManager.Instance.IsShow) {
			return;
		}
		_selecteditem = item;
		switch (item.skeltonref.itemType) {
			case ItemStatus.ITEMTYPE.TOPPING:
			isNowOpenDialog = true;
			// Toppings and noodles start from the default quantity clamped to what is held; for
			// example, holding 12 starts at 12. Other types leave sendNum unchanged.
			sendNum = roundedSendNum(DEFAULT_SENDNUM);
			GameObject dialogSozaiObj = Instantiate(Resources.Load("GlobalDialogDetailSozai")) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, dialogSozaiObj, OnClose);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.INVENTORY;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSozai>().tdata = _selecteditem.skeltonref.itemToppingDataRef;
			break;
			case ItemStatus.ITEMTYPE.NOODLE:
			isNowOpenDialog = true;
			sendNum = roundedSendNum(DEFAULT_SENDNUM);
			GameObject dialogSozaiObj2 = Instantiate(Resources.Load("GlobalDialogDetailSozai")) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, dialogSozaiObj2, OnClose);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.INVENTORY;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSozai>().ndata = _selecteditem.skeltonref.itemNoodleDataRef;
			break;
			case ItemStatus.ITEMTYPE.SOUPRECIPE:
			isNowOpenDialog = true;
                        
			GameObject dialogRecepiObj = Instantiate(Resources.Load("GlobalDialogDetailSoupRecepi")) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, dialogRecepiObj, OnClose);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.INVENTORY;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().srdata = _selecteditem.skeltonref.itemSoupRecepiDataRef;
			break;
            case ItemStatus.ITEMTYPE.PARTTIMER:
            isNowOpenDialog = true;
            GameObject dialogPartTimerObj = Instantiate(Resources.Load("GlobalDialogDetailPartTimer")) as GameObject;
            dialogObject = DialogManager.Instance.Show(null, dialogPartTimerObj, OnClose);
            dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.INVENTORY;
            dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
            dialogObject.GetComponent<GlobalDialogDetailPartTimer>().pdata = _selecteditem.skeltonref.itemPartTimerRef;
            break;
			
            case ItemStatus.ITEMTYPE.AVATARPARTS:
            isNowOpenDialog = true;
            GameObject dialogAvatarObj = Instantiate(Resources.Load("GlobalDialogDetailAvatarParts")) as GameObject;
            dialogObject = DialogManager.Instance.Show(null, dialogAvatarObj, OnClose);
            dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.INVENTORY;
            dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
            break;
          
		
		}
	}

    #region IDialog
	/// <summary>
	/// Closing any dialog opened with this callback re-enables item selection and buttons.
	/// </summary>
	public void OnClose(Component sender, Hashtable hash)
    {
		isNowOpenDialog = false;
    }
    #endregion 
    #region アクセサ
    /// <summary>
    /// challengeGetAPI and the fetch handlers go through this property, so assigning a new holder
    /// here swaps the cache they read.
    /// </summary>
    public RamenInventoryItemDataHolder itemDataHolder {
		get {
			return _itemDataHolder;
		}
		set {
			_itemDataHolder = value;
		}
	}
    #endregion

	/// <summary>
	/// Discards all cached lists and asks challengeGetAPI to load the last tab again. Like any tab
	/// click, it does nothing before login or while a request is pending.
	/// </summary>
	public void reloadScroll()
    {
		_itemDataHolder = new RamenInventoryItemDataHolder();
		challengeGetAPI(lastBigCategoryIndex, lastMidCategoryIndex);
	}
}
