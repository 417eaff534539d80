/*
 * Runs a shop screen. It fetches each category's item list from a server API once, caches the
 * lists in a RamenShopItemDataHolder, and shows the chosen list in a fresh copy of a template
 * grid. Tab clicks go through challengeGetAPI, which either shows cached data or starts a request;
 * every response comes back through APIEventHandler, which passes it to a list handler that fills
 * the cache and calls displayItem. Tapping an item opens a detail dialog whose buttons start a
 * purchase with gold (buyGold) or coin (tryToBuyCoin, then OnHidden, then buyCoin).
 * APIEventHandler then updates the local gold, coin, item counts and dialog. The flags
 * isNowAccessingAPI and isNowOpenDialog are shared by all these paths and block input while a
 * request or dialog is pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RamenShopRoot : MonoBehaviour, IGlobalDialogMessageReceive , APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// Suggested quantity from initialBuyCount at or above the level threshold. ItemSelected still
	/// caps it by affordable gold through calcGoldBuyCount.
	/// </summary>
	public const long DEFAULT_BUY_COUNT = 100L;
	/// <summary>
	/// Used twice by initialBuyCount: as the level threshold and as the suggested quantity. A
	/// player below level 10 is offered 10 items.
	/// </summary>
	public const long DEFAULT_BUY_COUNT_UNDER_LEVEL5 = 10L;
	public const long MAX_BUY_COUNT = 9999L;
	/// <summary>
	/// Set by the first Awake only. Later instances never replace it, so the static instance
	/// property keeps pointing at the first shop root.
	/// </summary>
	private static RamenShopRoot _instance = null;
	/// <summary>
	/// -1 means no countdown is running. startDelayedResetScroll sets it to 3, and each Update
	/// takes one off. On the third frame it reaches 0 and resetsozaiscrollposition runs; the next
	/// frame takes it to -1, where it stops.
	/// </summary>
	private int resetScrollWaitCount = -1;
	public RamenShopCategoryTab bigCategoryTab;
	public RamenShopCategoryTab midNoodleTab;
	public RamenShopCategoryTab midToppingTab;
	public RamenShopCategoryTab midSoupRecepiTab;
	public RamenShopCategoryTab midAvatarpartsTab;
	public GameObject dialogAttachTarget = null;
	/// <summary>
	/// The detail dialog currently shown. The buy response branches and the count methods read its
	/// components, so it must be set by ItemSelected before any purchase response arrives.
	/// </summary>
	GameObject dialogObject = null;
	public GameObject itemDisplayGrid = null;
	/// <summary>
	/// A fresh clone of itemDisplayGrid, rebuilt by resetScrollPosition on every displayItem. The
	/// template itself is only copied, never filled.
	/// </summary>
	public GameObject itemDisplayGridCopied = null;
	/// <summary>
	/// Gate for challengeGetAPI. Tab clicks fetch nothing until initialize2 or OnLogin sets it.
	/// </summary>
	bool loginReady = false;
	/// <summary>
	/// True while a request is outstanding. It blocks new list fetches, item selection, count
	/// edits, purchases and closing the detail dialog until APIEventHandler clears it.
	/// </summary>
	public bool isNowAccessingAPI = false;
	bool isNowOpenDialog = false;
	/// <summary>
	/// Only reset assigns this private flag, so tryTransitionRemove calls Transition.Hide on every
	/// displayItem.
	/// </summary>
	bool isTransitionRemoved = false;
	/// <summary>
	/// Quantity for gold purchases of toppings and noodles. It is clamped by refreshBuyCount,
	/// maxBuyCount and inputBuyCount, and is multiplied by the unit price in the buy response. It
	/// must not change while a buy request is pending.
	/// </summary>
	public long buyCount = DEFAULT_BUY_COUNT;
	RamenShopItemDataHolder _itemDataHolder;
	RamenShopShopItem _selecteditem;
	/// <summary>
	/// Avatar sub-tab (1 to 8) last requested by challengeGetAPI. displayItem reads it to choose
	/// which avatar list to show.
	/// </summary>
	int loadingMidIndex = 0;
	int lastloadingMidIndex = 0;
	public UIDraggableCamera draggableCamera;
	/// <summary>
	/// Last big tab shown. tabClicked ignores repeat clicks on it, and reloadScroll uses it to
	/// refetch the same tab.
	/// </summary>
	int lastBigCategoryIndex = 0;
	/// <summary>
	/// Appended to the item name in the coin payment confirmation text.
	/// </summary>
	public string buyWithCoinMessagePrefix = "";
	/// <summary>
	/// Set when a topping, noodle or coin buy returns a nonzero result code, so the next successful
	/// buy of those kinds skips the gold display once. Any other API response clears it at the top
	/// of APIEventHandler.
	/// </summary>
	bool quietCharin = false;   // チャリンコを抑止するときtrue
	/// <summary>
	/// Points at one of the holder's cached lists; displayItem sets it just before the grid adopter
	/// reloads.
	/// </summary>
	public List<RamenShopShopItemSkelton> selectedSkeltonList;
	public GameObject noahButtonObject;
	public GameObject tabTipsObject;
	public bool shopingForNoodle;


	/// <summary>
	/// The first instance becomes the singleton. Any later instance keeps running but is not
	/// reachable through instance.
	/// </summary>
	public void Awake()
	{
		if(_instance == null){
			_instance = this;
		}
	}

	void Start()
	{
		// Creates an empty cache. initialize2 and reloadScroll replace it later, which drops every
		// cached list and its isGet flag.
		_itemDataHolder = new RamenShopItemDataHolder();
	}

	public static RamenShopRoot instance{
		get{ return _instance;}
	}

	void Update(){
		// Advances the delayed scroll reset once per frame.
		countDownDelayedResetScroll();
	}

	void startDelayedResetScroll(){
		resetScrollWaitCount = 3;
	}

	void countDownDelayedResetScroll(){
		if(resetScrollWaitCount > -1){
			resetScrollWaitCount -= 1;
			if(resetScrollWaitCount == 0){
				resetsozaiscrollposition();
			}
		}
	}

	void resetsozaiscrollposition()
	{
		// Expects itemDisplayGridCopied to exist and its parent to hold a UIDraggablePanel; it
		// pulls the content back inside the panel bounds.
		var panel = itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
		panel.RestrictWithinBounds(false);
	}

	public void OnDestroy()
	{
		// Clears the flags and tab state when the shop object is destroyed.
		reset();

	}

	/// <summary>
	/// Returns every input-blocking flag to false and the big tab to index 0. It also hides the
	/// avatar sub-tabs, resets their index to 0 and resets lastBigCategoryIndex to match.
	/// </summary>
	void reset()
	{
		isTransitionRemoved = false;

		isNowAccessingAPI = false;
		isNowOpenDialog = false;
		bigCategoryTab.selectedIndex = 0;
		midAvatarpartsTab.hide();
		midAvatarpartsTab.selectedIndex = 0;
		lastBigCategoryIndex = 0;

	}

	void initialize()
	{
		// Registers for the "OnLogin" notification; NotificationCenter delivers it to the OnLogin
		// method of the same name.
		NotificationCenter.DefaultCenter.AddObserver( this, "OnLogin" );
	}

	/// <summary>
	/// Clears state and cache and marks login ready. With "noodle" it jumps straight to big tab 2
	/// and fetches noodles; reset has just cleared isNowAccessingAPI, so challengeGetAPI is not
	/// blocked. Any other value starts the category request, which APIEventHandler chains into the
	/// SP tab items.
	/// </summary>
	public void initialize2(string initialTab = "") {
		reset();
		_itemDataHolder = new RamenShopItemDataHolder();
		loginReady = true;
		tryDispTipsAndNoahbutton(true); // ガジェさん、フレームレート下がってるとココの前に割り込んで表示されちゃうので
		if (initialTab == "noodle")
		{
			bigCategoryTab.dispTab(2);
			bigCategoryTab.selectedIndex = 2;
			lastBigCategoryIndex = 2;
			challengeGetAPI(bigCategoryTab.selectedIndex, midAvatarpartsTab.selectedIndex);
			return;
		}

		isNowAccessingAPI = true;
		APIShopGetShopCategoryNew.Exec( this );
	}

	/// <summary>
	/// Marks login ready and starts the category request that leads to the SP tab list.
	/// </summary>
	public void OnLogin(NotificationCenter.Notification notification){
		loginReady = true;

		isNowAccessingAPI = true;
		APIShopGetShopCategoryNew.Exec( this );
	}

	/// <summary>
	/// Connector callback. It ignores iSuccess and restarts the category request chain.
	/// </summary>
	public void ConnectorEventHandler(APIBase iSender, bool iSuccess) {
		isNowAccessingAPI = true;
		APIShopGetShopCategoryNew.Exec( this );
	}

	/// <summary>
	/// bcidx is the big tab (0 to 5) and mcidx the avatar sub-tab (1 to 8). When the holder's isGet
	/// flag for that list is set, it redraws from cache; otherwise it requests the list, and the
	/// response reaches a list handler through APIEventHandler. It returns silently before login or
	/// while a request is outstanding, so a click in that window changes nothing.
	/// </summary>
	void challengeGetAPI(int bcidx, int mcidx){
		if(loginReady == false){
			return;
		}
		if(isNowAccessingAPI){
			return;
		}
		clearDisplayItem();
		switch(bcidx){
		case 0:
			// Tab 0 has no direct list request: a cache miss restarts the category request, which
			// chains into APIShopGetShopSpTabItems.
			if(itemDataHolder.isGetNew){
				displayItem(ItemStatus.ITEMTYPE.SP_NEW);
			}else{
				isNowAccessingAPI = true;
				APIShopGetShopCategoryNew.Exec( this );
			}
			break;
		case 1:
			if(itemDataHolder.isGet4){
				displayItem(ItemStatus.ITEMTYPE.TOPPING);
			}else{
				isNowAccessingAPI = true;
				// "-1", page 1 and int.MaxValue are passed to request the topping list in one
				// call.
				APIToppingShopTopping.Exec( this, "-1", 1, int.MaxValue );
			}
			break;
		case 2:
			if(itemDataHolder.isGet2){
				displayItem(ItemStatus.ITEMTYPE.NOODLE);
			}else{
				isNowAccessingAPI = true;
				APINoodleShopNoodle.Exec( this, StatusAccessor.Status.MyStatus.ShopID, "-1", 1, int.MaxValue );
			}
			break;
		case 3:
			if(itemDataHolder.isGet1){
				displayItem(ItemStatus.ITEMTYPE.SOUPRECIPE);
			}else{
				isNowAccessingAPI = true;
				APISouprecipeShopSoupRecipe.Exec( this, StatusAccessor.Status.MyStatus.ShopID, "-1", 1, int.MaxValue );
			}
			break;
		// Part-timers need two responses. APILaborAllLaborInfo comes first, and its response
		// triggers APILaborShopLabor; getPartTimerListHandler compares the two lists.
		case 4:
			if(itemDataHolder.isGet6){
				displayItem(ItemStatus.ITEMTYPE.PARTTIMER);
			}else{
				APILaborAllLaborInfo.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
			}
			break;
		case 5:
			// loadingMidIndex is set before either path, so displayItem picks the matching avatar
			// list. An mcidx outside 1 to 8 matches no case and does nothing.
			switch(mcidx){
				case 1:
				loadingMidIndex = 1;
				if(itemDataHolder.isGet7_1){
					displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, 1);
				}else{
					APIAvatarAvatarParts.Exec( this, StatusAccessor.Status.MyStatus.ShopID, "1", 1, int.MaxValue );
				}
				break;
				case 2:
				loadingMidIndex = 2;
				if(itemDataHolder.isGet7_2){
					displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, 2);
				}else{
					APIAvatarAvatarParts.Exec( this, StatusAccessor.Status.MyStatus.ShopID, "2", 1, int.MaxValue );
				}
				break;
				case 3:
				loadingMidIndex = 3;
				if(itemDataHolder.isGet7_3){
					displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, 3);
				}else{
					APIAvatarAvatarParts.Exec( this, StatusAccessor.Status.MyStatus.ShopID, "3", 1, int.MaxValue );
				}
				break;
				case 4:
				loadingMidIndex = 4;
				if(itemDataHolder.isGet7_4){
					displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, 4);
				}else{
					APIAvatarAvatarParts.Exec( this, StatusAccessor.Status.MyStatus.ShopID, "4", 1, int.MaxValue );
				}
				break;
				case 5:
				loadingMidIndex = 5;
				if(itemDataHolder.isGet7_5){
					displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, 5);
				}else{
					APIAvatarAvatarParts.Exec( this, StatusAccessor.Status.MyStatus.ShopID, "5", 1, int.MaxValue );
				}
				break;
				case 6:
				loadingMidIndex = 6;
				if(itemDataHolder.isGet7_6){
					displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, 6);
				}else{
					APIAvatarAvatarParts.Exec(this,StatusAccessor.Status.MyStatus.ShopID, "6", 1, int.MaxValue );
				}
				break;
				case 7:
				loadingMidIndex = 7;
				if(itemDataHolder.isGet7_7){
					displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, 7);
				}else{
					APIAvatarAvatarParts.Exec( this, StatusAccessor.Status.MyStatus.ShopID, "7", 1, int.MaxValue );
				}
				break;
				case 8:
				loadingMidIndex = 8;
				if(itemDataHolder.isGet7_8){
					displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, 8);
				}else{
					APIAvatarAvatarParts.Exec(this,StatusAccessor.Status.MyStatus.ShopID, "8", 1, int.MaxValue );
				}
				break;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Hides the loading transition after a list is drawn, passing 500 to Transition.Hide.
	/// </summary>
	void tryTransitionRemove(){
		if(isTransitionRemoved){
			return;
		}
		Transition.Hide(500);
	}

	/// <summary>
	/// Only the two not-enough-money error codes open the gold shortage dialog. Other nonzero codes
	/// just leave the detail dialog closed by the caller.
	/// </summary>
	void checkLackGold(int errorCode){
		if (errorCode == ServerError.ERROR_NOT_ENOUGH_GOLD || errorCode == ServerError.ERROR_NOT_MONEY ) {
			isNowOpenDialog = true;
			GameObject clone = Instantiate(Resources.Load("DialogGoldNotEnought")) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, clone , OnClose);
		}
	}

	/// <summary>
	/// Single callback for every request this class starts. It clears the in-flight flag first,
	/// stops on blacklisted result codes, then picks the branch by the sender's runtime type. The
	/// list branches fill the cache; the buy branches update local gold, coin, counts and the open
	/// dialog.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		isNowAccessingAPI = false;
		if(SpAPILists.isBlack(iSender.ResultCode)){
			return;
		}

		// The three buy kinds that use quietCharin keep its value. Any other response resets it,
		// so it only skips the gold display on the buy that follows a failure.
		if(! (iSender is APIPlatformSaPayment)
			&& ! (iSender is APIToppingShopToppingBuy)
			&& ! (iSender is APINoodleShopNoodleBuy)
		  ){
			quietCharin = false;
		}

		// The category response's data is not read here; it only triggers the SP tab item request
		// (page 1), and the flag goes back to true while that runs.
		if (iSender is APIShopGetShopCategoryNew){
			isNowAccessingAPI = true;
			APIShopGetShopSpTabItems.Exec(this, StatusAccessor.Status.MyStatus.ShopID, 1);
		}else if (iSender is APIShopGetShopSpTabItems){
			getSPNewListHandler(iSender);
		}else if (iSender is APIToppingShopTopping){
			getToppingListHandler(iSender);
		}else if (iSender is APINoodleShopNoodle){
			getNoodleListHandler(iSender);
		}else if (iSender is APISouprecipeShopSoupRecipe){
			getSoupRecipeListHandler(iSender);
		}else if (iSender is APILaborAllLaborInfo){
			// The all-labor info has arrived; now the shop labor list is fetched, and
			// getPartTimerListHandler checks it against the owned list.
			APILaborShopLabor.Exec( this, StatusAccessor.Status.MyStatus.ShopID, 0, 0 );
		}else if (iSender is APILaborShopLabor){
			getPartTimerListHandler(iSender);
		}else if (iSender is APIAvatarAvatarParts){
			getAvatarPartsListHandler(iSender);
		}else if (iSender is APIToppingShopToppingBuy){
			// On a nonzero result code the detail dialog is closed and, for money errors, the
			// shortage dialog opens. All flags are released so the shop can be used again.
			isNowAccessingAPI = true; //再トライ用
			if(iSender.ResultCode != 0){
				quietCharin = true;
				isNowOpenDialog = false;
				isNowAccessingAPI = false;
				DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
				checkLackGold(iSender.ResultCode);
				return;
			}

			// Result code 0 but iSuccess false keeps the dialog open and sets its z to 80. The
			// flag is released so the player can press buy again.
			if(! iSuccess){
				var posa = dialogObject.transform.localPosition;
				isNowAccessingAPI = false;
				dialogObject.transform.localPosition = new Vector3(posa.x, posa.y, 80);
				return;	 
			}

			if(quietCharin){
				quietCharin = false;
			}else{
				Gold.ShowWithZOrder(-1200, true);
			}

			Mission.Instance.BoughtFood(APIToppingShopToppingBuy.ItemId, APIToppingShopToppingBuy.IsFirst);
			// Gold is deducted locally as unit price times buyCount, for example 30 × 100 = 3000.
			// The current buyCount is used, which is why the in-flight flag blocks count edits
			// until this response arrives.
			consumeGold(_selecteditem.skeltonref.itemToppingDataRef.PriceGold * buyCount);
			// The server's returned total is written as the item's HaveCount. refreshBuyCount then
			// re-clamps buyCount against the new count and the reduced gold.
			StatusAccessor.Status.MyStatus.GotItem("4", _selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory, _selecteditem.skeltonref.itemToppingDataRef.ItemId, APIToppingShopToppingBuy.Count, APIToppingShopToppingBuy.IsFirst, false);
			_selecteditem.skeltonref.itemToppingDataRef.HaveCount = APIToppingShopToppingBuy.Count;
			refreshBuyCount();
			_selecteditem.disp();
			isNowAccessingAPI = false;

			// The open Sozai dialog redraws its owned count, its new-item icon (from IsFirst) and
			// its up arrow.
			dialogObject.GetComponent<GlobalDialogDetailSozai>().refreshHaveCount();
			dialogObject.GetComponent<GlobalDialogDetailSozai>().dispNewIcon(APIToppingShopToppingBuy.IsFirst);
			dialogObject.GetComponent<GlobalDialogDetailSozai>().showUpArrowForShiire();
		}else if (iSender is APINoodleShopNoodleBuy){
			// Same flow as the topping buy, with category "2" and the noodle data reference.
			isNowAccessingAPI = true; //再トライ用
			if(iSender.ResultCode != 0){
				quietCharin = true;
				isNowOpenDialog = false;
				isNowAccessingAPI = false;
				DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
				checkLackGold(iSender.ResultCode);
				return;
			}

			if(! iSuccess){
				var posa = dialogObject.transform.localPosition;
				isNowAccessingAPI = false;
				dialogObject.transform.localPosition = new Vector3(posa.x, posa.y, 80);
				return;	 
			}

			if(quietCharin){
				quietCharin = false;
			}else{
				Gold.ShowWithZOrder(-1200, true);
			}

			Mission.Instance.BoughtFood(APINoodleShopNoodleBuy.ItemId, APINoodleShopNoodleBuy.IsFirst);
			consumeGold(_selecteditem.skeltonref.itemNoodleDataRef.PriceGold * buyCount);
			StatusAccessor.Status.MyStatus.GotItem("2", _selecteditem.skeltonref.itemNoodleDataRef.ItemSubCategory, _selecteditem.skeltonref.itemNoodleDataRef.ItemId, APINoodleShopNoodleBuy.Count, APINoodleShopNoodleBuy.IsFirst, false);
			_selecteditem.skeltonref.itemNoodleDataRef.HaveCount = APINoodleShopNoodleBuy.Count;
			refreshBuyCount();
			_selecteditem.disp();
			isNowAccessingAPI = false;

			dialogObject.GetComponent<GlobalDialogDetailSozai>().refreshHaveCount();
			dialogObject.GetComponent<GlobalDialogDetailSozai>().dispNewIcon(APINoodleShopNoodleBuy.IsFirst);
			dialogObject.GetComponent<GlobalDialogDetailSozai>().showUpArrowForShiire();
		}else if (iSender is APISouprecipeShopSoupRecipeBuy){
			if(iSender.ResultCode != 0){
				isNowOpenDialog = false;
				DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
				checkLackGold(iSender.ResultCode);
				return;
			}

			if(! iSuccess){
				var posa = dialogObject.transform.localPosition;
				dialogObject.transform.localPosition = new Vector3(posa.x, posa.y, 80);
				return;	 
			}

			Gold.ShowWithZOrder(-1200, true);
			Mission.Instance.BoughtFood(APISouprecipeShopSoupRecipeBuy.ItemId, true);
			consumeGold(_selecteditem.skeltonref.itemSoupRecepiDataRef.PriceGold);
			StatusAccessor.Status.MyStatus.GotItem("1", _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemSubCategory, _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemId, 1, false, false);
			_selecteditem.skeltonref.isAlreadyHave = true;
			_selecteditem.disp();
			dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().isAlreadyHave = true;
			dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().LayoutDialog();
			dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().dispNewIcon(APISouprecipeShopSoupRecipeBuy.IsFirst);
		}else if (iSender is APILaborShopLaborBuy){
			if(iSender.ResultCode != 0){
				isNowOpenDialog = false;
				DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
				checkLackGold(iSender.ResultCode);
				return;
			}

			if(! iSuccess){

				var posa = dialogObject.transform.localPosition;
				dialogObject.transform.localPosition = new Vector3(posa.x, posa.y, 80);
				return;	 
			}

			Gold.ShowWithZOrder(-1200, true);
			consumeGold(_selecteditem.skeltonref.itemLaborRef.PriceGold);
			StatusAccessor.Status.MyStatus.GotItem("6", "0", _selecteditem.skeltonref.itemLaborRef.ItemId, 1, true, false);
			_selecteditem.skeltonref.isAlreadyHave = true;
			_selecteditem.disp();
			dialogObject.GetComponent<GlobalDialogDetailPartTimer>().isAlreadyHave = true;
			dialogObject.GetComponent<GlobalDialogDetailPartTimer>().LayoutDialog();
			dialogObject.GetComponent<GlobalDialogDetailPartTimer>().dispNewIcon(true);
		}else if (iSender is APIAvatarUserAvatarBuy){
			if(iSender.ResultCode != 0){
				isNowOpenDialog = false;
				DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
				checkLackGold(iSender.ResultCode);
				return;
			}

			if(! iSuccess){
				var posa = dialogObject.transform.localPosition;
				dialogObject.transform.localPosition = new Vector3(posa.x, posa.y, 80);
				return;	 
			}

			Gold.ShowWithZOrder(-1200, true);
			Mission.Instance.BoughtAvatarParts(APIAvatarUserAvatarBuy.ItemId, true);
			consumeGold(_selecteditem.skeltonref.itemAvatarPartsRef.PriceGold);
			StatusAccessor.Status.MyStatus.GotItem("7", _selecteditem.skeltonref.itemAvatarPartsRef.ItemSubCategory, _selecteditem.skeltonref.itemAvatarPartsRef.ItemId, 1, false, false);
			_selecteditem.skeltonref.isAlreadyHave = true;
			_selecteditem.disp();
			dialogObject.GetComponent<GlobalDialogDetailAvatarParts>().isAlreadyHave = true;
			dialogObject.GetComponent<GlobalDialogDetailAvatarParts>().LayoutDialog();
			dialogObject.GetComponent<GlobalDialogDetailAvatarParts>().dispNewIcon(true);
		}else if (iSender is APIPlatformSaPayment){
			// A nonzero code closes the dialog without the gold shortage check and sets
			// quietCharin, so the next successful buy shows no gold display.
			if(iSender.ResultCode != 0){
				quietCharin = true;
				isNowOpenDialog = false;
				DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>());
				return;
			}

			if(! iSuccess){
				var posa = dialogObject.transform.localPosition;
				dialogObject.transform.localPosition = new Vector3(posa.x, posa.y, 80);
				return;	 
			}

			// Held true while the local state is updated. Each branch below clears it, and
			// isNowOpenDialog, just before ItemSelected, which would otherwise refuse to reopen
			// the detail dialog that tryToBuyCoin hid.
			isNowAccessingAPI = true; //再トライ用
			if(quietCharin){
				quietCharin = false;
			}else{
				Gold.ShowWithZOrder(-1200, false);
			}
			// Branches are tested in order topping, noodle, soup, labor, avatar, and the first
			// non-null data reference wins. Coin is reduced locally by the item's PriceCoin.
			if(_selecteditem.skeltonref.itemToppingDataRef != null){
				Mission.Instance.BoughtFood(_selecteditem.skeltonref.itemToppingDataRef.ItemId, APIPlatformSaPayment.ResultDatas[0].OptFlg);
				StatusAccessor.Status.MyStatus.Coin = StatusAccessor.Status.MyStatus.Coin - _selecteditem.skeltonref.itemToppingDataRef.PriceCoin;
				// The count given to GotItem is HaveCount plus the item's PriceGold value, or
				// PriceGold alone when HaveCount is negative. For example, HaveCount 5 and
				// PriceGold 20 give 25.
				if(_selecteditem.skeltonref.itemToppingDataRef.HaveCount < 0){
					StatusAccessor.Status.MyStatus.GotItem("4", _selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory, _selecteditem.skeltonref.itemToppingDataRef.ItemId, _selecteditem.skeltonref.itemToppingDataRef.PriceGold, APIPlatformSaPayment.ResultDatas[0].OptFlg, false);
				}else{
					StatusAccessor.Status.MyStatus.GotItem("4", _selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory, _selecteditem.skeltonref.itemToppingDataRef.ItemId, _selecteditem.skeltonref.itemToppingDataRef.HaveCount + _selecteditem.skeltonref.itemToppingDataRef.PriceGold, APIPlatformSaPayment.ResultDatas[0].OptFlg, false);
				}
				_selecteditem.disp();
				isNowOpenDialog = false;
				isNowAccessingAPI = false;
				// ItemSelected reopens the detail dialog and replaces dialogObject, so dispNewIcon
				// on the next line runs on the new dialog when the guards let it open.
				ItemSelected(_selecteditem);
				dialogObject.GetComponent<GlobalDialogDetailSozai>().dispNewIcon(APIPlatformSaPayment.ResultDatas[0].OptFlg);
			}else if(_selecteditem.skeltonref.itemNoodleDataRef != null){
				Mission.Instance.BoughtFood(_selecteditem.skeltonref.itemNoodleDataRef.ItemId, APIPlatformSaPayment.ResultDatas[0].OptFlg);
				StatusAccessor.Status.MyStatus.Coin = StatusAccessor.Status.MyStatus.Coin - _selecteditem.skeltonref.itemNoodleDataRef.PriceCoin;
				if(_selecteditem.skeltonref.itemNoodleDataRef.HaveCount < 0){
					StatusAccessor.Status.MyStatus.GotItem("2", _selecteditem.skeltonref.itemNoodleDataRef.ItemSubCategory, _selecteditem.skeltonref.itemNoodleDataRef.ItemId, _selecteditem.skeltonref.itemNoodleDataRef.PriceGold, APIPlatformSaPayment.ResultDatas[0].OptFlg, false);
				}else{
					StatusAccessor.Status.MyStatus.GotItem("2", _selecteditem.skeltonref.itemNoodleDataRef.ItemSubCategory, _selecteditem.skeltonref.itemNoodleDataRef.ItemId, _selecteditem.skeltonref.itemNoodleDataRef.HaveCount + _selecteditem.skeltonref.itemNoodleDataRef.PriceGold, APIPlatformSaPayment.ResultDatas[0].OptFlg, false);
				}
				_selecteditem.disp();
				isNowOpenDialog = false;
				isNowAccessingAPI = false;
				ItemSelected(_selecteditem);
				dialogObject.GetComponent<GlobalDialogDetailSozai>().dispNewIcon(APIPlatformSaPayment.ResultDatas[0].OptFlg);
			}else if(_selecteditem.skeltonref.itemSoupRecepiDataRef != null){
				Mission.Instance.BoughtFood(_selecteditem.skeltonref.itemSoupRecepiDataRef.ItemId, true);
				StatusAccessor.Status.MyStatus.Coin = StatusAccessor.Status.MyStatus.Coin - _selecteditem.skeltonref.itemSoupRecepiDataRef.PriceCoin;
				StatusAccessor.Status.MyStatus.GotItem("1", _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemSubCategory, _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemId, 1, true, false);
				_selecteditem.skeltonref.isAlreadyHave = true;
				_selecteditem.disp();
				isNowOpenDialog = false;
				isNowAccessingAPI = false;
				ItemSelected(_selecteditem);
				dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().dispNewIcon(APIPlatformSaPayment.ResultDatas[0].OptFlg);
			}else if(_selecteditem.skeltonref.itemLaborRef != null){
				StatusAccessor.Status.MyStatus.Coin = StatusAccessor.Status.MyStatus.Coin - _selecteditem.skeltonref.itemLaborRef.PriceCoin;
				StatusAccessor.Status.MyStatus.GotItem("6", "0", _selecteditem.skeltonref.itemLaborRef.ItemId, 1, true, false);
				_selecteditem.skeltonref.isAlreadyHave = true;
				_selecteditem.disp();
				isNowOpenDialog = false;
				isNowAccessingAPI = false;
				ItemSelected(_selecteditem);
				dialogObject.GetComponent<GlobalDialogDetailPartTimer>().dispNewIcon(APIPlatformSaPayment.ResultDatas[0].OptFlg);
			}else if(_selecteditem.skeltonref.itemAvatarPartsRef != null){
				Mission.Instance.BoughtAvatarParts(_selecteditem.skeltonref.itemAvatarPartsRef.ItemId, true);
				StatusAccessor.Status.MyStatus.Coin = StatusAccessor.Status.MyStatus.Coin - _selecteditem.skeltonref.itemAvatarPartsRef.PriceCoin;
				StatusAccessor.Status.MyStatus.GotItem("7", _selecteditem.skeltonref.itemAvatarPartsRef.ItemSubCategory, _selecteditem.skeltonref.itemAvatarPartsRef.ItemId, 1, false, false);
				_selecteditem.skeltonref.isAlreadyHave = true;
				_selecteditem.disp();
				isNowOpenDialog = false;
				isNowAccessingAPI = false;
				ItemSelected(_selecteditem);
				dialogObject.GetComponent<GlobalDialogDetailAvatarParts>().dispNewIcon(APIPlatformSaPayment.ResultDatas[0].OptFlg);
			}
		}
	}

	/// <summary>
	/// Subtracts locally; the mission tracker gets the amount cast to int.
	/// </summary>
	void consumeGold(long goldConsumed){
		StatusAccessor.Status.MyStatus.Gold = StatusAccessor.Status.MyStatus.Gold - goldConsumed;
		Mission.Instance.PaidGold((int)goldConsumed);
	}

	/// <summary>
	/// isGetNew is set only on result code 0, but the list is rebuilt and shown either way, so
	/// after a failure the next visit to tab 0 requests it again. Items with HasCount above 0 count
	/// as owned; items that buildSkelton rejects are skipped.
	/// </summary>
	void getSPNewListHandler( APIBase iSender){
		if(iSender.ResultCode == 0){
			itemDataHolder.isGetNew = true;
		}
		itemDataHolder.arrayNew = new List<RamenShopShopItemSkelton>();
		for(int i = 0; i < APIShopGetShopSpTabItems.ItemCount; i++){
			APIShopGetShopSpTabItems.TabItem item = APIShopGetShopSpTabItems.TabItems[i];
			bool have = (item.HasCount > 0) ? true : false ;
			RamenShopShopItemSkelton skeltonItem = buildSkelton(item.CategoryId, item.ItemId, have);
			if(skeltonItem == null){
				continue;
			}
			itemDataHolder.arrayNew.Add(skeltonItem);
		}
		displayItem(ItemStatus.ITEMTYPE.SP_NEW);
	}

	// 商品データ構築
	RamenShopShopItemSkelton buildSkelton(string cat, string itemid, bool ishave = false){
		RamenShopShopItemSkelton itemskelton = new RamenShopShopItemSkelton();
		switch(cat)
		{
			case "4":  //トッピングの場合
				ItemTopping tdata = StatusAccessor.Status.GetItemInDictionary<ItemTopping>(cat, itemid);
				if(tdata.ShopFlag == false)
				{
					return null;
				}
				itemskelton.initWithItemTopping(tdata);
				itemskelton.itemHaveCount = tdata.HaveCount;
				break;
			case "2":  //麺の場合
				ItemNoodle ndata = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>(cat, itemid);
				if(ndata.ShopFlag == false)
				{
					return null;
				}
				itemskelton.initWithItemNoodle(ndata);
				itemskelton.itemHaveCount = ndata.HaveCount;
				break;
			case "1":  //スープの場合
				ItemSoupRecipe srdata = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>(cat, itemid);
				itemskelton.initWithItemSoupRecipe(srdata);
				UserItemSoupRecipe userSr = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoupRecipe>(itemid);
				if(userSr != null){
					ishave = true;
				}
				itemskelton.isAlreadyHave = ishave || srdata.Have;
				break;
			case "6":  //バイトの場合
				ItemLabor ldata = StatusAccessor.Status.GetItemInDictionary<ItemLabor>(cat, itemid);
				if(ldata == null)
				{
					Debug.Log("GetItemInDictionary failed:"+itemid);
					break;
				}
				itemskelton.initWithItemParttimeworker(ldata);
				UserItemLabor userLd = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemLabor>(itemid);
				if(userLd != null){
					ishave = true;
				}
				itemskelton.isAlreadyHave = ishave || ldata.Have;
				break;
			case "7":  //アバター小物の場合
				ItemAvatar adata = StatusAccessor.Status.Master.GetItem<ItemAvatar>(cat, itemid);
				itemskelton.initWithItemAvatarParts(adata);
				UserItemAvatar userAvatarParts = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemAvatar>(itemid);
				if(userAvatarParts != null){
					ishave = true;
				}
				itemskelton.isAlreadyHave = ishave || adata.Have;
				break;
		}
		return itemskelton;
	}

	/// <summary>
	/// isGet4 is set only on code 0. The list is still rebuilt from the static response arrays and
	/// displayed.
	/// </summary>
	void getToppingListHandler( APIBase iSender){
		if(iSender.ResultCode == 0){
			itemDataHolder.isGet4 = true;
		}
		itemDataHolder.array4 = new List<RamenShopShopItemSkelton>();
		int itemcount = APIToppingShopTopping.ItemCount;
		for(int i = 0; i < itemcount; i++){
			APIToppingShopTopping.ToppingItem item = APIToppingShopTopping.ToppingItems[i];
			RamenShopShopItemSkelton itemskelton = buildSkelton("4", item.ItemId, false);
			if(itemskelton == null)
			{
				continue;
			}
			itemDataHolder.array4.Add(itemskelton);
		}

		displayItem(ItemStatus.ITEMTYPE.TOPPING);
	}

	void getNoodleListHandler( APIBase iSender){
		if(iSender.ResultCode == 0){
			itemDataHolder.isGet2 = true;
		}
		itemDataHolder.array2 = new List<RamenShopShopItemSkelton>();
		for(int i = 0; i < APINoodleShopNoodle.ItemCount; i++){
			APINoodleShopNoodle.NoodleItem item = APINoodleShopNoodle.NoodleItems[i];
			RamenShopShopItemSkelton itemskelton = buildSkelton("2", item.ItemId, false);
			if(itemskelton == null)
			{
				continue;
			}
			itemDataHolder.array2.Add(itemskelton);
		}

		displayItem(ItemStatus.ITEMTYPE.NOODLE);
	}

	/// <summary>
	/// An item counts as owned here only with a user entry whose HasCount is above 0. buildSkelton
	/// also marks it owned when any user entry exists at all.
	/// </summary>
	void getSoupRecipeListHandler( APIBase iSender){
		if(iSender.ResultCode == 0){
			itemDataHolder.isGet1 = true;
		}
		itemDataHolder.array1 = new List<RamenShopShopItemSkelton>();

		for(int i = 0; i < APISouprecipeShopSoupRecipe.ItemCount; i++){
			APISouprecipeShopSoupRecipe.SoupRecipeItem item = APISouprecipeShopSoupRecipe.SoupRecipeItems[i];
			bool ishave = false;
			UserItemSoupRecipe userSr = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoupRecipe>(item.ItemId);
			if(userSr != null && userSr.HasCount > 0){
				ishave = true;
			}
			RamenShopShopItemSkelton itemskelton = buildSkelton("1", item.ItemId, ishave);
			if(itemskelton == null)
			{
				continue;
			}
			itemDataHolder.array1.Add(itemskelton);
		}

		displayItem(ItemStatus.ITEMTYPE.SOUPRECIPE);
	}

	/// <summary>
	/// An item is marked owned when its ItemId matches a LaborId from the all-labor response, which
	/// was fetched just before this list.
	/// </summary>
	void getPartTimerListHandler( APIBase iSender){
		if(iSender.ResultCode == 0){
			itemDataHolder.isGet6 = true;
		}
		itemDataHolder.array6 = new List<RamenShopShopItemSkelton>();
		for(int i = 0; i < APILaborShopLabor.LaborItems.Length; i++){
			APILaborShopLabor.LaborItem item = APILaborShopLabor.LaborItems[i];
			bool ishave = false;
			for(int k=0; k<APILaborAllLaborInfo.LaborItems.Length; k++){
				if(item.ItemId == APILaborAllLaborInfo.LaborItems[k].LaborId){
					ishave = true;
					break;
				}
			}
			RamenShopShopItemSkelton itemskelton = buildSkelton("6", item.ItemId, ishave);
			if(itemskelton == null)
			{
				continue;
			}
			itemDataHolder.array6.Add(itemskelton);
		}
		displayItem(ItemStatus.ITEMTYPE.PARTTIMER);
	}

	/// <summary>
	/// Runs only on code 0. The target bucket comes from the first item's PartsId parsed as int,
	/// for example "3" fills array7_3, and falls back to loadingMidIndex when the list is empty. A
	/// midCat outside 1 to 8 creates and fills no list. displayItem then chooses the shown list by
	/// loadingMidIndex, not by midCat.
	/// </summary>
	void getAvatarPartsListHandler(APIBase iSender){
		if(iSender.ResultCode == 0){
			int midCat = loadingMidIndex;
			if(APIAvatarAvatarParts.ItemCount > 0){
				midCat = int.Parse(APIAvatarAvatarParts.PartsItems[0].PartsId);
			}
			switch(midCat){
				case 1:
				itemDataHolder.isGet7_1 = true;
				itemDataHolder.array7_1 = new List<RamenShopShopItemSkelton>();
				break;
				case 2:
				itemDataHolder.isGet7_2 = true;
				itemDataHolder.array7_2 = new List<RamenShopShopItemSkelton>();
				break;
				case 3:
				itemDataHolder.isGet7_3 = true;
				itemDataHolder.array7_3 = new List<RamenShopShopItemSkelton>();
				break;
				case 4:
				itemDataHolder.isGet7_4 = true;
				itemDataHolder.array7_4 = new List<RamenShopShopItemSkelton>();
				break;
				case 5:
				itemDataHolder.isGet7_5 = true;
				itemDataHolder.array7_5 = new List<RamenShopShopItemSkelton>();
				break;
				case 6:
				itemDataHolder.isGet7_6 = true;
				itemDataHolder.array7_6 = new List<RamenShopShopItemSkelton>();
				break;
				case 7:
				itemDataHolder.isGet7_7 = true;
				itemDataHolder.array7_7 = new List<RamenShopShopItemSkelton>();
				break;
				case 8:
				itemDataHolder.isGet7_8 = true;
				itemDataHolder.array7_8 = new List<RamenShopShopItemSkelton>();
				break;
			}
			// Each item is built with its HasItem flag as the initial ownership and added to the
			// bucket chosen above.
			for(int i = 0; i < APIAvatarAvatarParts.ItemCount; i++){
				APIAvatarAvatarParts.PartsItem item = APIAvatarAvatarParts.PartsItems[i];
				RamenShopShopItemSkelton itemskelton = buildSkelton("7", item.ItemId, item.HasItem);
				if(itemskelton == null)
				{
					continue;
				}
				switch(midCat){
					case 1:
					itemDataHolder.array7_1.Add(itemskelton);
					break;
					case 2:
					itemDataHolder.array7_2.Add(itemskelton);
					break;
					case 3:
					itemDataHolder.array7_3.Add(itemskelton);
					break;
					case 4:
					itemDataHolder.array7_4.Add(itemskelton);
					break;
					case 5:
					itemDataHolder.array7_5.Add(itemskelton);
					break;
					case 6:
					itemDataHolder.array7_6.Add(itemskelton);
					break;
					case 7:
					itemDataHolder.array7_7.Add(itemskelton);
					break;
					case 8:
					itemDataHolder.array7_8.Add(itemskelton);
					break;
				}
			}
			displayItem(ItemStatus.ITEMTYPE.AVATARPARTS, midCat);
		}
	}

	/// <summary>
	/// Rebuilds the display grid from scratch. The old clone's panel loses its spring and is reset,
	/// then the old clone is destroyed (Unity defers this to the end of the frame). A new clone is
	/// made under the same parent at unit scale and at the template's position.
	/// </summary>
	void resetScrollPosition(){
		UIDraggablePanel panel;
		if(itemDisplayGridCopied != null){
			panel = itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
			if(panel != null){
				panel.DisableSpring();
				panel.ResetPosition();
			}
		}

		if(itemDisplayGridCopied != null){
			Destroy(itemDisplayGridCopied);
		}
		itemDisplayGridCopied = Instantiate(itemDisplayGrid) as GameObject;
		itemDisplayGridCopied.name = "Grid_COPIED";
		itemDisplayGridCopied.transform.parent = itemDisplayGrid.transform.parent;
		itemDisplayGridCopied.transform.localScale = new Vector3(1, 1, 1);
		itemDisplayGridCopied.transform.localPosition = itemDisplayGrid.transform.localPosition;

		// UIGridのマスクUIPanelは初期位置が中央なので、先頭でマスクされてしまう
		// 画面右端！ にある半透の画像が背景にあるはずなのでそれにあわせてみる
		UIPanel panelToMoveForInitialPosition = itemDisplayGridCopied.transform.parent.gameObject.GetComponent<UIPanel>();
		// The panel is moved to y -855 and its clip range set to centre (0, 0), size 700 by 850,
		// to match the background the Japanese comment above describes.
		panelToMoveForInitialPosition.gameObject.transform.localPosition = new Vector3(0, -855, 0);
		panelToMoveForInitialPosition.clipRange = new Vector4(0, 0, 700, 850);
	}

	/// <summary>
	/// Shows or hides the tips and the coin shop button together.
	/// </summary>
	public void tryDispTipsAndNoahbutton(bool b){
		if(b == false){
			tabTipsObject.SetActive(false);
			noahButtonObject.SetActive(false);
		}else{
			tabTipsObject.SetActive(true);
			noahButtonObject.SetActive(true);
		}
	}

	/// <summary>
	/// The tutorial action fires on every click, even on clicks ignored below. For big tabs it
	/// reads bigCategoryTab.selectedIndex rather than idx when fetching. Tab 0 shows the tips, and
	/// tab 5 shows the avatar sub-tabs starting at sub-tab 1. An avatar sub-tab click always
	/// fetches with big index 5.
	/// </summary>
	public void tabClicked(RamenShopCategoryTab.TAB_KIND kind, int idx)
	{
		V2Tutorial.Act("action_click_shop_tab");
		switch(kind)
		{
		case RamenShopCategoryTab.TAB_KIND.BIG:
			if(lastBigCategoryIndex == idx){
				break;
			}
			lastBigCategoryIndex = idx;
			if(idx == 0){
				tryDispTipsAndNoahbutton(true);
			}else{
				tryDispTipsAndNoahbutton(false);
			}
			if(idx == 5){
				midAvatarpartsTab.show();
				midAvatarpartsTab.dispTab(1);
				challengeGetAPI(bigCategoryTab.selectedIndex, 1);
			}else{
				midAvatarpartsTab.hide();
				challengeGetAPI(bigCategoryTab.selectedIndex, midAvatarpartsTab.selectedIndex);
			}
			break;
		case RamenShopCategoryTab.TAB_KIND.MID_AVATAR_PARTS:
			challengeGetAPI(5, midAvatarpartsTab.selectedIndex);
			break;
		default:
			break;
		}

	}
	// ゴールドで最大何個買えるか
	public long calcGoldBuyCount(int pricegold, long goldihave, long inputcount = 999L)
	{
		long max_count = 0;
		if(pricegold <= 0){
			max_count = long.MaxValue;
		}else{
			max_count = goldihave/pricegold;
		}

		//入力数が制限されているなら掛け合わせた方
		if(max_count > inputcount){
			max_count = inputcount;
		}
		//マイナスは認めない
		if(max_count < 0){
			max_count = 0;
		}
		return max_count;
	}

	//個数入力
	public void inputBuyCount(){
		// Opens a number input dialog. The delegate runs with the entered value, and a negative
		// value is treated as invalid input.
		if(isNowAccessingAPI){
			NetLog.Log.w("--isNowAccessingAPI == true--");
			return;
		}
		// The server's max_item_shop_num (0 if absent) is the cap on how many of one item may be
		// held.
		int num_max_item_shop = StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0);
		int maxcount = num_max_item_shop;
		InputDialog.Show("個数を入力してください", buyCount,
		                 delegate(long tmpbuycount) {

			long gbuycount = maxcount;
			if(tmpbuycount < 0){
				//入力無効時
				if(V2Tutorial.IsTutorial){
					V2Tutorial.Act("action_inputted_incorrect_num");
				}
				return;
			}

			// For toppings and noodles, the room left is the cap minus HaveCount, and gbuycount is
			// how many of those gold can buy. Other types keep gbuycount at the cap.
			switch(_selecteditem.skeltonref.itemType){
			case ItemStatus.ITEMTYPE.TOPPING:
				maxcount = maxcount - _selecteditem.skeltonref.itemToppingDataRef.HaveCount;
				gbuycount = calcGoldBuyCount(_selecteditem.skeltonref.itemToppingDataRef.PriceGold, StatusAccessor.Status.MyStatus.Gold, maxcount);
				break;
			case ItemStatus.ITEMTYPE.NOODLE:
				maxcount = maxcount - _selecteditem.skeltonref.itemNoodleDataRef.HaveCount;
				gbuycount = calcGoldBuyCount(_selecteditem.skeltonref.itemNoodleDataRef.PriceGold, StatusAccessor.Status.MyStatus.Gold, maxcount);
				break;
			}

			if(tmpbuycount < 0){
				tmpbuycount = 0;
			}
			// The input is clamped by affordable count, room left, 0 and the server cap, in that
			// order. For example, cap 999, have 950, price 10, gold 600 and input 100 give a room
			// of 49 and a gold limit of 49, so 49.
			if(tmpbuycount > gbuycount){
				tmpbuycount = gbuycount;
			}
			if(tmpbuycount > maxcount){
				tmpbuycount = maxcount;
			}
			if (tmpbuycount < 0) {
				tmpbuycount = 0;
			}
			if (tmpbuycount > StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0)) {
				tmpbuycount = StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0);
			}
			buyCount = tmpbuycount;
			// Only Sozai dialogs (toppings and noodles) have dispGoldBuyCount, so this expects one
			// to be open.
			dialogObject.GetComponent<GlobalDialogDetailSozai>().dispGoldBuyCount(tmpbuycount);

			//チュートリアル処理用
			if(V2Tutorial.IsTutorial){
				// During the tutorial the chosen count is compared with the shop_buy_correctnum
				// setting, and a matching or non-matching action is fired.
				if(buyCount == V2Tutorial.GetSettingAsInt("shop_buy_correctnum")){
					V2Tutorial.Act("action_inputted_correct_num");
				}else{
					V2Tutorial.Act("action_inputted_incorrect_num");
				}
			}
		}
		                );
	}

	/// <summary>
	/// Does nothing unless a Sozai detail dialog is open. For toppings and noodles it clamps
	/// buyCount to the room left, then to 0, then to what gold allows. For example, cap 999, have
	/// 990 and buyCount 100 give 9; at price 50 with 200 gold that becomes 4.
	/// </summary>
	public void refreshBuyCount(){
		if(dialogObject == null){
			return;
		}
		if(dialogObject.GetComponent<GlobalDialogDetailSozai>() == null){
			return;
		}
		int num_max_item_shop = StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0);
		int maxcount = num_max_item_shop;

		switch(_selecteditem.skeltonref.itemType){
		case ItemStatus.ITEMTYPE.TOPPING:
			maxcount = maxcount - _selecteditem.skeltonref.itemToppingDataRef.HaveCount;
			if(maxcount < 0){
				maxcount = 0;
			}
			if(buyCount > maxcount){
				buyCount = maxcount;
			}
			if(buyCount < 0){
				buyCount = 0;
			}
				buyCount = calcGoldBuyCount(_selecteditem.skeltonref.itemToppingDataRef.PriceGold, StatusAccessor.Status.MyStatus.Gold, buyCount);
			dialogObject.GetComponent<GlobalDialogDetailSozai>().BuyCount = buyCount;
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			maxcount = maxcount - _selecteditem.skeltonref.itemNoodleDataRef.HaveCount;
			if(maxcount < 0){
				maxcount = 0;
			}
			if(buyCount > maxcount){
				buyCount = maxcount;
			}
			if(buyCount < 0){
				buyCount = 0;
			}
				buyCount = calcGoldBuyCount(_selecteditem.skeltonref.itemNoodleDataRef.PriceGold, StatusAccessor.Status.MyStatus.Gold, buyCount);
			dialogObject.GetComponent<GlobalDialogDetailSozai>().BuyCount = buyCount;
			break;
		}

		dialogObject.GetComponent<GlobalDialogDetailSozai>().dispGoldBuyCount(buyCount);
	}

	/// <summary>
	/// Sets buyCount to the largest amount that fits both the room left under the server cap and
	/// the player's gold, then caps it at the server limit. A negative room yields 0 through
	/// calcGoldBuyCount.
	/// </summary>
	public void maxBuyCount(){
		if(isNowAccessingAPI){
			NetLog.Log.w("--isNowAccessingAPI == true--");
			return;
		}
		int num_max_item_shop = StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0);
		int maxcount = num_max_item_shop;
		switch(_selecteditem.skeltonref.itemType){
		case ItemStatus.ITEMTYPE.TOPPING:
			maxcount = maxcount - _selecteditem.skeltonref.itemToppingDataRef.HaveCount;
			buyCount = calcGoldBuyCount(_selecteditem.skeltonref.itemToppingDataRef.PriceGold, StatusAccessor.Status.MyStatus.Gold, maxcount);
			if(buyCount > num_max_item_shop){
				buyCount = num_max_item_shop;
			}
			dialogObject.GetComponent<GlobalDialogDetailSozai>().BuyCount = buyCount;
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			maxcount = maxcount - _selecteditem.skeltonref.itemNoodleDataRef.HaveCount;
			buyCount = calcGoldBuyCount(_selecteditem.skeltonref.itemNoodleDataRef.PriceGold, StatusAccessor.Status.MyStatus.Gold, maxcount);
			if(buyCount > num_max_item_shop){
				buyCount = num_max_item_shop;
			}
			dialogObject.GetComponent<GlobalDialogDetailSozai>().BuyCount = buyCount;
			break;
		}

		dialogObject.GetComponent<GlobalDialogDetailSozai>().dispGoldBuyCount(buyCount);
	}

	/// <summary>
	/// Below level 10 the suggestion is 10, otherwise 100.
	/// </summary>
	long initialBuyCount()
	{
		if(StatusAccessor.Status.MyStatus.Level < DEFAULT_BUY_COUNT_UNDER_LEVEL5){
			return DEFAULT_BUY_COUNT_UNDER_LEVEL5;
		}else{
			return DEFAULT_BUY_COUNT;
		}
	}

	/// <summary>
	/// The tutorial action fires before the guards, which refuse while a dialog is open, any
	/// managed dialog is showing, or a request is running. The chosen prefab is instantiated and
	/// shown, and the dialog's messageReceiver is set to this class so its buttons reach
	/// GlobalDialogButtonClicked.
	/// </summary>
	public void ItemSelected(RamenShopShopItem item){
		//チュートリアル
		V2Tutorial.Act("action_click_shop_item");

		if(isNowOpenDialog){
			NetLog.Log.w("--isNowOpenDialog == true--");
			return;
		}
		if(DialogManager.Instance.IsShow){
			NetLog.Log.w("--DialogManager.Instance.IsShow--");
			return;
		}
		if(isNowAccessingAPI){
			NetLog.Log.w("--isNowAccessingAPI == true--");
			return;
		}
		SoundManager.PlaySE("se1");
		_selecteditem = item;
		switch(_selecteditem.skeltonref.itemType){
		case ItemStatus.ITEMTYPE.TOPPING:
			isNowOpenDialog = true;
			GameObject clone2 = (Instantiate(Resources.Load("GlobalDialogDetailSozai") )) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, clone2 , OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.SHOP_AND_SHIIRE;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSozai>().tdata = item.skeltonref.itemToppingDataRef;
			// For gold prices the starting count is the level default, capped by gold and then by
			// refreshBuyCount. Coin-priced items let the dialog compute its own count.
			if( item.skeltonref.itemToppingDataRef.PriceType == GlobalDialogUtil.IS_GOLD ){
				buyCount = calcGoldBuyCount(item.skeltonref.itemToppingDataRef.PriceGold, StatusAccessor.Status.MyStatus.Gold, initialBuyCount());
				dialogObject.GetComponent<GlobalDialogDetailSozai>().BuyCount = buyCount;
				refreshBuyCount();
			}else{
				dialogObject.GetComponent<GlobalDialogDetailSozai>().refreshBuyCountCoin();
			}
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			isNowOpenDialog = true;
			GameObject clone3 = (Instantiate(Resources.Load("GlobalDialogDetailSozai") ) )as GameObject;
			dialogObject = DialogManager.Instance.Show(null, clone3 , OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.SHOP_AND_SHIIRE;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSozai>().ndata = item.skeltonref.itemNoodleDataRef;
			if( item.skeltonref.itemNoodleDataRef.PriceType == GlobalDialogUtil.IS_GOLD ){
				buyCount =calcGoldBuyCount(item.skeltonref.itemNoodleDataRef.PriceGold, StatusAccessor.Status.MyStatus.Gold, initialBuyCount());
				dialogObject.GetComponent<GlobalDialogDetailSozai>().BuyCount =buyCount;
				refreshBuyCount();
			}else{
				dialogObject.GetComponent<GlobalDialogDetailSozai>().refreshBuyCountCoin();
			}
			break;
		case ItemStatus.ITEMTYPE.SOUPRECIPE:
			isNowOpenDialog = true;
			GameObject clone4 = Instantiate(Resources.Load("GlobalDialogDetailSoupRecepi")) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, clone4 , OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.SHOP_AND_SHIIRE;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().srdata = item.skeltonref.itemSoupRecepiDataRef;
			dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().isAlreadyHave = item.skeltonref.isAlreadyHave;
			break;
		case ItemStatus.ITEMTYPE.PARTTIMER:
			isNowOpenDialog = true;
			GameObject ptDialog = Instantiate(Resources.Load("GlobalDialogDetailPartTimer")) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, ptDialog , OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.SHOP_AND_SHIIRE;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailPartTimer>().pdata = item.skeltonref.itemLaborRef;
			dialogObject.GetComponent<GlobalDialogDetailPartTimer>().isAlreadyHave = item.skeltonref.isAlreadyHave;
			break;
		case ItemStatus.ITEMTYPE.AVATARPARTS:
			isNowOpenDialog = true;
			GameObject ptAvatarPartsDialog = Instantiate(Resources.Load("GlobalDialogDetailAvatarParts")) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, ptAvatarPartsDialog , OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.SHOP_AND_SHIIRE;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailAvatarParts>().avdata = item.skeltonref.itemAvatarPartsRef;
			dialogObject.GetComponent<GlobalDialogDetailAvatarParts>().isAlreadyHave = item.skeltonref.isAlreadyHave;
			break;
		}
	}

	/// <summary>
	/// Routes detail dialog buttons. CLOSE is ignored while a request runs, so the buy response
	/// still finds the dialog in dialogObject.
	/// </summary>
	public void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type)
	{
		Debug.Log("GlobalDialogButtonClicked:"+type);
		switch(type)
		{
			case GlobalDialogButton.ButtonType.BUY_GOLD:
				buyGold();
				break;
			case GlobalDialogButton.ButtonType.BUY_COIN:
				tryToBuyCoin();
				break;
			case GlobalDialogButton.ButtonType.INPUT_BUYCOUNT:
				V2Tutorial.Act("action_click_input_buy_num");
				inputBuyCount();
				break;
			case GlobalDialogButton.ButtonType.MAX_BUYCOUNT:
				maxBuyCount();
				break;
			case GlobalDialogButton.ButtonType.CLOSE:
				if(isNowAccessingAPI){
					return;
				}
					isNowOpenDialog = false;
				DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>());
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Uses the same three guards as ItemSelected.
	/// </summary>
	public void buttonClicked(RamenShopButtonSendToRoot.BUTTON_TYPE type){
		if(isNowOpenDialog){
			NetLog.Log.w("--isNowOpenDialog == true--");
			return;
		}
		if(DialogManager.Instance.IsShow){
			NetLog.Log.w("--DialogManager.Instance.IsShow--");
			return;
		}
		if(isNowAccessingAPI){
			NetLog.Log.w("--isNowAccessingAPI == true--");
			return;
		}
		switch(type)
		{
		case RamenShopButtonSendToRoot.BUTTON_TYPE.QUIT:
			Disabler.Hide();
			DialogDisabler.Hide();
			SoundManager.PlaySE("se6");
			// Reads the scene just below the top of the scene stack, so at least two scenes must
			// be on it. Coming from "SellingRamen", it pops everything and pushes "Main";
			// otherwise the shop scene removes itself.
			if(Loader.Instance.SceneStack[Loader.Instance.SceneStack.Count-2].name == "SellingRamen"){
				RamenPacket packetPOP_AND_PUSH = new RamenPacket("", null);
				packetPOP_AND_PUSH.SetValue("key_push_scene_name", "Main");
				Loader.Instance.PopAll(packetPOP_AND_PUSH);
			}else{
				((SceneController)RamenShopSceneController.instance).RemoveSelf((RamenPacket)null);
			}
			break;
		case RamenShopButtonSendToRoot.BUTTON_TYPE.OPEN_NOAH:
			SoundManager.PlaySE("se6");
			// Pushes the coin purchase scene on top of the shop.
			Loader.Instance.PushScene("BuyRacoin", new RamenPacket("", null));
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Sets the in-flight flag before sending and releases it on every early return. Toppings and
	/// noodles need a buyCount above 0. One-time items are skipped when the master data already
	/// says Have. The tutorial purchase action fires only after a request is sent.
	/// </summary>
	void buyGold(){
		if(isNowAccessingAPI){
			return;
		}
		// Positions the gold display before the response handler shows it.
		Gold.SetPos();
		isNowAccessingAPI = true;
		switch(_selecteditem.skeltonref.itemType){
		case ItemStatus.ITEMTYPE.TOPPING:
			if (buyCount <= 0) {
				isNowAccessingAPI = false;
				return;
			}
			APIToppingShopToppingBuy.Exec( this, _selecteditem.skeltonref.itemToppingDataRef.ItemId, StatusAccessor.Status.MyStatus.ShopID, (int)buyCount);
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			if (buyCount <= 0) {
				isNowAccessingAPI = false;
				return;
			}
			APINoodleShopNoodleBuy.Exec( this, StatusAccessor.Status.MyStatus.ShopID, _selecteditem.skeltonref.itemNoodleDataRef.ItemId, (int)buyCount);
			break;
		case ItemStatus.ITEMTYPE.SOUPRECIPE:
			if(_selecteditem.skeltonref.itemSoupRecepiDataRef.Have){
				isNowAccessingAPI = false;
				return;
			}
			APISouprecipeShopSoupRecipeBuy.Exec( this, _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemId, StatusAccessor.Status.MyStatus.ShopID );
			break;
		case ItemStatus.ITEMTYPE.PARTTIMER:
			if(_selecteditem.skeltonref.itemLaborRef.Have){
				isNowAccessingAPI = false;
				return;
			}
			APILaborShopLaborBuy.Exec( this, StatusAccessor.Status.MyStatus.ShopID, _selecteditem.skeltonref.itemLaborRef.ItemId );
			break;
		case ItemStatus.ITEMTYPE.AVATARPARTS:
			if(_selecteditem.skeltonref.itemAvatarPartsRef.Have){
				isNowAccessingAPI = false;
				return;
			}
			APIAvatarUserAvatarBuy.Exec( this, StatusAccessor.Status.MyStatus.ShopID, _selecteditem.skeltonref.itemAvatarPartsRef.ItemId );
			break;
		}
		V2Tutorial.Act("action_click_purchase");
	}
	/// <summary>
	/// Reads the name and coin price for the selected type, hides the detail dialog, and opens a
	/// payment confirmation. Its result goes to OnHidden. isNowOpenDialog stays true so the shop
	/// ignores taps meanwhile.
	/// </summary>
	void tryToBuyCoin(){
		string name = "";
		int price = 0;
		switch(_selecteditem.skeltonref.itemType){
		case ItemStatus.ITEMTYPE.TOPPING:
			name = _selecteditem.skeltonref.itemToppingDataRef.ItemName;
			price = _selecteditem.skeltonref.itemToppingDataRef.PriceCoin;
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			name = _selecteditem.skeltonref.itemNoodleDataRef.ItemName;
			price = _selecteditem.skeltonref.itemNoodleDataRef.PriceCoin;
			break;
		case ItemStatus.ITEMTYPE.SOUPRECIPE:
			name = _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemName;
			price = _selecteditem.skeltonref.itemSoupRecepiDataRef.PriceCoin;
			break;
		case ItemStatus.ITEMTYPE.PARTTIMER:
			name = _selecteditem.skeltonref.itemLaborRef.ItemName;
			price = _selecteditem.skeltonref.itemLaborRef.PriceCoin;
			break;
		case ItemStatus.ITEMTYPE.AVATARPARTS:
			name = _selecteditem.skeltonref.itemAvatarPartsRef.ItemName;
			price = _selecteditem.skeltonref.itemAvatarPartsRef.PriceCoin;
			break;
		}

		DialogManager.Instance.Hide(dialogObject.GetComponent<BaseDialog>(), new Hashtable());
		isNowOpenDialog = true;
		DialogPaymentConfirm.Show(name+buyWithCoinMessagePrefix, OnHidden, price, true);
	}

	/// <summary>
	/// An "OK" key in the hide data confirms and starts the coin payment. Anything else, including
	/// null data, reopens the detail dialog through ItemSelected after clearing the flag.
	/// </summary>
	void OnHidden(Component iSender, Hashtable aData) {
		if(aData != null && aData.ContainsKey("OK")){
			Gold.SetPos();
			buyCoin();
		}else{
			isNowOpenDialog = false;
			ItemSelected(_selecteditem);
		}
	}

	/// <summary>
	/// Coin purchases always buy quantity 1. The SKU is built from "type_normal", the category, the
	/// sub-category ("0" for labor), the item id and 0, and the response is handled by the
	/// APIPlatformSaPayment branch of APIEventHandler.
	/// </summary>
	void buyCoin(){
		if(isNowAccessingAPI){
			return;
		}
		isNowAccessingAPI = true;
		string payLoad = "";
		switch(_selecteditem.skeltonref.itemType){
		case ItemStatus.ITEMTYPE.TOPPING:
			payLoad = PaymentUtils.CreateSKUId("type_normal", _selecteditem.skeltonref.itemToppingDataRef.ItemCategory, _selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory, _selecteditem.skeltonref.itemToppingDataRef.ItemId, 0);
			APIPlatformSaPayment.Exec(this, payLoad, _selecteditem.skeltonref.itemToppingDataRef.ItemName, _selecteditem.skeltonref.itemToppingDataRef.PriceCoin, 1);
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			payLoad = PaymentUtils.CreateSKUId("type_normal", _selecteditem.skeltonref.itemNoodleDataRef.ItemCategory, _selecteditem.skeltonref.itemNoodleDataRef.ItemSubCategory, _selecteditem.skeltonref.itemNoodleDataRef.ItemId, 0);
			APIPlatformSaPayment.Exec(this, payLoad, _selecteditem.skeltonref.itemNoodleDataRef.ItemName, _selecteditem.skeltonref.itemNoodleDataRef.PriceCoin, 1);
			break;
		case ItemStatus.ITEMTYPE.SOUPRECIPE:
			payLoad = PaymentUtils.CreateSKUId("type_normal", _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemCategory, _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemSubCategory, _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemId, 0);
			APIPlatformSaPayment.Exec(this, payLoad, _selecteditem.skeltonref.itemSoupRecepiDataRef.ItemName, _selecteditem.skeltonref.itemSoupRecepiDataRef.PriceCoin, 1);
			break;
		case ItemStatus.ITEMTYPE.PARTTIMER:
			payLoad = PaymentUtils.CreateSKUId("type_normal", _selecteditem.skeltonref.itemLaborRef.ItemCategory, "0", _selecteditem.skeltonref.itemLaborRef.ItemId, 0);
			APIPlatformSaPayment.Exec(this, payLoad, _selecteditem.skeltonref.itemLaborRef.ItemName, _selecteditem.skeltonref.itemLaborRef.PriceCoin, 1);
			break;
		case ItemStatus.ITEMTYPE.AVATARPARTS:
			payLoad = PaymentUtils.CreateSKUId("type_normal", _selecteditem.skeltonref.itemAvatarPartsRef.ItemCategory, _selecteditem.skeltonref.itemAvatarPartsRef.ItemSubCategory, _selecteditem.skeltonref.itemAvatarPartsRef.ItemId, 0);
			APIPlatformSaPayment.Exec(this, payLoad, _selecteditem.skeltonref.itemAvatarPartsRef.ItemName, _selecteditem.skeltonref.itemAvatarPartsRef.PriceCoin, 1);
			break;
		}
	}

	/// <summary>
	/// Called by DialogManager when a shown dialog closes. It frees ItemSelected and buttonClicked
	/// to open the next dialog.
	/// </summary>
	public void OnClose(Component sender, Hashtable hash)
	{
		V2Tutorial.Act("action_close_dialog_shop_detail");
		isNowOpenDialog = false;
	}

	/// <summary>
	/// Rebuilds the grid clone, points selectedSkeltonList at the cached list for the type, reloads
	/// the grid and hides the transition. Avatar parts are chosen by loadingMidIndex; the midCat
	/// argument is not read. An index outside 1 to 8 keeps the previous list.
	/// </summary>
	void displayItem(ItemStatus.ITEMTYPE type, int midCat = 0){
		resetScrollPosition();
		RamenShopUIGridAdopter gadopt = itemDisplayGridCopied.GetComponent<RamenShopUIGridAdopter>();
		switch(type)
		{
		case ItemStatus.ITEMTYPE.SP_NEW:
			selectedSkeltonList = itemDataHolder.arrayNew;
			break;
		case ItemStatus.ITEMTYPE.TOPPING:
			selectedSkeltonList = itemDataHolder.array4;
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			selectedSkeltonList = itemDataHolder.array2;
			break;
		case ItemStatus.ITEMTYPE.SOUPRECIPE:
			selectedSkeltonList = itemDataHolder.array1;
			break;
		case ItemStatus.ITEMTYPE.PARTTIMER:
			selectedSkeltonList = itemDataHolder.array6;
			break;
		case ItemStatus.ITEMTYPE.AVATARPARTS:
			switch(loadingMidIndex){
				case 1:
				selectedSkeltonList = itemDataHolder.array7_1;
				break;
				case 2:
				selectedSkeltonList = itemDataHolder.array7_2;
				break;
				case 3:
				selectedSkeltonList = itemDataHolder.array7_3;
				break;
				case 4:
				selectedSkeltonList = itemDataHolder.array7_4;
				break;
				case 5:
				selectedSkeltonList = itemDataHolder.array7_5;
				break;
				case 6:
				selectedSkeltonList = itemDataHolder.array7_6;
				break;
				case 7:
				selectedSkeltonList = itemDataHolder.array7_7;
				break;
				case 8:
				selectedSkeltonList = itemDataHolder.array7_8;
				break;
			}
			break;
		default:
			break;
		}
		gadopt.ReloadItems();
		tryTransitionRemove();
	}

	void clearDisplayItem(){
	}

	/// <summary>
	/// Puts every child of the grid clone back at z 0 while keeping its x and y.
	/// </summary>
	void resetZposOfItems(){
		GameObject o;
		float x;
		float y;
		int count = itemDisplayGridCopied.transform.childCount;
		for(int i = 0; i < count; i++){
			o = itemDisplayGridCopied.transform.GetChild(i).gameObject;
			x = o.transform.localPosition.x;
			y = o.transform.localPosition.y;
			itemDisplayGridCopied.transform.GetChild(i).gameObject.transform.localPosition = new Vector3(x, y, 0);  // return to normalpos
		}
	}

	public RamenShopItemDataHolder itemDataHolder
	{
		get { return _itemDataHolder; }
		set { _itemDataHolder = value; }
	}

	/// <summary>
	/// Drops the whole cache and refetches the last big tab, restoring the tips visibility and
	/// avatar sub-tabs to match. For tabs other than 5 the sub-index passed is 1, which
	/// challengeGetAPI only reads for tab 5.
	/// </summary>
	public void reloadScroll(){
		_itemDataHolder = new RamenShopItemDataHolder();
		if(lastBigCategoryIndex == 0){
			tryDispTipsAndNoahbutton(true);
		}else{
			tryDispTipsAndNoahbutton(false);
		}
		if(lastBigCategoryIndex == 5){
			midAvatarpartsTab.show();
			midAvatarpartsTab.dispTab(midAvatarpartsTab.selectedIndex);
			challengeGetAPI(lastBigCategoryIndex, midAvatarpartsTab.selectedIndex); 
		}else{
			midAvatarpartsTab.hide();
			challengeGetAPI(lastBigCategoryIndex, 1);
		}
	}
}
