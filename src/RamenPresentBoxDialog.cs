/*
 * Runs the present-box dialog. It fetches the user's present list, shows it in a grid through
 * RamenPresentBoxUIGridAdapter, and turns a tap or the bulk-receive button into a receive request.
 * Every server call passes this object as its handler, so APIEventHandler branches on the sender's
 * type to carry each flow on: it updates status and missions, opens result dialogs, and chains
 * further requests. The flags isNowAccessingAPI and isNowOpenDialog hold back taps and buttons
 * while a request or result dialog is pending. initialize2 must run first because it creates the
 * item holder the other methods read; OnDestroy resets the tab, the flags and the holder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Implements the API callback interface so each request below can name this dialog as its
/// receiver.
/// </summary>
public class RamenPresentBoxDialog : BaseDialog , IGlobalDialogMessageReceive , APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// Public because the grid adapter reads dispMode to choose its row source and row count.
	/// </summary>
	public enum DISP_MODE {
		USER_PRESENT,
		DAREKANI_PRESENT
	}
	/// <summary>
	/// Chosen by callers of displayItem, which maps it onto the matching DISP_MODE before reloading
	/// the grid.
	/// </summary>
	private enum PRESENT_TYPE {
		NORMAL,
		DAREKANI
	}

	/// <summary>
	/// Set by the first Awake only; the adapter and the scene controller reach the dialog through
	/// this.
	/// </summary>
	private static RamenPresentBoxDialog _instance;
	/// <summary>
	/// challengeGetAPI does nothing until this is set, either by OnLogin or by initialize2.
	/// </summary>
	private bool  loginReady;
	/// <summary>
	/// Set before each request and cleared at the top of APIEventHandler, so only the callback
	/// reopens input.
	/// </summary>
	private bool  isNowAccessingAPI;
	/// <summary>
	/// Set when a result dialog opens and cleared by OnClose; ItemSelected and buttonClicked return
	/// early while it is true.
	/// </summary>
	private bool  isNowOpenDialog;
	/// <summary>
	/// When true, tryTransitionRemove leaves the transition showing.
	/// </summary>
	private bool isTransitionRemoved = false;
	
	public GameObject dialogAttachTarget;
	/// <summary>
	/// Most recent dialog shown via DialogManager; the thanks-sent branch hides it before opening
	/// the second bottle dialog.
	/// </summary>
	GameObject		dialogObject;	
	public UIGrid		itemDisplayGrid;
	public GameObject	matomeReceiveButton;
	public GameObject	matomeReceiveButtonDisable;

	private RamenPresentBoxItemDataHolder _itemDataHolder = null;
	private RamenPresentBoxItem _selecteditem = null;

	/// <summary>
	/// Entries sent in the last receive request, in the same order as the UGIds sent, so response
	/// item i belongs to entry i.
	/// </summary>
	private List< RamenPresentBoxPresentBoxItemSkelton >	skeltonsToDelete = null;
	/// <summary>
	/// Receive-response items flagged new whose TypeId is not "99".
	/// </summary>
	public List< RamenPresentBoxNewItemSkelton >	skeltonsOfNewIteminDialog =  null;
	/// <summary>
	/// Item from the last bottle response, kept so openDarepreDialog2 can show it again after
	/// thanks are sent.
	/// </summary>
	public RamenPresentBoxNewItemSkelton darekaniItemSkelton = null;
	/// <summary>
	/// Tallies of the last receive response: TypeId 0 counts as a message, TypeId 99 amounts are
	/// summed by ItemId, and every other type counts as an item.
	/// </summary>
	public int		gotMessageCount = 0;
	public int		gotItemCount = 0;
	public int		gotTotalKinka = 0;
	public int		gotTotalMeiseiPoint = 0;
	public int		gotTotalRaCoin = 0;

	public UILabel	labelItemCount;
	/// <summary>
	/// Appended to the count label in bottle mode.
	/// </summary>
	public string	itemUnitStrng = "";

	public DISP_MODE dispMode = DISP_MODE.USER_PRESENT;

	public RamenShopCategoryTab	bigCatTab;

	public Badge badge;

	/// <summary>
	/// Set to 1 for a single tap or to the sent count for bulk receive, then subtracted from
	/// PresentBoxCount once the receive succeeds.
	/// </summary>
	int presentCountToSubtract;

	public void Awake()
	{
		// A later instance never replaces the first one.
		if( _instance == null )
		{
			_instance = this;
		}
	}

	private void Start()
	{
		// The badge shows ItemBoxNum, the bottle count, not PresentBoxCount.
		dispBadgeCount(StatusAccessor.Status.MyStatus.ItemBoxNum);
	}

	private void initialize()
	{
		// OnLogin below is the handler registered under this name.
		NotificationCenter.DefaultCenter.AddObserver( this , "OnLogin" );
	}

	public void OnLogin(NotificationCenter.Notification notification)
	{
		loginReady = true;
		// Marked busy before the request so tabs and taps wait for the list callback.
		isNowAccessingAPI = true;
		APIPresentGetUserPresentList.Exec( this );

	}
	
	public override void Show(GameObject parent)
	{
		base.Show( parent );
		initialize2();
	}

	public static RamenPresentBoxDialog instance
	{
		get { return _instance; }
	}

	void Update()
	{
	}

	public void initialize2()
	{
		// A fresh holder is needed because getNormalPlesentList appends to arrayNormal and would
		// otherwise duplicate entries.
		_itemDataHolder = new RamenPresentBoxItemDataHolder();
		dispBadgeCount(StatusAccessor.Status.MyStatus.ItemBoxNum);

		loginReady = true;
		isNowAccessingAPI = true;
		// Both paths end in a list request: when the notification call is available its callback
		// stores the count and chains the list fetch; otherwise the count from the last
		// notification response is copied now.
		if(APIOperationGetNotification.Callable==true){
			APIOperationGetNotification.Exec( this , false );
		}else{
			getUserPresentCount();
			APIPresentGetUserPresentList.Exec( this );
		}
	}

	public void OnDestroy()
	{
		isTransitionRemoved = false;
		
		// Returns the tabs to index 0, the normal-present list, for the next opening.
		bigCatTab.selectedIndex = 0;
		bigCatTab.dispTab( 0 );
		isNowAccessingAPI = false;
		isNowOpenDialog = false;
		// Destroys the item views of the old holder before replacing it, so the adapter then sees
		// an empty list.
		if( _itemDataHolder != null )
		{
			_itemDataHolder.destroyPresentBoxItem();
		}
		_itemDataHolder = new RamenPresentBoxItemDataHolder();
		skeltonsToDelete = null;
		skeltonsOfNewIteminDialog = null;
		_selecteditem = null;
	}

	private void dispBadgeCount(int n)
	{
		if (badge != null)
		{
			badge.Show (n);
		}
	}
	private void subtractPresentCount( int n )
	{
		StatusAccessor.Status.MyStatus.PresentBoxCount = StatusAccessor.Status.MyStatus.PresentBoxCount - n;
	}
	private void setPresentCount( int n )
	{
		StatusAccessor.Status.MyStatus.PresentBoxCount = n;
	}

	/// <summary>
	/// Called at the end of every displayItem.
	/// </summary>
	private void tryTransitionRemove()
	{
		if( isTransitionRemoved )
		{
			return;
		}
		Transition.Hide();
	}

	/// <summary>
	/// Single callback for every request started here. It clears the overlay and busy flag first,
	/// then stops on result codes SpAPILists marks black. Otherwise it runs each branch whose type
	/// matches the sender; branches returning early on a nonzero ResultCode also skip
	/// MainUI.UpdateBadges at the end.
	/// </summary>
	public void APIEventHandler(APIBase iSender,bool iSuccess)
	{
		Disabler.Hide();
		isNowAccessingAPI = false;
		
		if( SpAPILists.isBlack( iSender.ResultCode ) )
			return;

		gotMessageCount = 0;
		gotItemCount = 0;
		gotTotalKinka = 0;
		gotTotalRaCoin = 0;

		// Raised when a received type is shown by the current scene, so one broadcast follows the
		// whole loop.
		bool statusBarReseter = false;

		if( iSender is APIPresentGetUserPresentList )
		{
			getNormalPlesentList(iSender);
		}

		if( iSender is APIOperationGetNotification )
		{
			getUserPresentCount();
			// The busy flag was cleared above, so it is set again for the chained list request.
			isNowAccessingAPI = true;
			APIPresentGetUserPresentList.Exec(this);
		}

		// Thanks were accepted: hide the first bottle dialog with result OK, then show the second
		// one.
		if (iSender is APIBottleSendThanks)
		{
			if(iSender.ResultCode!=0)
				return;
			
			
			var argDic = new Hashtable();
			argDic.Add( "result" , "OK" );
			DialogManager.Instance.Hide( dialogObject.GetComponent<BaseDialog>() , argDic );  
			openDarepreDialog2();
		}


		if( iSender is APIPresentReceiveUserPresents )
		{
			if(iSender.ResultCode!=0)
				return;

			if( iSender.Success == false )
			{
				return;
			}
			
			// Rebuilt for every response so only this receive's new items are listed.
			skeltonsOfNewIteminDialog = new List< RamenPresentBoxNewItemSkelton >();

			gotMessageCount = 0;

			// Response items line up with skeltonsToDelete by index; for a bulk receive of three
			// entries, response item 1's RespCode is written to skeltonsToDelete[1].
			for( int i = 0 ; i < APIPresentReceiveUserPresents.PresentCount ; i++ )
			{
				var onePresentItem = APIPresentReceiveUserPresents.PresentItems[i];
				var oneSkeltonItem = new RamenPresentBoxNewItemSkelton();
				
				var itemAbstract = new RamenPresentBoxAbstractItem();
				itemAbstract.initWithReceiveUserPresent(onePresentItem);
				itemAbstract.Count = onePresentItem.ItemNum;
				itemAbstract.IsFirst = onePresentItem.IsNewItem;
				oneSkeltonItem.ABItemRef = itemAbstract;

				// New items with TypeId "99" are counted below but not listed as new.
				if(itemAbstract.IsFirst==true && onePresentItem.TypeId != "99")
					skeltonsOfNewIteminDialog.Add(oneSkeltonItem);

				
				// Status and missions are updated for every returned item, new or not.
				gotItem( itemAbstract.CategoryId , itemAbstract.SubCategoryId , itemAbstract.ItemId , itemAbstract.Count , itemAbstract.IsFirst );

				if( int.Parse(onePresentItem.TypeId) == 0 )
				{
					gotMessageCount++;
				}
				else if( int.Parse(onePresentItem.TypeId) == 99 )
				{
					if( int.Parse(onePresentItem.ItemId) == 1 ) // kinka
					{
						gotTotalKinka += onePresentItem.ItemNum;
					}
					else if( int.Parse(onePresentItem.ItemId) == 2 ) // meisei
					{
						gotTotalMeiseiPoint += onePresentItem.ItemNum;
					}
					else if( int.Parse(onePresentItem.ItemId) == 3 ) // raC			
					{
						gotTotalRaCoin += onePresentItem.ItemNum;
					}
				}else{
					gotItemCount++;
				}
				
				skeltonsToDelete[i].respCode = onePresentItem.RespCode;


				// Types 2 to 4 matter in the editor, shop, gacha, inventory and collection scenes,
				// type 1 in fewer scenes, type 6 in labor scenes and type 7 in Locker; only then
				// is the scene told to refresh.
				if(onePresentItem.TypeId=="4"||onePresentItem.TypeId=="3"||onePresentItem.TypeId=="2")
				{
					if(Loader.Instance.CurrentScene.name == "RamenEditor")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "RamenEditorMotenashi")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "RamenEditorDemae")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "BossDetail")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "MakeSoup")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "RamenGacha")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "RamenShop")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "RamenInventory")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "RamenZukan")
					{
						statusBarReseter = true;
					}
				}
				else if(onePresentItem.TypeId=="1") {
					if(Loader.Instance.CurrentScene.name == "MakeSoup")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "RamenInventory")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "RamenZukan")
					{
						statusBarReseter = true;
					}
				}
				else if (onePresentItem.TypeId == "6") {
					if(Loader.Instance.CurrentScene.name == "LaborEdit")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "LaborEditWorker")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "LaborInfo")
					{
						statusBarReseter = true;
					}
					else if(Loader.Instance.CurrentScene.name == "DeliveryLaborSelect")
					{
						statusBarReseter = true;
					}
				}
				else if (onePresentItem.TypeId == "7") {
					if(Loader.Instance.CurrentScene.name == "Locker")
					{
						statusBarReseter = true;
					}
				}
				
			}

			if(statusBarReseter == true)
			{
				// DontRequireReceiver lets objects without a PresentBoxReceived method ignore the
				// broadcast without error.
				Loader.Instance.CurrentScene.BroadcastMessage("PresentBoxReceived",SendMessageOptions.DontRequireReceiver);
			}

			isNowOpenDialog = true;
			var obj = Instantiate(Resources.Load("DialogPresentBoxReceivePresent")) as GameObject;
			
			dialogObject = DialogManager.Instance.Show( null , obj, new DialogManager.DialogManagerDelegate(OnClose) ,0 , true );
			// Routes the result dialog's button events back to GlobalDialogButtonClicked here.
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			DialogPresentBoxReceivePresent presentDialog = dialogObject.GetComponent<DialogPresentBoxReceivePresent>();
		
			presentDialog.layoutType = DialogPresentBoxReceivePresent.LAYOUT_TYPE.NORMAL;
		
			// Only entries whose RespCode is 0 leave the list; the others stay until the list is
			// replaced below.
			for( int i = 0 ; i < skeltonsToDelete.Count ; i++ )
			{
				if( skeltonsToDelete[i].respCode == 0 )
				{
					itemDataHolder.arrayNormal.Remove( skeltonsToDelete[i] );
				}
			}
			clearDisplayItem();
			// After a bulk receive of 5 entries, a PresentBoxCount of 12 becomes 7.
			subtractPresentCount( presentCountToSubtract );

			
			// The list is emptied and marked stale, so challengeGetAPI(0) fetches it again; this
			// works because the busy flag was cleared at the top.
			itemDataHolder.arrayNormal = new List< RamenPresentBoxPresentBoxItemSkelton >();
			itemDataHolder.isGetNormal = false;
			challengeGetAPI( 0 );
			
		}
		
		if( iSender is APIBottleReceiveItem )
		{
			if(iSender.ResultCode!=0)
				return;
			

			// One bottle is consumed per receive, and the bottle view is redrawn with the new
			// count.
			StatusAccessor.Status.MyStatus.ItemBoxNum -= 1;
			clearDisplayItem();
			displayItem( PRESENT_TYPE.DAREKANI );
			
			// Builds the displayed item from the static fields of the last bottle response.
			var oneSkeltonItem = new RamenPresentBoxNewItemSkelton();
			
			var itemAbstract = new RamenPresentBoxAbstractItem();
			itemAbstract.initWithReceiveBottle();
			itemAbstract.FromNickName = APIBottleReceiveItem.NickName;
			itemAbstract.FromUserID = APIBottleReceiveItem.SenderMUId;
			itemAbstract.FromRID = APIBottleReceiveItem.SenderRId;
			itemAbstract.Count = APIBottleReceiveItem.Num;
			itemAbstract.IsFirst = APIBottleReceiveItem.IsNew;
			oneSkeltonItem.ABItemRef = itemAbstract;
			
			darekaniItemSkelton = oneSkeltonItem;
			
			gotItem( itemAbstract.CategoryId , itemAbstract.SubCategoryId , itemAbstract.ItemId , itemAbstract.Count , itemAbstract.IsFirst );

			openDarepreDialog1( oneSkeltonItem );
		}

		MainUI.UpdateBadges();
	}
	/// <summary>
	/// Built lazily on first use and shared by all instances; it maps a category id to the mission
	/// callback index.
	/// </summary>
	private static Dictionary<string, int> categoryHandlers;
	private void gotItem( string cat , string subcat , string itemid , int itemcount , bool isfirst )
	{
		// Status is updated first, even when cat is null.
		StatusAccessor.Status.MyStatus.GotItem( cat , subcat , itemid , itemcount , isfirst ,true );

		if( cat == null )
		{
			return;
		}

		if(categoryHandlers==null){
			categoryHandlers = new Dictionary<string,int>(3);
			categoryHandlers.Add("1",0);
			categoryHandlers.Add("2",1);
			categoryHandlers.Add("4",2);
		}

		int handlerIndex;
		// Only categories 1, 2 and 4 reach Mission; for example cat "2" maps to index 1 and calls
		// GotNoodle. Other categories stop here.
		if(categoryHandlers.TryGetValue(cat,out handlerIndex)){
			switch(handlerIndex){
			case 0:
				Mission.Instance.GotSoupRecipe(itemid, isfirst);
				break;
			case 1:
				Mission.Instance.GotNoodle(itemid, isfirst);
				break;
			case 2:
				Mission.Instance.GotTopping(itemid, isfirst);
				break;
			}
		}
	}


	/// <summary>
	/// Shows the first bottle dialog for the received item, with OnClose clearing the open-dialog
	/// flag.
	/// </summary>
	private void openDarepreDialog1(RamenPresentBoxNewItemSkelton oneSkeltonofBottleItem )
	{
		isNowOpenDialog = true;
		var obj = Instantiate(Resources.Load("DialogPresentBoxReceiveDarepure1")) as GameObject;

		dialogObject = DialogManager.Instance.Show( null , obj, new DialogManager.DialogManagerDelegate(OnClose) ,0 , true );

		var dare = dialogObject.GetComponent<DialogPresentBoxReceiveDarepure1>();
		dare.disp( oneSkeltonofBottleItem );
	}
	/// <summary>
	/// Sends thanks for BottleItemId from the last bottle response; its callback leads to
	/// openDarepreDialog2.
	/// </summary>
	public void chaallengeOrei()
	{
		APIBottleSendThanks.Exec( this , APIBottleReceiveItem.BottleItemId );
	}

	/// <summary>
	/// Shows the second bottle dialog using the item stored by the bottle branch.
	/// </summary>
	private void openDarepreDialog2()
	{
		isNowOpenDialog = true;
		var obj = Instantiate(Resources.Load("DialogPresentBoxReceiveDarepure2")) as GameObject;
		
		dialogObject = DialogManager.Instance.Show( null , obj, new DialogManager.DialogManagerDelegate(OnClose) ,0 , true );
		
		var dare = dialogObject.GetComponent<DialogPresentBoxReceiveDarepure2>();
		dare.disp( darekaniItemSkelton );
	}
	
	/// <summary>
	/// Clears every dialog first, and passes Main as the handler so the shop response is not routed
	/// to this dialog.
	/// </summary>
	public void challengeGotoSendersShop( string rId ) 
	{

		DialogManager.Instance.Clear();		
		APIOperationGetFriendShopDirect.Exec( Loader.Instance.Main.GetComponent<Main>() , rId , "1" , string.Empty );
	}

	/// <summary>
	/// Lets taps and buttons work again once any result dialog closes.
	/// </summary>
	public void OnClose( UnityEngine.Component sender, System.Collections.Hashtable hash )
	{
		isNowOpenDialog = false;
	}

	/// <summary>
	/// Copies the count from the last notification response.
	/// </summary>
	private void getUserPresentCount()
	{
		StatusAccessor.Status.MyStatus.PresentBoxCount = APIOperationGetNotification.PresentBoxCount;
	}
	
	/// <summary>
	/// Marks the list cached only when ResultCode is 0, but appends the returned entries either
	/// way, then shows the normal view.
	/// </summary>
	private void getNormalPlesentList( APIBase iSender )
	{

		if(iSender.ResultCode==0){
			itemDataHolder.isGetNormal = true;
			
		}
		
		
		for( int i = 0 ; i < APIPresentGetUserPresentList.PresentItems.Length ; i++ )
		{
			var oneNormalPresent = APIPresentGetUserPresentList.PresentItems[i];
			Debug.Log( "Itemname:" + oneNormalPresent.ItemName + "(" + oneNormalPresent.NickName + ")" );
			var skelton = new RamenPresentBoxPresentBoxItemSkelton();
			skelton.NormalPresentRef = oneNormalPresent;
			skelton.hasNormalPresentRef = true;
			itemDataHolder.arrayNormal.Add( skelton );
		}	
		
		displayItem( PRESENT_TYPE.NORMAL );
	}
	
	/// <summary>
	/// Checks that the master data holds the present's item for its type. Type 3 is looked up as a
	/// soup recipe under category 1, the same as type 1. Type 6 also needs LaborAbility. Type 8 is
	/// searched in ShopTemplateRightsList by ItemId, and any other type passes.
	/// </summary>
	private bool isValidItem( RamenPresentBoxPresentBoxItemSkelton skeltonRef )
	{
		if( skeltonRef.NormalPresentRef.TypeId == "1" )
		{
			ItemSoupRecipe si = StatusAccessor.Status.GetItemInDictionary< ItemSoupRecipe >( "1" , skeltonRef.NormalPresentRef.ItemId );
			if( si == null )
			{
				return false;
			}
			return true;
		}
		else if( skeltonRef.NormalPresentRef.TypeId == "2" )
		{
			ItemNoodle si = StatusAccessor.Status.GetItemInDictionary< ItemNoodle >( "2" , skeltonRef.NormalPresentRef.ItemId );
			if( si == null )
			{
				return false;
			}
			return true;
		}
		else if( skeltonRef.NormalPresentRef.TypeId == "3" )
		{
			ItemSoupRecipe si = StatusAccessor.Status.GetItemInDictionary< ItemSoupRecipe >( "1" , skeltonRef.NormalPresentRef.ItemId );
			if( si == null )
			{
				return false;
			}
			return true;
		}
		else if( skeltonRef.NormalPresentRef.TypeId == "4" )
		{
			ItemTopping si = StatusAccessor.Status.GetItemInDictionary< ItemTopping >( "4" , skeltonRef.NormalPresentRef.ItemId );
			if( si == null )
			{
				return false;
			}
			return true;
		}
		else if( skeltonRef.NormalPresentRef.TypeId == "6" )
		{
			ItemLabor si = StatusAccessor.Status.GetItemInDictionary< ItemLabor >( "6" , skeltonRef.NormalPresentRef.ItemId );
			if( si == null )
			{
				return false;
			}

			if(si.LaborAbility == null)
			{
				return false;
			}
			return true;
		}
		else if( skeltonRef.NormalPresentRef.TypeId == "7" )
		{
			ItemAvatar si = StatusAccessor.Status.GetItemInDictionary< ItemAvatar >( "7" , skeltonRef.NormalPresentRef.ItemId );
			if( si == null )
			{
				return false;
			}
			return true;
		}
		else if( skeltonRef.NormalPresentRef.TypeId == "8" )
		{
			ItemShopTemplateRights si = StatusAccessor.Status.Master.ShopTemplateRightsList.Find(
				(item)=>
				{
					return ( item.ItemId == skeltonRef.NormalPresentRef.ItemId );
				});
			
			if( si == null )
			{
				return false;
			}
			return true;
		}
		
		return true;
	}

	/// <summary>
	/// Counts entries among the first 100 of the list, skipping TypeId "0" unless
	/// includeJustMessage is set; 120 entries with 10 messages among the first 100 give 90.
	/// </summary>
	private int getReceivableItemCount( bool includeJustMessage = false )
	{
		int maxITEM_NUMBER_PER_PAGE = 100;
		var cnt = 0;
		var cntmax = maxITEM_NUMBER_PER_PAGE;
		if( itemDataHolder.arrayNormal.Count < cntmax )
		{
			cntmax = itemDataHolder.arrayNormal.Count;
		}
		
		for( int i = 0 ; i < cntmax ; i++ )
		{
			var skeltonRef = itemDataHolder.arrayNormal[i];
			
			if( skeltonRef.NormalPresentRef.TypeId== "0" && includeJustMessage == false )
			{
				continue;
			}
			cnt++;
		}
		return cnt;
	}

	private void displayItem( PRESENT_TYPE type )
	{
		RamenPresentBoxUIGridAdapter adapter = itemDisplayGrid.GetComponent< RamenPresentBoxUIGridAdapter >();
		switch( type )
		{
		case PRESENT_TYPE.NORMAL:
			
			dispMode = DISP_MODE.USER_PRESENT;
			
			// The total is never shown below the number held: a list of 8 with a count of 5 raises
			// the count and shows "8/8", while a list of 3 with a count of 10 shows "3/10".
			if( StatusAccessor.Status.MyStatus.PresentBoxCount < itemDataHolder.arrayNormal.Count )
			{
				StatusAccessor.Status.MyStatus.PresentBoxCount = itemDataHolder.arrayNormal.Count;
				labelItemCount.text = itemDataHolder.arrayNormal.Count.ToString() + "/" + itemDataHolder.arrayNormal.Count.ToString();
			}
			else
			{
				labelItemCount.text = itemDataHolder.arrayNormal.Count.ToString() + "/" + StatusAccessor.Status.MyStatus.PresentBoxCount.ToString();
			}
			
			// Bulk receive is offered only when at least one non-message entry is among the first
			// 100.
			if( getReceivableItemCount() > 0 )
			{
				matomeReceiveButton.SetActive( true );
				matomeReceiveButtonDisable.SetActive( false );
			}
			else
			{
				matomeReceiveButton.SetActive( false );
				matomeReceiveButtonDisable.SetActive( true );
			}
			
			break;
			
		case PRESENT_TYPE.DAREKANI:
			dispMode = DISP_MODE.DAREKANI_PRESENT;
			
			labelItemCount.text = StatusAccessor.Status.MyStatus.ItemBoxNum.ToString() + itemUnitStrng;
			dispBadgeCount(StatusAccessor.Status.MyStatus.ItemBoxNum);
			
			// Bulk receive does not apply to bottles, so both button variants are hidden.
			matomeReceiveButton.SetActive( false );
			matomeReceiveButtonDisable.SetActive( false );
			
			break;
		}
		
		// The adapter reads dispMode and the list set above, so it must reload after them.
		adapter.ReloadItems();
		
		// Restores the scroll panel's position and clip for the list, overriding the values
		// clearDisplayItem set.
		var panel =  itemDisplayGrid.gameObject.transform.parent.gameObject.GetComponent< UIPanel >();
		panel.transform.localPosition = new Vector3(
			panel.transform.localPosition.x,
			185f,
			panel.transform.localPosition.z
			);
		panel.clipRange = new Vector4( 0.0f , -330.0f , 800f , 660f );
	
		tryTransitionRemove();
	}
	
	/// <summary>
	/// Ignored while a dialog is open or a request is pending. A row backed by a normal present is
	/// received alone by its UGId; any other row starts a bottle receive.
	/// </summary>
	public void ItemSelected( RamenPresentBoxItem item )
	{
		if( isNowOpenDialog )
		{
			return;
		}
		
		if( isNowAccessingAPI )
			return;
		
		isNowAccessingAPI = true;
		
		_selecteditem = item;
		
		if( _selecteditem.skeltonRef.hasNormalPresentRef )
		{
			// A one-entry list keeps the index match with the one-item response.
			skeltonsToDelete = new List< RamenPresentBoxPresentBoxItemSkelton >();
			skeltonsToDelete.Add( _selecteditem.skeltonRef );
			string[] ugids = new string[ 1 ];
			ugids[ 0 ] = _selecteditem.skeltonRef.NormalPresentRef.UGId;
			
			if( _selecteditem.skeltonRef.NormalPresentRef.TypeId == "0" )
			{
				presentCountToSubtract = 1;
			}
			else
			{
				presentCountToSubtract = 1;
			}
			
			Disabler.Show(true,true);
			APIPresentReceiveUserPresents.Exec( this , ugids );
		}
		else
		{
			Disabler.Show(true,true);
			APIBottleReceiveItem.Exec( this );
			
		}
	}
	

	/// <summary>
	/// Collects the non-message entries among the first 100 and receives them in one request,
	/// returning without a request when there are none.
	/// </summary>
	private void matomeReceiveNormalPresent()
	{
		int maxITEM_NUMBER_PER_PAGE = 100;
		var cnt = 0;
		var cntmax = maxITEM_NUMBER_PER_PAGE;
		if( itemDataHolder.arrayNormal.Count < cntmax )
		{
			cntmax = itemDataHolder.arrayNormal.Count;
		}
		
		
		// UGIds and skeltonsToDelete are filled in the same order, which the response branch
		// relies on.
		var ugids = new string[ cntmax ];
		skeltonsToDelete = new List< RamenPresentBoxPresentBoxItemSkelton >();
		
		for( int i = 0 ; i < cntmax ; i++ )
		{
			var skeltonRef = itemDataHolder.arrayNormal[i];
			
			if( skeltonRef.NormalPresentRef.TypeId== "0" )
			{
				continue;
			}
			
			skeltonsToDelete.Add( skeltonRef );
			ugids[ cnt ] = skeltonRef.NormalPresentRef.UGId;
			cnt++;
		}
		
		if( cnt <= 0 )
		{
			return;
		}
		V2Tutorial.Act("action_click_receive_all_present");
		isNowAccessingAPI = true;
		presentCountToSubtract = cnt;
		Disabler.Show(true,true);
		APIPresentReceiveUserPresents.Exec( this , ugids );
	}
	
	/// <summary>
	/// Only big tabs are handled: index 0 is the normal list and 1 is the bottle view.
	/// </summary>
	public void tabClicked( RamenShopCategoryTab.TAB_KIND kind , int idx )
	{
		switch( kind )
		{
		case RamenShopCategoryTab.TAB_KIND.BIG:
			challengeGetAPI( idx );
			break;
		}
	}
	
	/// <summary>
	/// Ignored before login or while a request is pending. Index 0 fetches the list only when it is
	/// not cached yet.
	/// </summary>
	private void challengeGetAPI( int bcidx )
	{
		if( loginReady == false )
		{
			return;
		}
		
		if( isNowAccessingAPI )
		{
			return;
		}
		clearDisplayItem();
		switch( bcidx )
		{
		case 0:
			if( itemDataHolder.isGetNormal == false )
			{
				isNowAccessingAPI = true;
				APIPresentGetUserPresentList.Exec( this );
			}
			else
			{
				displayItem( PRESENT_TYPE.NORMAL );
			}
			break;
		case 1:
			displayItem( PRESENT_TYPE.DAREKANI );
			break;
		}
	}
	
	/// <summary>
	/// Same input gate as ItemSelected; QUIT plays a sound and removes the scene through its
	/// controller.
	/// </summary>
	public void buttonClicked( RamenPresentBoxButtonSendToRoot.BUTTON_TYPE type )
	{
		if( isNowOpenDialog )
		{
			return;
		}
		if( isNowAccessingAPI )
		{
			return;
		}
		
		switch( type )
		{
		case RamenPresentBoxButtonSendToRoot.BUTTON_TYPE.QUIT:
			SoundManager.PlaySE("se6");
			RamenPresentBoxSceneController.instance.RemoveSelf();
			break;
		case RamenPresentBoxButtonSendToRoot.BUTTON_TYPE.MATOME_RECEIVE:
			matomeReceiveNormalPresent();
			break;
		}
	}
	public void GlobalDialogButtonClicked( GameObject senderObject , GlobalDialogButton.ButtonType type )
	{
	}

	/// <summary>
	/// Resets the scroll panel and grid to the top before the view is rebuilt.
	/// </summary>
	private void clearDisplayItem()
	{
		var oldpanel =  itemDisplayGrid.gameObject.transform.parent.gameObject.GetComponent< UIPanel >();
		oldpanel.clipRange = new Vector4( 0.0f , -325.0f , 720f , 650f );
		oldpanel.transform.localPosition = new Vector3( 0f , 170f , 0f );
		itemDisplayGrid.transform.localPosition = new Vector3( 0f , 0f , 0f );
	}
	
	/// <summary>
	/// Sets each grid child's z to 0 and keeps its x and y.
	/// </summary>
	private void resetZposOfItems()
	{
		var cn = itemDisplayGrid.transform.childCount;
		
		for( int i = 0 ; i < cn ; i++ )
		{
			var pos = itemDisplayGrid.transform.GetChild( i ).gameObject.transform.localPosition;
			itemDisplayGrid.transform.GetChild( i ).gameObject.transform.localPosition = 
				new Vector3( pos.x , pos.y , 0 );
		}
	}

	/// <summary>
	/// The grid adapter reads arrayNormal through this property.
	/// </summary>
	public RamenPresentBoxItemDataHolder itemDataHolder
	{ 
		get { return _itemDataHolder; }
		set { _itemDataHolder = value; }
	}

	/// <summary>
	/// Reports the tutorial event, then hides this dialog.
	/// </summary>
	public void OnCloseDialog()
	{
		V2Tutorial.Act("action_closescene_presentbox");
		DialogManager.Instance.Hide(this, null);
	}
}
