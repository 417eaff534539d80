/*
 * Drives the item catalogue screen: it loads toppings, soup recipes and noodles through a chain of
 * API calls, sorts them into the lists of a RamenZukanItemHolder, and shows one filtered list at a
 * time in a grid. initialize2 or reloadScroll starts the chain, and each APIEventHandler callback
 * fills one list and starts the next call. The noodle callback ends the chain by calling
 * displayItem. displayItem rebuilds a fresh copy of the grid, stores the filtered list in
 * filteredSkeltonList, and tells the grid adapter on that copy to reload; the adapter reads the
 * list back through the static instance. The flags isNowAccessingAPI and isNowOpenDialog make tab,
 * button and item clicks do nothing while a call or a detail dialog is pending.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class RamenZukanRoot : MonoBehaviour ,IGlobalDialogMessageReceive, APIBase.IAPIBaseEventHandler
{
    /// <summary>
    /// Set only by the first Awake and read through the static instance property by the buttons,
    /// the scene controller and the grid adapter.
    /// </summary>
    private static RamenZukanRoot _instance;

	/// <summary>
	/// The big tab's index 0 to 3 picks topping, soup recipe, noodle or special in tabClicked. Each
	/// of the four mid tabs below keeps its own selectedIndex, which becomes the subcategory filter
	/// passed to displayItem.
	/// </summary>
	public RamenShopCategoryTab bigCategoryTab;

	public RamenShopCategoryTab midNoodleTab;
	public RamenShopCategoryTab midToppingTab;
	public RamenShopCategoryTab midSoupRecepiTab;
	public RamenShopCategoryTab midSpecialTab;

    public GameObject dialogAttachTarget;
    private GameObject dialogObject;

	/// <summary>
	/// itemDisplayGrid serves as a template: resetScrollPosition clones it into
	/// itemDisplayGridCopied, and only the copy's RamenZukanUIGridAdopter is reloaded with items.
	/// </summary>
	public GameObject itemDisplayGrid;
    public GameObject itemDisplayGridCopied;
	public GameObject gridGuide_LT;
	public GameObject gridGuide_RB;
	public ScrollItemObjectPool itemObjectPool;

    /// <summary>
    /// Set before an API call and cleared at the start of APIEventHandler; while it is true,
    /// tabClicked and buttonClicked return early.
    /// </summary>
    private bool isNowAccessingAPI;
    /// <summary>
    /// Set by ItemSelected when a detail dialog opens and cleared by OnClose or OnDestroy; while it
    /// is true, tabs, buttons and further selections are blocked.
    /// </summary>
    private bool isNowOpenDialog;

    private bool isTransitionRemoved = false;

	private RamenZukanItemHolder _itemDataHolder;
	private RamenZukanZukanItem _selecteditem;

    /// <summary>
    /// Replaced on each displayItem call. The grid adapter reads its Count and its elements by
    /// index through RamenZukanRoot.instance, so it must be filled before ReloadItemsByType runs.
    /// </summary>
    public List<RamenZukanZukanItemSkelton> filteredSkeltonList;

    /// <summary>
    /// Is false for the first load from initialize2 and true for reloadScroll. It decides whether
    /// the end of the API chain shows all toppings or restores lastDisplayedItemType and
    /// lastMidCategoryIndex, which displayItem records on every call.
    /// </summary>
    private bool isUsingAPIForReload;
    private ItemStatus.ITEMTYPE lastDisplayedItemType;
    private int lastMidCategoryIndex;

    /// <summary>
    /// A value of -1 means idle. startDelayedResetScroll sets 3, and countDownDelayedResetScroll
    /// lowers it by one each frame.
    /// </summary>
    private int resetScrollWaitCount = -1;


	public RamenZukanRoot ()
	{
	}

	public void Awake ()
	{
		// The first RamenZukanRoot to wake keeps the slot; a later one does not replace it.
		if (_instance == null) {
			_instance = this;			
		}
	}

	private void Start ()
	{
		_itemDataHolder = new RamenZukanItemHolder();
	}

	private void initialize ()
	{
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLogin");
	}

    /// <summary>
    /// The scene controller calls this from OnShowScene each time the scene is shown. It resets all
    /// tabs to index 0, shows only the topping mid tab, discards the loaded lists and starts the
    /// API chain, which ends by showing every topping.
    /// </summary>
    public void initialize2()
    {
        bigCategoryTab.selectedIndex = 0;
        bigCategoryTab.dispTab(0);
        
        midToppingTab.selectedIndex = 0;
        midToppingTab.dispTab(0);

        midNoodleTab.selectedIndex = 0;
        midNoodleTab.dispTab(0);
        
        midSoupRecepiTab.selectedIndex = 0;
        midSoupRecepiTab.dispTab(0);

        midSpecialTab.selectedIndex = 0;
        midSpecialTab.dispTab(0);

        midToppingTab.show();
        midSoupRecepiTab.hide();
        midNoodleTab.hide();
        midSpecialTab.hide();

		// A fresh holder is needed because the list handlers only append; reusing the old one
		// would add every entry a second time.
		_itemDataHolder = new RamenZukanItemHolder();

        isUsingAPIForReload = false;

        isNowAccessingAPI = true;
        // This is the first call of the chain; its result arrives in APIEventHandler, which issues
        // the next one.
        APIToppingUserTopping.Exec(this, "0", 0, 0);
    }

	private void Update()
	{
        countDownDelayedResetScroll();
	}

    private void startDelayedResetScroll()
    {
        // Trace: the next three Updates take the count to 2, 1 and 0, and the reset fires on the
        // third Update. On the fourth Update the count drops to -1 and stays idle, so each start
        // triggers exactly one reset.
        resetScrollWaitCount = 3;
    }

    private void countDownDelayedResetScroll()
    {
        if ( resetScrollWaitCount > -1 )
        {
            resetScrollWaitCount--;
            if ( resetScrollWaitCount == 0 )
            {
                resetsozaiscrollposition();
            }
        }
    }

    private void resetsozaiscrollposition()
    {
        // Pulls the template grid's parent UIDraggablePanel content back inside its bounds.
        itemDisplayGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().RestrictWithinBounds(false);
    }


    public static RamenZukanRoot instance
    {
        get
        {
            return _instance;
        }
        
    }

	/// <summary>
	/// Unity calls this when the object is destroyed, and the scene controller also calls it on
	/// scene hide and ClearStatus, so it must leave the object reusable. Tabs return to index 0,
	/// both gates are cleared, and the holder's item objects are destroyed. A new holder replaces
	/// the old one, the selection is dropped, and the grid copy is rebuilt.
	/// </summary>
	public void OnDestroy()
	{
        isTransitionRemoved = false;

        bigCategoryTab.selectedIndex = 0;
        bigCategoryTab.dispTab(0);

        midToppingTab.selectedIndex = 0;
        midToppingTab.dispTab(0);
        
        midNoodleTab.selectedIndex = 0;
        midNoodleTab.dispTab(0);
        
        midSoupRecepiTab.selectedIndex = 0;
        midSoupRecepiTab.dispTab(0);
        
        midSpecialTab.selectedIndex = 0;
        midSpecialTab.dispTab(0);

        isNowAccessingAPI = false;
        isNowOpenDialog = false;

        // The holder is still null if this runs before Start has created one.
        if (itemDataHolder != null)
        {
            itemDataHolder.destroyZukanItem();
        }

        itemDataHolder = new RamenZukanItemHolder();
        _selecteditem = null;

        resetScrollPosition();
    }

    /// <summary>
    /// Restarts the API chain from the topping call, and the current value of isUsingAPIForReload
    /// decides what is shown at its end.
    /// </summary>
    public void OnLogin(NotificationCenter.Notification notification)
    {
        isNowAccessingAPI = true;
        APIToppingUserTopping.Exec(this, "0", 0, 0);
    }

    public void ConnectorEventHandler(APIBase iSender, bool iSuccess)
    {
    }

    /// <summary>
    /// Runs at the end of every displayItem. It hides the scene transition with Transition.Hide(0)
    /// unless isTransitionRemoved is true.
    /// </summary>
    private void tryTransitionRemove()
    {
        if (isTransitionRemoved)
        {
            return;
        }
        if (isTransitionRemoved == false)
        {
            Transition.Hide(0);
        }
    }

    /// <summary>
    /// Callback for every call in the chain. Each sender type is matched by its own if, and its
    /// handler fills one holder list and then starts the next call: topping, soup recipe, soup with
    /// the player's ShopID, noodle, and finally displayItem. A result code flagged by
    /// SpAPILists.isBlack stops the chain with the gate already cleared, so nothing is displayed.
    /// </summary>
    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        isNowAccessingAPI = false;

        if (SpAPILists.isBlack(iSender.ResultCode))
        {
            return;
        }
        if (iSender is APIToppingUserTopping)
        {
            this.getToppingListHandler(iSender);

            isNowAccessingAPI = true;
            APISouprecipeUserSoupRecipe.Exec(this, "0", 0, 0);
        }
        
        if (iSender is APISouprecipeUserSoupRecipe)
        {
            this.getSoupRecipeListHandler(iSender);

            isNowAccessingAPI = true;
            APISoupUserSoupCompWe.Exec(this, StatusAccessor.Status.MyStatus.ShopID, 0, 0);
        }
        
        if (iSender is APISoupUserSoupCompWe)
        {
            this.getSoupCompWeListHandler(iSender);
            
            APINoodleUserNoodle.Exec(this, "0", 0, 0);
        }
        
        if (iSender is APINoodleUserNoodle)
        {
            this.getNoodleListHandler(iSender);

            // On a reload, displayItem restores the last type and subcategory. On a first load,
            // midcat defaults to 0, so every topping is shown.
            if ( isUsingAPIForReload )
            {
                displayItem(lastDisplayedItemType, lastMidCategoryIndex);
            }
            else
            {
                displayItem(ItemStatus.ITEMTYPE.TOPPING);
            }
        }

    }

    private void getToppingListHandler(APIBase iSender)
    {
        //トッピング（具材ではないバージョン）
        if (iSender.ResultCode == 0)
        {
            // Only ResultCode 0 sets these flags; the lists below are built whatever the result
            // code is.
            itemDataHolder.isGet4 = true;
            itemDataHolder.isGetSP = true;
        }

        for (int i = 1; i < 7; i++ )
        {
            List<ItemTopping> items = StatusAccessor.Status.GetItemsInDictionary<ItemTopping>("4", i+"");

            // A subcategory with no dictionary entries is skipped.
            if ( items == null )
            {
                //続行
                continue;
            }

            for (int j = 0; j < items.Count; j++ )
            {
                ItemTopping item = items[j];
                RamenZukanZukanItemSkelton skelton = new RamenZukanZukanItemSkelton();
                // Walks subcategories "1" to "6" of dictionary "4" and builds a skeleton for each
                // entry from its own dictionary record.
                ItemTopping itemDat = StatusAccessor.Status.GetItemInDictionary<ItemTopping>("4", item.ItemSubCategory, item.ItemId);
                skelton.initWithItemTopping(itemDat);

                bool isFound = false;

                // The player's owned toppings for the same subcategory i are fetched for each item
                // and scanned linearly for a matching ItemId.
                List<UserItemTopping> _ = StatusAccessor.Status.MyStatus.ItemList.GetItems<UserItemTopping>(i.ToString());

                for (int k = 0; k < _.Count; k++)
                {
                    UserItemTopping _item = _[k];
                    if (_item.ItemId == item.ItemId) {
                        isFound = true;
                        break;
                    }
                }

                // Entries are sorted by DictNo. Below 10000 they go to array4, marked HAVE when
                // owned. From 17000 to 17999 they go to arraySP only when HaveCount is above -1,
                // with the status left unchanged. Any other value goes to arraySP, marked HAVE
                // when owned. Example: DictNo 17020 with HaveCount -1 is dropped, while DictNo
                // 12000 goes to arraySP.
                if (item.DictNo < 10000)
                {
                    //トッピング
                    if (isFound)
                    {
                        skelton.status = RamenZukanZukanItemSkelton.Status.HAVE;
                    }
                    
                    itemDataHolder.array4.Add(skelton);
                }
                else if (item.DictNo >= 17000 && item.DictNo < 18000)
                {
                    //SP限定
                    //図鑑の「持ってるかいないか」でのみ使っている値と思われ。未所持の場合-1
					if (item.HaveCount > -1) {
						itemDataHolder.arraySP.Add(skelton);
					}
                }
                else 
                {
                    if (isFound)
                    {
                        skelton.status = RamenZukanZukanItemSkelton.Status.HAVE;
                    }
                    
                    itemDataHolder.arraySP.Add(skelton);
                }
            }
        }
    }

    private void getSoupRecipeListHandler(APIBase iSender)
    {
        if (iSender.ResultCode == 0)
        {
            itemDataHolder.isGet1 = true;
        }
        
        for (int i = 1; i < 7; i++)
        {
            List<ItemSoupRecipe> items = StatusAccessor.Status.GetItemsInDictionary<ItemSoupRecipe>("1", i + "");

            if ( items == null )
            {
                //続行
                continue;
            }

            for (int j = 0; j < items.Count; j++)
            {
                ItemSoupRecipe item = items[j];
                RamenZukanZukanItemSkelton skelton = new RamenZukanZukanItemSkelton();
                ItemSoupRecipe itemDat = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>("1", item.ItemSubCategory, item.ItemId);
                skelton.initWithItemSoupRecipe(itemDat);

                List<UserItemSoupRecipe> _ = StatusAccessor.Status.MyStatus.ItemList.GetItems<UserItemSoupRecipe>(i.ToString());

                for (int k = 0; k < _.Count; k++)
                {
                    UserItemSoupRecipe _item = _[k];
                    if (_item.ItemId == item.ItemId) {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds array1 from dictionary "1", subcategories "1" to "6". Every entry is added, and it is
    /// marked HAVE when its ItemId appears among the player's soup recipes or soups of that
    /// subcategory.
    /// </summary>
    private void getSoupCompWeListHandler(APIBase iSender)
    {
        if (iSender.ResultCode == 0)
        {
            itemDataHolder.isGet1 = true;
        }
        
        for (int i = 1; i < 7; i++)
        {
            List<ItemSoupRecipe> items = StatusAccessor.Status.GetItemsInDictionary<ItemSoupRecipe>("1", i + "");
            for (int j = 0; j < items.Count; j++)
            {
                ItemSoupRecipe item = items[j];
                RamenZukanZukanItemSkelton skelton = new RamenZukanZukanItemSkelton();
                ItemSoupRecipe itemDat = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>("1", item.ItemSubCategory, item.ItemId);
                skelton.initWithItemSoupRecipe(itemDat);
                
                bool isFound = false;
                
                List<UserItemSoupRecipe> _ = StatusAccessor.Status.MyStatus.ItemList.GetItems<UserItemSoupRecipe>(i.ToString());
                
                for (int k = 0; k < _.Count; k++)
                {
                    UserItemSoupRecipe _item = _[k];
                    if (_item.ItemId == item.ItemId)
                    {
                        isFound = true;
                        break;
                    }
                }
                
                // The soup list is searched only when no recipe matched, so a match in either list
                // gives HAVE.
                if (!isFound)
                {
                    List<UserItemSoup> __ = StatusAccessor.Status.MyStatus.ItemList.GetItems<UserItemSoup>(i.ToString());
                    
                    for (int k = 0; k < __.Count; k++)
                    {
                        UserItemSoup _item = __[k];
                        if (_item.ItemId == item.ItemId)
                        {
                            isFound = true;
                            break;
                        }
                    }
                }
                
                if (isFound)
                {
                    skelton.status = RamenZukanZukanItemSkelton.Status.HAVE;
                }
                
                itemDataHolder.array1.Add(skelton);
            }
        }
    }

    /// <summary>
    /// Builds array2 from dictionary "2", subcategories "1" to "3", marking an entry HAVE when the
    /// player's noodles in that subcategory include its ItemId.
    /// </summary>
    private void getNoodleListHandler(APIBase iSender)
    {
        if (iSender.ResultCode == 0)
        {
            itemDataHolder.isGet2 = true;
        }
        
        for (int i = 1; i < 4; i++)
        {
            List<ItemNoodle> items = StatusAccessor.Status.GetItemsInDictionary<ItemNoodle>("2", i + "");
            
            for (int j = 0; j < items.Count; j++)
            {
                ItemNoodle item = items[j];
                RamenZukanZukanItemSkelton skelton = new RamenZukanZukanItemSkelton();
                ItemNoodle itemDat = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>("2", item.ItemSubCategory, item.ItemId);
                skelton.initWithItemNoodle(itemDat);

                bool isFound = false;

                List<UserItemNoodle> _ = StatusAccessor.Status.MyStatus.ItemList.GetItems<UserItemNoodle>(i.ToString());

                for (int k = 0; k < _.Count; k++)
                {
                    UserItemNoodle _item = _[k];
                    if (_item.ItemId == item.ItemId) {
                        isFound = true;
                        break;
                    }
                }
                
                if (isFound)
                {
                    skelton.status = RamenZukanZukanItemSkelton.Status.HAVE;
                }
                
                itemDataHolder.array2.Add(skelton);
            }
        }
    }

	/// <summary>
	/// A big-tab click shows only the matching mid tab and displays that type filtered by that mid
	/// tab's stored selectedIndex, so switching back keeps the earlier subcategory. A mid-tab click
	/// redisplays its own type with the tab's selectedIndex. A big-tab index outside 0 to 3 changes
	/// nothing.
	/// </summary>
	public void tabClicked(RamenShopCategoryTab.TAB_KIND kind, int idx)
	{
        if ( isNowAccessingAPI || isNowOpenDialog )
        {
            return;
        }

		switch( kind )
		{
		case RamenShopCategoryTab.TAB_KIND.BIG:
			//親
			switch( idx )
			{
			case 0:
				//トッピング
				midToppingTab.show();
				midSoupRecepiTab.hide();
				midNoodleTab.hide();
				midSpecialTab.hide();

				displayItem(ItemStatus.ITEMTYPE.TOPPING, midToppingTab.selectedIndex);
				break;
			case 1:
				//スープレシピ
				midToppingTab.hide();
				midSoupRecepiTab.show();
				midNoodleTab.hide();
				midSpecialTab.hide();

				displayItem(ItemStatus.ITEMTYPE.SOUPRECIPE, midSoupRecepiTab.selectedIndex);
				break;
			case 2:
				//麺
				midToppingTab.hide();
				midSoupRecepiTab.hide();
				midNoodleTab.show();
				midSpecialTab.hide();

				displayItem(ItemStatus.ITEMTYPE.NOODLE, midNoodleTab.selectedIndex);
				break;
			case 3:
				//スペシャル
				midToppingTab.hide();
				midSoupRecepiTab.hide();
				midNoodleTab.hide();
				midSpecialTab.show();
				// The special tab displays arraySP, which getToppingListHandler fills.
				displayItem(ItemStatus.ITEMTYPE.SP_NEW, midSpecialTab.selectedIndex);
				break;
			}
			break;
		case RamenShopCategoryTab.TAB_KIND.MID_TOPPING:
			//トッピング
			displayItem(ItemStatus.ITEMTYPE.TOPPING, midToppingTab.selectedIndex);
			break;
		case RamenShopCategoryTab.TAB_KIND.MID_NOODLE:
			//麺
			displayItem(ItemStatus.ITEMTYPE.NOODLE, midNoodleTab.selectedIndex);
			break;
		case RamenShopCategoryTab.TAB_KIND.MID_SOUP_RECEPI:
			//スープレシピ
			displayItem(ItemStatus.ITEMTYPE.SOUPRECIPE, midSoupRecepiTab.selectedIndex);
			break;
		case RamenShopCategoryTab.TAB_KIND.MID_SPECIAL:
			//スペシャル
			displayItem(ItemStatus.ITEMTYPE.SP_NEW, midSpecialTab.selectedIndex);
			break;
		}
	}

    public void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type)
    {
    }

    /// <summary>
    /// Also blocked by DialogManager.Instance.IsShow, so a dialog opened anywhere blocks it, not
    /// only one opened here. QUIT plays a sound and asks the scene controller to remove the scene.
    /// </summary>
    public void buttonClicked(RamenZukanButtonSendToRoot.BUTTON_TYPE type)
    {
        if (isNowOpenDialog || DialogManager.Instance.IsShow)
        {
            return;
        }

        if (isNowAccessingAPI)
        {
            return;
        }

		switch( type )
		{
		case RamenZukanButtonSendToRoot.BUTTON_TYPE.QUIT:
            SoundManager.PlaySE( "se6" );
            RamenZukanSceneController.instance.RemoveSelf(null);
			break;
		}
    }

	/// <summary>
	/// Gated only on dialogs, not on isNowAccessingAPI. Each case sets the gate before showing the
	/// dialog, and OnClose, registered with DialogManager, clears it. Toppings and noodles share
	/// the GlobalDialogDetailSozai prefab and differ only in receiving tdata or ndata; soup recipes
	/// use GlobalDialogDetailSoupRecepi. An SP_NEW item matches no case, so the sound plays and the
	/// item is stored, but no dialog opens.
	/// </summary>
	public void ItemSelected( RamenZukanZukanItem item )
	{
        if (isNowOpenDialog || DialogManager.Instance.IsShow)
        {
            return;
        }

        SoundManager.PlaySE("se1");

		_selecteditem = item;
		switch( _selecteditem.skeltonref.itemType)
		{
		case ItemStatus.ITEMTYPE.TOPPING:
			{
                isNowOpenDialog = true;
                
                GameObject prefab = Instantiate(Resources.Load("GlobalDialogDetailSozai")) as GameObject;
                // The object returned by Show is set to the catalogue layout and given this
                // object, an IGlobalDialogMessageReceive, as its messageReceiver.
                dialogObject = DialogManager.Instance.Show( null, prefab, OnClose, 0, false );
                dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
                dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
                dialogObject.GetComponent<GlobalDialogDetailSozai>().tdata = _selecteditem.skeltonref.itemToppingDataRef;
			}
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			{
                isNowOpenDialog = true;
                
                GameObject prefab = Instantiate(Resources.Load("GlobalDialogDetailSozai")) as GameObject;
                dialogObject = DialogManager.Instance.Show( null, prefab, OnClose, 0, false );
                dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
                dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
                dialogObject.GetComponent<GlobalDialogDetailSozai>().ndata = _selecteditem.skeltonref.itemNoodleDataRef;
			}
			break;
		case ItemStatus.ITEMTYPE.SOUPRECIPE:
			{
                isNowOpenDialog = true;
                
                GameObject prefab = Instantiate(Resources.Load("GlobalDialogDetailSoupRecepi")) as GameObject;
                dialogObject = DialogManager.Instance.Show( null, prefab, OnClose, 0, false );
                dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
                dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
                dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().srdata = _selecteditem.skeltonref.itemSoupRecepiDataRef;
			}
			break;
		}
	}

    /// <summary>
    /// The close callback given to DialogManager.Show; clearing the flag re-enables tabs, buttons
    /// and item selection.
    /// </summary>
    public void OnClose( Component sender, System.Collections.Hashtable hash )
    {
        isNowOpenDialog = false;
    }


	/// <summary>
	/// Places the two guide markers from the item count n and the grid's maxPerLine, then hides
	/// their sprites. Example with maxPerLine 4 and n 10: rsize = 4*220 + 3*15 = 925. Because n /
	/// maxPerLine is integer division, 10/4 = 2, so cNum = 3 and csize = 3*220 + 2*15 = 690. Both
	/// markers sit at x = 462.5. LT's y is half the panel's y scale plus 15, and RB's y is -(690 -
	/// half that scale) - 120.
	/// </summary>
	private void setGridGuidePosition( int n )
	{
		LiteUIGrid grid = itemDisplayGrid.GetComponent<LiteUIGrid>();

		UIPanel panel = itemDisplayGrid.transform.parent.gameObject.GetComponent<UIPanel>();

		int maxPerLine = grid.maxPerLine;
		//row
		float rsize = (maxPerLine * 220 + (maxPerLine - 1) * 15);
		int cNum = Mathf.CeilToInt( (n / grid.maxPerLine) ) + 1;
		//column
		float csize = (cNum * 220 + (cNum - 1) * 15);

		float panel_marginTop = panel.transform.localScale.y;
		float front_topLabelSpace = 15;
		float front_bottomBackSpace = 120;

        gridGuide_LT.transform.localPosition = new Vector3( rsize / 2, panel_marginTop / 2 + front_topLabelSpace, 0.0F );
        gridGuide_LT.GetComponent<UISprite>().enabled = false;
        gridGuide_RB.transform.localPosition = new Vector3( rsize / 2, -(csize - panel_marginTop / 2) - front_bottomBackSpace, 0.0F );
        gridGuide_RB.GetComponent<UISprite>().enabled = false;
	}

    /// <summary>
    /// スクロールポジションをリセットするには、グリッドを複製してしまうのがてっとり早い・・・
    /// </summary>
    private void resetScrollPosition()
    {
        UIDraggablePanel dp;
        
        // First returns the old copy's draggable panel to its start position with its spring
        // stopped. Then it destroys that copy and clones the template under the same parent, with
        // unit scale and the template's local position. Finally the shared parent panel is moved
        // and given a fixed clip range.
        if (itemDisplayGridCopied != null)
        {
            dp = itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
            
            if (dp != null)
            {
                dp.DisableSpring();
                dp.ResetPosition();
            }
        }
        
        if (itemDisplayGridCopied != null)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old copy still exists
            // while the new one is set up.
            Destroy(itemDisplayGridCopied);
        }

        itemDisplayGridCopied = Instantiate(itemDisplayGrid) as GameObject;
        itemDisplayGridCopied.name = "Grid_COPIED";

        itemDisplayGridCopied.transform.parent = itemDisplayGrid.transform.parent;
        itemDisplayGridCopied.transform.localScale = new Vector3( 1.0F, 1.0F, 1.0F );
        itemDisplayGridCopied.transform.localPosition = itemDisplayGrid.transform.localPosition;
        
        UIPanel panel = itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIPanel>();
        panel.gameObject.transform.localPosition = new Vector3(0.0F, -855.0F, 0.0F);
        panel.clipRange = new Vector4(0.0F, 0.0F, 800.0F, 850.0F);
        
        if (panel == null)
        {
            return;
        }
    }

	private void displayItem(ItemStatus.ITEMTYPE type, int midcat = 0)
	{
        // This must run first, because the adapter fetched below belongs to the new copy it
        // creates.
        resetScrollPosition();

        lastDisplayedItemType = type;
        lastMidCategoryIndex = midcat;

        RamenZukanUIGridAdopter asBase = itemDisplayGridCopied.GetComponent<RamenZukanUIGridAdopter>();

        // midcat 0 keeps every subcategory; any other value keeps only entries whose
        // ItemSubCategory string equals it.
        filteredSkeltonList = new List<RamenZukanZukanItemSkelton>();
        int dObjectIndex;

		switch( type )
		{
		case ItemStatus.ITEMTYPE.TOPPING:
			for (int i = 0; i < itemDataHolder.array4.Count; i++)
			{
				if ((itemDataHolder.array4[i].itemToppingDataRef.ItemSubCategory == midcat + "") || midcat == 0)
				{
					//DBバグで0を含むことがある
					if (itemDataHolder.array4[i].itemToppingDataRef.DictNo == 0)
					{
						continue;
					}
					filteredSkeltonList.Add(itemDataHolder.array4[i]);
				}
			}
                
			asBase.ReloadItemsByType(ItemStatus.ITEMTYPE.TOPPING);
			break;
		case ItemStatus.ITEMTYPE.SOUPRECIPE:
			dObjectIndex = midcat;
			// Soup recipe tab index 5 maps to subcategory "6", so midcat 5 keeps ItemSubCategory
			// "6". midcat 0 still keeps everything, because the test against 0 uses midcat rather
			// than dObjectIndex.
			if (dObjectIndex == 5)
			{
				dObjectIndex = 6;
			}
                
			for (int i = 0; i < itemDataHolder.array1.Count; i++)
			{
				if ((itemDataHolder.array1[i].itemSoupRecepiDataRef.ItemSubCategory == dObjectIndex + "") || midcat == 0)
				{
					//DBバグで0を含むことがある
					if (itemDataHolder.array1[i].itemSoupRecepiDataRef.DictNo == 0)
					{
						continue;
					}
					filteredSkeltonList.Add(itemDataHolder.array1[i]);
				}
			}

			this.setGridGuidePosition(filteredSkeltonList.Count);
            asBase.ReloadItemsByType(ItemStatus.ITEMTYPE.SOUPRECIPE);
            break;
            
		case ItemStatus.ITEMTYPE.NOODLE:
			for (int i = 0; i < itemDataHolder.array2.Count; i++)
			{
				if ((itemDataHolder.array2[i].itemNoodleDataRef.ItemSubCategory == midcat+"") || midcat == 0)
				{
					//DBバグで0を含むことがある
					if (itemDataHolder.array2[i].itemNoodleDataRef.DictNo == 0)
					{
						continue;
					}
					filteredSkeltonList.Add(itemDataHolder.array2[i]);
				}
			}
                
			this.setGridGuidePosition(filteredSkeltonList.Count);
            asBase.ReloadItemsByType(ItemStatus.ITEMTYPE.NOODLE);
			break;
			
		case ItemStatus.ITEMTYPE.SP_NEW:
			for (int i = 0; i < itemDataHolder.arraySP.Count; i++)
			{
				// Special entries are filtered on their topping data, since arraySP is filled from
				// the topping dictionary.
				if ((itemDataHolder.arraySP[i].itemToppingDataRef.ItemSubCategory == midcat+"") || midcat == 0)
				{
					//DBバグで0を含むことがある
					if (itemDataHolder.arraySP[i].itemToppingDataRef.DictNo == 0)
					{
						continue;
					}

					filteredSkeltonList.Add(itemDataHolder.arraySP[i]);
				}
			}
                
			this.setGridGuidePosition(filteredSkeltonList.Count);
            asBase.ReloadItemsByType(ItemStatus.ITEMTYPE.SP_NEW);
			break;
		}

        tryTransitionRemove();
	}

    /// <summary>
    /// Sets the z of each direct child of the template grid to 0, keeping x and y.
    /// </summary>
    private void resetZposOfItems()
    {
        int count = itemDisplayGrid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            UnityEngine.Vector3 original = itemDisplayGrid.transform.GetChild(i).gameObject.transform.localPosition;
            itemDisplayGrid.transform.GetChild(i).gameObject.transform.localPosition = new UnityEngine.Vector3(original.x, original.y, 0);
        }
    }

    public RamenZukanItemHolder itemDataHolder
    {
        get
        {
            return _itemDataHolder;
        }
        set
        {
            _itemDataHolder = value;
        }
    }

    /// <summary>
    /// The scene controller calls this from PresentBoxReceived. It discards the loaded lists and
    /// reruns the API chain; with isUsingAPIForReload true, the chain ends by redisplaying the last
    /// type and subcategory.
    /// </summary>
    public void reloadScroll()
    {
        _itemDataHolder = new RamenZukanItemHolder();

        isUsingAPIForReload = true;

        APIToppingUserTopping.Exec(this, "0", 0, 0);
    }
}
