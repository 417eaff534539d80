/*
 * Runs the gacha screen. It asks the server for the gacha list, filters and groups the entries for
 * the selected tab, and stacks banners and draw rows in a scrolling panel. It also takes a draw
 * through a gold, item or coin payment. Every server reply comes back through APIEventHandler,
 * which dispatches on the sender's type. After a draw, bonus or payment reply, it usually requests
 * the list again with the relayout flag, so the screen is rebuilt and the animation dialog opens.
 * The result dialogs then call back through GlobalDialogButtonClicked, which steps the index
 * fields through the drawn items and bonus items. isNowAccessingAPI and isNowOpenDialog block user
 * input while a request or a dialog is pending.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Every Exec call here passes this object as its callback target, and the dialogs it opens get it
/// as their messageReceiver, so both kinds of reply arrive back on this class.
/// </summary>
public class RamenGachaRoot : MonoBehaviour, IGlobalDialogMessageReceive, APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// A per-item count record. itemCountList is rebuilt empty at each makeGachaList2 and is
	/// written only through hasCountListSetCount.
	/// </summary>
	public class ItemCount
	{
		public string ItemID;
		public int hasCount;
	}
	private const int FIRST_TIME_GACHA_ID_OFFSET = 1000;
	public const string GACHAGROUP_NOT_FOUND = "not found";
    /// <summary>
    /// Only the first Awake assigns this. Later instances leave it pointing at the first one.
    /// </summary>
    public static RamenGachaRoot instance;

    /// <summary>
    /// Both payment confirm dialogs append this after the gacha caption, not before it.
    /// </summary>
    public  String buyWithCoinMessagePrefix = string.Empty;
    public bool CanUseGachaPrizeDetail = true;
    /// <summary>
    /// prizeListButtonClicked sets this to the tapped row's GachaId.
    /// </summary>
    public string gachaIDforPrizeList = string.Empty;
    /// <summary>
    /// Stays -1 until the first selection. After a successful draw, APIEventHandler reads it to
    /// pick the local deduction: 0 subtracts Gold, while 6 and 9 lower the stored item count.
    /// </summary>
    private  int lastSelectedPointType = -1;

    private RamenGachaItemDataHolder _itemDataHolder;
	public GameObject dialogAttachTarget;
	private GameObject dialogObject;
	public UIGrid itemDisplayGrid;
	public UIPanel itemScrollPanel;
	public ScrollItemObjectPool itemObjectPool;
	public ScrollItemObjectPool bannerObjectPool;
	public ScrollItemObjectPool concBannerObjectPool;
	public GameObject gachaBannerObject;
    public GameObject gachaItemObject;
    public bool isNowAccessingAPI;
	public bool isNowOpenDialog;
	private bool isTransitionRemoved;
	private string drawGachaID;
	/// <summary>
	/// Index into getGacha2GachaItems for the result dialog now on screen. displayFirstgetItem
	/// resets it and NEXT_GET_ITEM advances it.
	/// </summary>
	private int drawGachaIndex;
	/// <summary>
	/// itemSelected sets this from the selected way's BonusGachaId. A successful coin payment then
	/// overwrites it with the payment OrderId, and that value decides whether a bonus request
	/// follows.
	/// </summary>
	private string drawOmakeGachaID;
	/// <summary>
	/// Index shared by both bonus arrays in displayNextOmakeItem.
	/// </summary>
	private int drawOmakeGachaIndex;
	private RamenGachaGachaItem _selectedItem;
	private ItemGacha2.ItemGacha2Way _selectedGacha2way;
	/// <summary>
	/// These three result arrays are reset to empty at the start of draw and payment handling. A
	/// failed reply therefore leaves no earlier results for the dialogs to show.
	/// </summary>
	private APIGacha2DrawGacha.GachaItem[] getGacha2GachaItems;
	private APIGacha2DrawGacha.BonusItem[] getGacha2BonusItems;
	private APIBonusGetBonus.BonusItem[] getBonusBonusItems;
	private List<RamenGachaGachaItemSkelton> filteredGachaItems;
	/// <summary>
	/// Holds one row per GroupId for the current tab, in list order. makeGachaList2 builds it and
	/// displayItem2 and refreshLastselectedgachaway read it.
	/// </summary>
	private List<ItemGacha2> filteredGacha2Items;
	public UILabel labelGachaInfo;
	/// <summary>
	/// While this is true, APIEventHandler ignores every reply before touching any state.
	/// </summary>
	public bool clearedFLG;
	/// <summary>
	/// The way used by the last selection. ONE_MORE_GACHA swaps it for the matching way from the
	/// rebuilt list before selecting again.
	/// </summary>
	private ItemGacha2.ItemGacha2Way lastselectedgachaway;
	public GameObject bottomBillboard;
	/// <summary>
	/// The placed objects in top-to-bottom order. clearDisplayItem destroys them, and
	/// repositionGachaItems stacks them again in this order.
	/// </summary>
	public List<GameObject> puttingVerticalObjects;
	/// <summary>
	/// The tab arrays are indexed 0 to 3 in step with tabNowSelectedIndex. Index 3 is the special
	/// tab, which is hidden when no special gacha exists.
	/// </summary>
	public GameObject[] tabObjects;
	public GameObject[] NewIconObjects;
	public string[] tabOffSpriteNames;
	public string[] tabOnSpriteNames;
	public int[] tabOffDepth;
	public int[] tabOnDepth;
	private bool firstDisplaying;
	/// <summary>
	/// Starts at -2 so that no real index matches it. makeGachaList2 filters on this value plus
	/// one, so index 3 gives 4, which means special entries.
	/// </summary>
	private int tabNowSelectedIndex = -2;
	private float scrollpos = -854f;
	public List<RamenGachaRoot.ItemCount> itemCountList;
	/// <summary>
	/// APIEventHandler reads this to decide whether a list reply also opens the animation dialog.
	/// </summary>
	private bool isGettingGachalistForRelayout;
	/// <summary>
	/// reloadScroll sets this and the next list reply clears it. That reply is rebuilt and shown
	/// without the animation dialog.
	/// </summary>
	private bool isGettingGachalistForGotPresentList;
	/// <summary>
	/// viewBonusList records this GachaId, and it is handed to the bonus content dialog when the
	/// bonus list arrives.
	/// </summary>
	private string bonusCheckingGachaID;
    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
	/// <summary>
	/// Replaces the data holder. It then takes the scroll panel from the grid's parent, overriding
	/// any inspector value, and removes the panel's design-time children.
	/// </summary>
	private void Start()
	{
		this._itemDataHolder = new RamenGachaItemDataHolder();
		this.itemScrollPanel = this.itemDisplayGrid.transform.parent.gameObject.GetComponent<UIPanel>();
		SGUtils.DestroyChildren(this.itemScrollPanel.gameObject);
	}
	public void OnDestroy()
	{
		this.isTransitionRemoved = false;
		if (this._itemDataHolder != null)
		{
		}
		this.isNowAccessingAPI = false;
		this.isNowOpenDialog = false;
	}
	/// <summary>
	/// Starts the screen. firstDisplaying makes the first list reply pick the opening tab. The
	/// request is not a relayout, so the reply builds and lays out the list but opens no animation
	/// dialog.
	/// </summary>
	public void initialize2()
	{
		this.firstDisplaying = true;
		this._itemDataHolder = new RamenGachaItemDataHolder();
		this.isNowAccessingAPI = false;
		this.challengeGetGachaListAPI(false);
		if (this.labelGachaInfo != null)
		{
			// The server-provided info text is cut to 40 characters, with "…" as the suffix.
			string text = SGUtils.GetTrimmingText(StatusAccessor.Status.ServerStatus.GetString("gacha_info", string.Empty), 40, "…");
			this.labelGachaInfo.text = text;
		}
	}
	/// <summary>
	/// Does nothing while a request is in flight. The relayout flag is stored before Exec so that
	/// the reply handler knows whether to open the animation dialog.
	/// </summary>
	private void challengeGetGachaListAPI(bool isForRelayout = false)
	{
		if (this.isNowAccessingAPI)
		{
			return;
		}
		this.isGettingGachalistForRelayout = isForRelayout;
		APIGacha2GetGachaList.Exec(this, 1, "0");
	}
	/// <summary>
	/// Hides the screen transition unless isTransitionRemoved is set.
	/// </summary>
	private void tryTransitionRemove()
	{
		if (this.isTransitionRemoved)
		{
			return;
		}
		Transition.Hide(0L);
	}
	/// <summary>
	/// The single callback for every request. Blacklisted result codes and clearedFLG stop it
	/// before any state changes. Otherwise it hides the disabler, turns the main UI buttons back on
	/// and clears isNowAccessingAPI before dispatching. Because the flag is cleared first, the
	/// follow-up list requests below pass challengeGetGachaListAPI's in-flight guard.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (SpAPILists.isBlack(iSender.ResultCode))
		{
			return;
		}
		if (this.clearedFLG)
		{
			return;
		}
		Disabler.Hide();
		Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = true;
		this.isNowAccessingAPI = false;
		if (iSender is APIGacha2GetGachaList)
		{
			// A failed list reply only removes the transition. The previous layout and filtered
			// rows stay as they were.
			if (iSender.ResultCode != 0 || !iSuccess)
			{
				this.tryTransitionRemove();
				return;
			}
			if (this.isGettingGachalistForGotPresentList)
			{
				// The flag is cleared first so that later list replies fall back to the relayout
				// check.
				this.isGettingGachalistForGotPresentList = false;
				this.getGacha2ListHandler((APIGacha2GetGachaList)iSender);
				this.displayItem2();
			}
			else
			{
				// The relayout flag comes from challengeGetGachaListAPI(true), which runs after a
				// draw, bonus or payment reply. Here the list is rebuilt and then the animation
				// dialog opens; its SKIP_ANIMATION button leads on to the result dialogs.
				if (this.isGettingGachalistForRelayout)
				{
					this.getGacha2ListHandler((APIGacha2GetGachaList)iSender);
					this.displayItem2();
					this.dispAnimationDialog();
				}
				else
				{
					// A plain reply, such as the first one from initialize2. getGacha2ListHandler
					// still builds and lays out the rows.
					this.getGacha2ListHandler((APIGacha2GetGachaList)iSender);
				}
			}
		}
		if (iSender is APIGacha2DrawGacha)
		{
			// The results are emptied before the result check, so on failure the arrays stay empty
			// and nothing else changes.
			this.getGacha2GachaItems = new APIGacha2DrawGacha.GachaItem[0];
			this.getGacha2BonusItems = new APIGacha2DrawGacha.BonusItem[0];
			this.getBonusBonusItems = new APIBonusGetBonus.BonusItem[0];
			if (iSender.ResultCode != 0 || !iSuccess)
			{
				return;
			}
			// From here the reply is applied in this order: report the mission, deduct the cost
			// locally, report each drawn and bonus item, raise the present box count, mark the
			// gacha as played, then request a relayout. Coin draws never pass through here; they
			// go through APIPlatformSaPayment instead.
			this.SendToMissionWhatPlayedGacha(this._selectedItem.itemgacha2ref);
			if (this.lastSelectedPointType == 0)
			{
				// The gold cost is applied on the client. For example, Gold 500 with Price 300
				// leaves 200.
				StatusAccessor.Status.MyStatus.Gold -= this.lastselectedgachaway.Price;
			}
			if (this.lastSelectedPointType == 6)
			{
				// The held count is read from the player's item list under category "4", and the
				// new value is stored in itemCountList. The ticket use is also reported to
				// Mission.
				string itemId = this.lastselectedgachaway.ItemId;
				int heldCount = this.hasCountListGetCount(itemId);
				int price = this.lastselectedgachaway.Price;
				this.hasCountListSetCount(itemId, heldCount - price);
				Mission.Instance.UsedGachaTicket(itemId);
			}
			if (this.lastSelectedPointType == 9)
			{
				// Same count update as type 6. In addition, the player's topping item is updated
				// through UseItem, using the sub category from the master ItemTopping entry. For
				// example, holding 5 with Price 2 passes 3.
				string itemId = this.lastselectedgachaway.ItemId;
				int heldCount = this.hasCountListGetCount(itemId);
				int price = this.lastselectedgachaway.Price;
				this.hasCountListSetCount(itemId, heldCount - price);
				string itemSubCategory = StatusAccessor.Status.Master.GetItem<ItemTopping>("4", this.lastselectedgachaway.ItemId).ItemSubCategory;
				StatusAccessor.Status.MyStatus.UseItem("4", itemSubCategory, itemId, heldCount - price, false);
			}
			Gold.ShowWithZOrder(-1200f, true);
			for (int i = 0; i < APIGacha2DrawGacha.GachaItems.Length; i++)
			{
				APIGacha2DrawGacha.GachaItem gachaItem = APIGacha2DrawGacha.GachaItems[i];
				this.challengeGotItem(gachaItem.TypeId, Mission.Instance.GetSubCategory(gachaItem.TypeId), gachaItem.ItemId, gachaItem.Num, gachaItem.IsFirst);
			}
			this.getGacha2GachaItems = APIGacha2DrawGacha.GachaItems;
			for (int i = 0; i < APIGacha2DrawGacha.BonusItems.Length; i++)
			{
				APIGacha2DrawGacha.BonusItem bonusItem = APIGacha2DrawGacha.BonusItems[i];
				this.challengeGotItem(bonusItem.BonusTypeId, Mission.Instance.GetSubCategory(bonusItem.BonusTypeId), bonusItem.BonusItemId, bonusItem.BonusNum, bonusItem.IsBonusFirst);
			}
			this.getGacha2BonusItems = APIGacha2DrawGacha.BonusItems;
			// Each drawn item and each bonus item adds one to the box. For example, 10 items and 1
			// bonus add 11.
			StatusAccessor.Status.MyStatus.PresentBoxCount += APIGacha2DrawGacha.GachaItems.Length + APIGacha2DrawGacha.BonusItems.Length;

            MainUI.UpdateBadges();

            StatusAccessor.Status.MyStatus.SetPlayedGacha(this._selectedItem.itemgacha2ref.GachaId);
            this.challengeGetGachaListAPI(true);
		}
		if (iSender is APIBonusGetBonus)
		{
			if (iSender.ResultCode != 0 || !iSuccess)
			{
				return;
			}
			// These bonus items feed the bonus dialogs; getGacha2BonusItems stays empty from the
			// payment reply that came before.
			this.getBonusBonusItems = APIBonusGetBonus.BonusItems;
			StatusAccessor.Status.MyStatus.PresentBoxCount += this.getBonusBonusItems.Length;

            MainUI.UpdateBadges();

            this.challengeGetGachaListAPI(true);
		}
		// The result of a coin draw. Each ResultData is mapped into a draw GachaItem, with OptFlg
		// used as IsFirst, so that the same result dialogs can show it. The coin price is deducted
		// locally.
		if (iSender is APIPlatformSaPayment)
		{
			this.getGacha2GachaItems = new APIGacha2DrawGacha.GachaItem[0];
			this.getGacha2BonusItems = new APIGacha2DrawGacha.BonusItem[0];
			this.getBonusBonusItems = new APIBonusGetBonus.BonusItem[0];
			Disabler.Hide();
			if (iSender.ResultCode != 0 || !iSuccess)
			{
				return;
			}
			this.SendToMissionWhatPlayedGacha(this._selectedItem.itemgacha2ref);
			StatusAccessor.Status.MyStatus.Coin -= this.lastselectedgachaway.Price;
			Gold.ShowWithZOrder(-1200f, false);
			StatusAccessor.Status.MyStatus.SetPlayedGacha(this._selectedItem.itemgacha2ref.GachaId);
			// The array is sized to the payment results, so an empty ResultDatas leaves no items
			// for displayNextgetItem.
			this.getGacha2GachaItems = new APIGacha2DrawGacha.GachaItem[APIPlatformSaPayment.ResultDatas.Length];
			for (int i = 0; i < APIPlatformSaPayment.ResultDatas.Length; i++)
			{
				APIPlatformSaPayment.ResultData resultData = APIPlatformSaPayment.ResultDatas[i];
				this.getGacha2GachaItems[i] = new APIGacha2DrawGacha.GachaItem
				{
					TypeId = resultData.TypeId,
					ItemId = resultData.ItemId,
					Num = resultData.Num,
					IsFirst = resultData.OptFlg
				};
				this.challengeGotItem(this.getGacha2GachaItems[i].TypeId, Mission.Instance.GetSubCategory(this.getGacha2GachaItems[i].ItemId), this.getGacha2GachaItems[i].ItemId, this.getGacha2GachaItems[i].Num, this.getGacha2GachaItems[i].IsFirst);
			}
			StatusAccessor.Status.MyStatus.PresentBoxCount += APIPlatformSaPayment.ResultDatas.Length;

            MainUI.UpdateBadges();

            this.drawOmakeGachaID = APIPlatformSaPayment.OrderId;
			// A non-empty OrderId other than "0" starts a bonus request, and the relayout waits
			// for that reply; otherwise the relayout is requested straight away.
			if (this.drawOmakeGachaID != "0" && this.drawOmakeGachaID != string.Empty)
			{
				// Setting the flag blocks buttons and item selection until the bonus reply
				// arrives.
				this.isNowAccessingAPI = true;
				APIBonusGetBonus.Exec(this, this.drawOmakeGachaID);
			}
			else
			{
				this.challengeGetGachaListAPI(true);
			}
		}
		// The bonus list reply is not checked for a result code. It opens the content dialog with
		// whatever APIBonusGetBonusList.BonusItems holds.
		if (iSender is APIBonusGetBonusList)
		{
			for (int i = 0; i < APIBonusGetBonusList.BonusItems.Length; i++)
			{
				MonoBehaviour.print("GETBONUSLIST/GACHA/" + APIBonusGetBonusList.BonusItems[i].ItemId);
			}
			this.dispOmakeGachaContentDialog();
		}
	}
	private void SendToMissionWhatPlayedGacha(ItemGacha2 ingacha2)
	{
		// Passes the gacha id and its DrawItemCount to Mission.
		Mission.Instance.PlayedGacha(ingacha2.GachaId, ingacha2.DrawItemCount);
	}
	/// <summary>
	/// Reports a received item to Mission by category. "4" is reported as a topping, "2" as a
	/// noodle and "1" as a soup recipe, each with the first-time flag. Other category values reach
	/// no Mission call.
	/// </summary>
	private void challengeGotItem(string catid, string subid, string itemid, int itemcount, bool isfirst)
	{
		if (catid == "4")
		{
			bool flag = true;
			UserItemTopping item = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>(itemid);
			if (item == null)
			{
				flag = false;
			}
			else
			{
				if (item.HasCount == -1)
				{
					flag = false;
				}
			}
			Mission.Instance.GotTopping(itemid, isfirst);
		}
		if (catid == "2")
		{
			bool flag = true;
			UserItemNoodle item = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemNoodle>(itemid);
			if (item == null)
			{
				flag = false;
			}
			else
			{
				if (item.HasCount == -1)
				{
					flag = false;
				}
			}
			Mission.Instance.GotNoodle(itemid, isfirst);
		}
		if (catid == "3")
		{
			bool flag = true;
			UserItemSoup item = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoup>(itemid);
			if (item == null)
			{
				flag = false;
			}
			else
			{
				if (item.HasCount == -1)
				{
					flag = false;
				}
			}
		}
		if (catid == "1")
		{
			Mission.Instance.GotSoupRecipe(itemid, isfirst);
		}
	}
	/// <summary>
	/// Scans for the first record with the same ItemID, overwrites its count and returns. When
	/// there is no match a new record is appended, so as long as only this method adds records,
	/// each id appears once. For example, setting "a" to 3 twice leaves one record with 3.
	/// </summary>
	public void hasCountListSetCount(string initemid, int incount)
	{
		using (List<RamenGachaRoot.ItemCount>.Enumerator enumerator = this.itemCountList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				RamenGachaRoot.ItemCount itemCount = enumerator.Current;
				if (itemCount.ItemID == initemid)
				{
					itemCount.hasCount = incount;
					return;
				}
			}
		}
		RamenGachaRoot.ItemCount item = new RamenGachaRoot.ItemCount
		{
			ItemID = initemid,
			hasCount = incount
		};
		this.itemCountList.Add(item);
	}
	public int hasCountListGetCount(string initemid)
	{
		// Reads the live count from the player's item list under category "4", not from
		// itemCountList. Values written by hasCountListSetCount are therefore not what this
		// returns.
		return StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", initemid, -1);
	}
	private void getGachaListHandler(APIBase iSender)
	{
		if (iSender.ResultCode == 0)
		{
			this.itemDataHolder.isGet = true;
		}
	}
	/// <summary>
	/// Marks the holder as fetched on result 0. On the first reply it picks the opening tab before
	/// building, because makeGachaList2 filters on the selected tab index.
	/// </summary>
	private void getGacha2ListHandler(APIGacha2GetGachaList iGacha2Sender)
	{
		if (iGacha2Sender.ResultCode == 0)
		{
			this.itemDataHolder.isGet = true;
		}
		if (this.firstDisplaying)
		{
			this.firstDisplaying = false;
			this.setFirstSelectingTab();
		}
		this.makeGachaList2();
		this.displayItem2();
	}
	private void setFirstSelectingTab()
	{
		// Setting -1 makes sure the following tabGachaTypeClicked(0) is not skipped as the same
		// tab, so all tabs get painted once before the scan.
		this.tabNowSelectedIndex = -1;
		this.tabGachaTypeClicked(0, true);
		bool isNewShugyou = false;
		bool isNewGuest = false;
		bool isNewTeiban = false;
		bool isNewSpecial = false;
		for (int i = 0; i < APIGacha2GetGachaList.GachaItems.Length; i++)
		{
			APIGacha2GetGachaList.GachaItem gachaItem = APIGacha2GetGachaList.GachaItems[i];
			MonoBehaviour.print(gachaItem.Caption);
			int minLevel = gachaItem.MinLevel;
			int maxLevel = gachaItem.MaxLevel;
			MonoBehaviour.print(minLevel.ToString() + "<- " + StatusAccessor.Status.MyStatus.Level + " ->" + maxLevel.ToString());
			// Both values are milliseconds relative to the server time of the last reply.
			// sinceBegin is positive once the period has started.
			long sinceBegin = APIBase.LastReceivedTime - gachaItem.PeriodBegin;
			long sinceEnd = APIBase.LastReceivedTime - gachaItem.PeriodEnd;
			MonoBehaviour.print(sinceBegin.ToString() + "<-  ->" + sinceEnd.ToString());
			// An entry counts as new if it started within gacha_new_ttl hours (3600000 ms per
			// hour). For example, a ttl of 24 allows 86,400,000 ms. With the default of 0 the
			// range is empty, so no new icons appear.
			if (sinceBegin >= 0L && sinceBegin < 3600000 * (long)StatusAccessor.Status.ServerStatus.GetInt("gacha_new_ttl", 0))
			{
				// A level bound of 0 means there is no bound on that side.
				if (minLevel == 0 || StatusAccessor.Status.MyStatus.Level >= minLevel)
				{
					if (maxLevel == 0 || StatusAccessor.Status.MyStatus.Level <= maxLevel)
					{
						if (gachaItem.IsSpecial)
						{
							isNewSpecial = true;
						}
						// TabName 1 to 3 lights tabs 0 to 2. IsSpecial is checked separately, so
						// an entry can mark both its own tab and the special tab.
						switch (gachaItem.TabName)
						{
						case 1:
							isNewShugyou = true;
							break;
						case 2:
							isNewGuest = true;
							break;
						case 3:
							isNewTeiban = true;
							break;
						}
					}
				}
			}
		}
		// NewIconObjects must hold at least four entries, in tab order.
		this.NewIconObjects[0].SetActive(isNewShugyou);
		this.NewIconObjects[1].SetActive(isNewGuest);
		this.NewIconObjects[2].SetActive(isNewTeiban);
		this.NewIconObjects[3].SetActive(isNewSpecial);
		// Players below syugyo_min_level (default 10) always open on tab 2. Otherwise the order is
		// special, then 0, 1, 2, and tab 0 when nothing is new.
		if (StatusAccessor.Status.MyStatus.Level < (long)StatusAccessor.Status.ServerStatus.GetInt("syugyo_min_level", 10))
		{
			MonoBehaviour.print("-> isNewTEIBAN");
			this.tabGachaTypeClicked(2, false);
		}
		else
		{
			if (isNewSpecial)
			{
				MonoBehaviour.print("-> isNewSPECIAL");
				this.tabGachaTypeClicked(3, false);
			}
			else
			{
				if (isNewShugyou)
				{
					MonoBehaviour.print("-> isNewSHUGYOU");
					this.tabGachaTypeClicked(0, false);
				}
				else
				{
					if (isNewGuest)
					{
						MonoBehaviour.print("-> isNewGUEST");
						this.tabGachaTypeClicked(1, false);
					}
					else
					{
						if (isNewTeiban)
						{
							MonoBehaviour.print("-> isNewTEIBAN");
							this.tabGachaTypeClicked(2, false);
						}
						else
						{
							MonoBehaviour.print("-> default");
							this.tabGachaTypeClicked(0, false);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Finds the first list entry with the way's GachaId. The way is drawable only when that
	/// entry's Status is 0, and an unknown id counts as not drawable. The result dialogs use this
	/// to decide whether to offer ONE_MORE_GACHA.
	/// </summary>
	public bool isGachaWayDrawable(ItemGacha2.ItemGacha2Way gway)
	{
		for (int i = 0; i < APIGacha2GetGachaList.GachaItems.Length; i++)
		{
			if (APIGacha2GetGachaList.GachaItems[i].GachaId == gway.GachaId)
			{
				if (APIGacha2GetGachaList.GachaItems[i].Status == 0)
				{
					return true;
				}
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// Rebuilds filteredGacha2Items from the last list reply for the selected tab. Entries outside
	/// the level bounds are skipped. Tab value 4 takes every IsSpecial entry, and tabs 1 to 3 take
	/// entries with a matching TabName.
	/// </summary>
	private void makeGachaList2()
	{
		this.itemCountList = new List<RamenGachaRoot.ItemCount>();
		int tabName = this.tabNowSelectedIndex + 1;
		MonoBehaviour.print("makeGachaList2:" + tabName.ToString());
		int level = (int)StatusAccessor.Status.MyStatus.Level;
		long adjustedTime = 0L;
		// The day number since the epoch, from server-adjusted milliseconds. For example,
		// 172,800,000 ms gives 2.
		long dayFromEpoc = (APIBase.GetEpochMillsAdjustServer() + adjustedTime) / 86400000L;
		int seed = (int)dayFromEpoc;
		// The seed is global, so later UnityEngine.Random calls anywhere follow the same sequence
		// for the whole day until something reseeds them.
		UnityEngine.Random.seed = seed;
		this.filteredGacha2Items = new List<ItemGacha2>();
		for (int i = 0; i < APIGacha2GetGachaList.GachaItems.Length; i++)
		{
			ItemGacha2 itemGacha = new ItemGacha2(APIGacha2GetGachaList.GachaItems[i]);
			MonoBehaviour.print(string.Concat(new object[]
			{
				"check:",
				itemGacha.Caption,
				"(",
				itemGacha.TabName,
				")"
			}));
			bool flag = true;
			// Entries below MinLevel or above MaxLevel are only printed and not added. A bound of
			// 0 is ignored.
			if (itemGacha.MinLevel != 0 && level < itemGacha.MinLevel)
			{
				MonoBehaviour.print("MinLevel");
			}
			else
			{
				if (itemGacha.MaxLevel != 0 && level > itemGacha.MaxLevel)
				{
					MonoBehaviour.print("MaxLevel");
				}
				else
				{
					if (tabName == 4)
					{
						if (!itemGacha.IsSpecial)
						{
							continue;
						}
					}
					else
					{
						if (itemGacha.TabName != tabName)
						{
							continue;
						}
					}
					MonoBehaviour.print("added:" + itemGacha.Caption);
					// The first entry of each GroupId becomes the row. Later entries with the same
					// GroupId only add their ways to that row. For example, two entries in group
					// "g" with 2 ways each give one row, which gains the second entry's 2 ways.
					ItemGacha2 groupRow = null;
					for (int j = 0; j < this.filteredGacha2Items.Count; j++)
					{
						if (this.filteredGacha2Items[j].GroupId == itemGacha.GroupId)
						{
							groupRow = this.filteredGacha2Items[j];
							break;
						}
					}
					if (groupRow == null)
					{
						this.filteredGacha2Items.Add(itemGacha);
					}
					else
					{
						for (int j = 0; j < itemGacha.WayNum; j++)
						{
							groupRow.addWay(APIGacha2GetGachaList.GachaItems[i].WayItems[j], APIGacha2GetGachaList.GachaItems[i]);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Stacks rows inside the scroll panel in this order: concentration banners, then top banners,
	/// then draw rows, then the billboard. offsetY is the running offset, grown by each row's
	/// reported height.
	/// </summary>
	private void displayItem2()
	{
		this.clearDisplayItem();
		// The panel is moved back to its start position and clipped to 720 by 851 before anything
		// is placed, so every row is positioned from the same origin.
		this.itemScrollPanel.transform.localPosition = new Vector3(0f, -854f, 0f);
		this.itemScrollPanel.clipRange = new Vector4(0f, 0f, 720f, 851f);
		this.puttingVerticalObjects = new List<GameObject>();
		Vector4 clipRange = this.itemScrollPanel.clipRange;
		// Starting points taken from the clip size. With 720 by 851, left is -360 and top is
		// 425.5.
		float left = clipRange.z / 2f * -1f;
		float top = this.itemScrollPanel.clipRange.w / 2f * 1f;
		float offsetY = 0f;
		// The pools are sized from the data holder's count and the number of top banners.
		this.itemObjectPool.reserveObject(this.itemDataHolder.array.Count);
		this.bannerObjectPool.reserveObject(APIUtilsGetBannerList.BannerTops.Length);
		bool dispMawasuButton = false;
		MonoBehaviour.print("APIGacha2GetGachaList.ConcNum:" + APIGacha2GetGachaList.ConcNum);
		MonoBehaviour.print("APIGacha2GetGachaList.ConcItems:" + APIGacha2GetGachaList.ConcItems.Length);
		// The loop runs ConcNum times, so ConcItems must hold at least that many entries.
		for (int i = 0; i < APIGacha2GetGachaList.ConcNum; i++)
		{
			APIGacha2GetGachaList.ConcItem concItem = APIGacha2GetGachaList.ConcItems[i];
			MonoBehaviour.print("APIGacha2GetGachaList.ConcItem:" + concItem.ConcId);
			long sinceConcBegin = APIBase.LastReceivedTime - concItem.ConcBeginDate;
			long sinceConcEnd = APIBase.LastReceivedTime - concItem.ConcEndData;
			// A concentration banner shows while the server time lies between its begin and end
			// dates, both ends included.
			if (sinceConcBegin >= 0L && sinceConcEnd <= 0L)
			{
				GameObject concBannerObject = this.concBannerObjectPool.getInstantiatedObject();
				concBannerObject.SetActive(true);
				concBannerObject.transform.parent = this.itemScrollPanel.transform;
				concBannerObject.transform.localScale = new Vector3(1f, 1f, 1f);
				concBannerObject.transform.localPosition = new Vector3(left, top + offsetY, 0f);
				RamenGachaGachaConcBanner concBanner = concBannerObject.GetComponent<RamenGachaGachaConcBanner>();
				this.puttingVerticalObjects.Add(concBannerObject);
				offsetY += concBanner.disp(concItem);
			}
		}
		int level = (int)StatusAccessor.Status.MyStatus.Level;
		// With no top banners at all, the draw rows get the button.
		if (APIUtilsGetBannerList.BannerTops.Length == 0)
		{
			dispMawasuButton = true;
		}
		for (int i = 0; i < APIUtilsGetBannerList.BannerTops.Length; i++)
		{
			APIUtilsGetBannerList.Banner banner = APIUtilsGetBannerList.BannerTops[i];
			// A banner whose Opt carries a level range is skipped for players outside it.
			if (BannerController.HasRange(banner.Opt))
			{
				int minLevel = BannerController.MinLevel(banner.Opt);
				int maxLevel = BannerController.MaxLevel(banner.Opt);
				if (level < minLevel || level > maxLevel)
				{
					continue;
				}
			}
			GameObject bannerObject = this.bannerObjectPool.getInstantiatedObject();
			bannerObject.SetActive(true);
			bannerObject.transform.parent = this.itemScrollPanel.transform;
			bannerObject.transform.localScale = new Vector3(1f, 1f, 1f);
			bannerObject.transform.localPosition = new Vector3(left, top + offsetY, 0f);
			RamenGachaGachaBanner gachaBanner = bannerObject.GetComponent<RamenGachaGachaBanner>();
			this.puttingVerticalObjects.Add(bannerObject);
			offsetY += gachaBanner.disp(banner);
		}
		// dispMawasuButton ends up true when there are no top banners or when any banner height
		// was placed. It is passed to every draw row.
		if (offsetY > 0f)
		{
			dispMawasuButton = true;
		}
		for (int i = 0; i < this.filteredGacha2Items.Count; i++)
		{
			GameObject itemObject = this.itemObjectPool.getInstantiatedObject();
			itemObject.SetActive(true);
			itemObject.transform.parent = this.itemScrollPanel.transform;
			itemObject.transform.localScale = new Vector3(1f, 1f, 1f);
			itemObject.transform.localPosition = new Vector3(left, top + offsetY, 0f);
			RamenGachaGachaItem gachaItem = itemObject.GetComponent<RamenGachaGachaItem>();
			if (gachaItem != null)
			{
				gachaItem.itemgacha2ref = this.filteredGacha2Items[i];
			}
			this.puttingVerticalObjects.Add(itemObject);
			offsetY += gachaItem.disp2(dispMawasuButton, true, true);
		}
		// Every child's z is set to 0 before the billboard is added, so only the billboard keeps
		// -30.
		this.resetZposOfItems();
		GameObject billboard = UnityEngine.Object.Instantiate(this.bottomBillboard) as GameObject;
		billboard.transform.parent = this.itemScrollPanel.transform;
		billboard.transform.localScale = new Vector3(1f, 1f, 1f);
		billboard.transform.localPosition = new Vector3(left, top + offsetY, -30f);
		// The billboard texture loads asynchronously. OnBillboardLoaded positions it when it
		// arrives.
		TextureLoader.LoadTexture(billboard, URLs.ResURL + "imagedata/info/gachakokuchi.png", new TextureLoader.OnTextrueLoadedDelegate(this.OnBillboardLoaded), 1, true);
		this.puttingVerticalObjects.Add(billboard);
		// The transition is removed only after the layout is complete.
		this.tryTransitionRemove();
		UIDraggablePanel draggablePanel = this.itemScrollPanel.GetComponent<UIDraggablePanel>();
		if (draggablePanel != null)
		{
			// Momentum is cleared so a fresh layout does not keep scrolling from an earlier drag.
			draggablePanel.currentMomentum = Vector3.zero;
			draggablePanel.UpdateScrollbars(true);
		}
	}
	public void ConcBannerTapped(APIGacha2GetGachaList.ConcItem citem)
	{
		// ConcId is parsed with int.Parse, which throws if the id is not an integer.
		StatusAccessor.Status.MyStatus.SelectedConcentrationEventId = int.Parse(citem.ConcId);
		Loader.Instance.PushScene("Concentration", new RamenPacket(string.Empty, null));
	}
	private void relayoutGachaList(APIGacha2GetGachaList iGacha2Sender)
	{
	}
	/// <summary>
	/// Stacks the placed objects again in list order. Each one is laid out again and the offset
	/// grows by its posBufferY. Objects without RamenGachaItemBaseClass are logged and do not move
	/// the offset.
	/// </summary>
	public void repositionGachaItems()
	{
		Vector4 clipRange = this.itemScrollPanel.clipRange;
		float left = clipRange.z / 2f * -1f;
		float top = this.itemScrollPanel.clipRange.w / 2f * 1f;
		float offsetY = 0f;
		using (List<GameObject>.Enumerator enumerator = this.puttingVerticalObjects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject placedObject = enumerator.Current;
				RamenGachaItemBaseClass item = placedObject.GetComponent<RamenGachaItemBaseClass>();
				if (item == null)
				{
					NetLog.Log.w(new object[]
					{
						"RamenGachaItemBaseClass item == null"
					});
				}
				else
				{
					item.transform.localPosition = new Vector3(left, top + offsetY, -30f);
					item.reLayout();
					offsetY += item.posBufferY;
				}
			}
		}
	}
	public void OnBillboardLoaded(bool succeed, UnityEngine.Object obj)
	{
		GameObject textureObject = (GameObject)obj;
		// The loaded texture object is placed at a fixed local position, whatever the load result.
		textureObject.transform.localPosition = new Vector3(360f, -150f, -30f);
	}
	/// <summary>
	/// Destroys the tracked objects, then any other children left under the panel, and resets the
	/// drag position so the next layout starts at the top.
	/// </summary>
	private void clearDisplayItem()
	{
		MonoBehaviour.print("clearDisplayItem");
		for (int i = 0; i < this.puttingVerticalObjects.Count; i++)
		{
			GameObject placedObject = this.puttingVerticalObjects[i];
			MonoBehaviour.print(placedObject.name);
			UnityEngine.Object.Destroy(placedObject);
		}
		this.puttingVerticalObjects = new List<GameObject>();
		SGUtils.DestroyChildren(this.itemScrollPanel.gameObject);
		UIDraggablePanel draggablePanel = this.itemScrollPanel.GetComponent<UIDraggablePanel>();
		if (draggablePanel != null)
		{
			draggablePanel.ResetPosition();
		}
	}
	private void resetZposOfItems()
	{
		int childCount = this.itemScrollPanel.transform.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Vector3 vector = this.itemScrollPanel.transform.GetChild(i).gameObject.transform.localPosition;
			this.itemScrollPanel.transform.GetChild(i).gameObject.transform.localPosition = new Vector3(vector.x, vector.y, 0f);
		}
	}
	/// <summary>
	/// Empties the description label of each active child that carries a RamenGachaGachaItem. QUIT
	/// calls this before the scene is removed.
	/// </summary>
	private void clearGachaDescription()
	{
		for (int i = 0; i < this.itemScrollPanel.transform.childCount; i++)
		{
			GameObject child = this.itemScrollPanel.transform.GetChild(i).gameObject;
			if (child.activeSelf)
			{
				RamenGachaGachaItem gachaItem = child.GetComponent<RamenGachaGachaItem>();
				if (!(gachaItem == null))
				{
					child.GetComponent<RamenGachaGachaItem>().labelItemDescription.text = string.Empty;
				}
			}
		}
	}
	/// <summary>
	/// Ignored while a dialog is showing or a request is pending. The tab buttons rebuild from the
	/// last list reply without asking the server again.
	/// </summary>
	public void buttonClicked(RamenGachaButtonSendToRoot.BUTTON_TYPE type)
	{
		if (this.isNowOpenDialog || DialogManager.Instance.IsShow)
		{
			return;
		}
		if (this.isNowAccessingAPI)
		{
			return;
		}
		switch (type)
		{
		case RamenGachaButtonSendToRoot.BUTTON_TYPE.QUIT:
			SoundManager.PlaySE("se6");
			this.clearGachaDescription();
			RamenGachaSceneController.instance.RemoveSelf(null);
			return;
		case RamenGachaButtonSendToRoot.BUTTON_TYPE.OPEN_NOAH:
			SoundManager.PlaySE("se6");
			NetLog.Log.d(new object[]
			{
				"--open noah--"
			});
			Loader.Instance.PushScene("BuyRacoin", new RamenPacket(string.Empty, null));
			return;
		case RamenGachaButtonSendToRoot.BUTTON_TYPE.TAB_SHUGYOU:
			this.tabGachaTypeClicked(0, true);
			this.makeGachaList2();
			this.displayItem2();
			return;
		case RamenGachaButtonSendToRoot.BUTTON_TYPE.TAB_GUEST:
			this.tabGachaTypeClicked(1, true);
			this.makeGachaList2();
			this.displayItem2();
			return;
		case RamenGachaButtonSendToRoot.BUTTON_TYPE.TAB_TEIBAN:
			this.tabGachaTypeClicked(2, true);
			this.makeGachaList2();
			this.displayItem2();
			return;
		case RamenGachaButtonSendToRoot.BUTTON_TYPE.TAB_SPECIAL:
			this.tabGachaTypeClicked(3, true);
			this.makeGachaList2();
			this.displayItem2();
			return;
		default:
			return;
		}
	}
	/// <summary>
	/// Does nothing when n is already selected. Otherwise all four tabs are repainted. Tab 3 is
	/// hidden and left unpainted when the list has no special entry.
	/// </summary>
	private void tabGachaTypeClicked(int n, bool needLoad = true)
	{
		if (this.tabNowSelectedIndex != n)
		{
			this.tabNowSelectedIndex = n;
			for (int i = 0; i < 4; i++)
			{
				if (i == 3)
				{
					if (!this.isSPGachaExist())
					{
						this.tabObjects[3].SetActive(false);
						continue;
					}
					this.tabObjects[3].SetActive(true);
				}
				this.tabDispTabButton(i, i == n);
			}
		}
	}
	private void tabDispTabButton(int n, bool isOn)
	{
		GameObject tabObject = this.tabObjects[n];
		UISprite sprite = tabObject.GetComponent<UISprite>();
		if (isOn)
		{
			// The sprite name and depth come from parallel arrays indexed by tab, so all four
			// arrays must cover index n.
			sprite.spriteName = this.tabOnSpriteNames[n];
			sprite.depth = this.tabOnDepth[n];
			return;
		}
		sprite.spriteName = this.tabOffSpriteNames[n];
		sprite.depth = this.tabOffDepth[n];
	}
	private bool isSPGachaExist()
	{
		// Checks the raw list, ignoring level bounds and periods, so the special tab can show even
		// when its filtered list ends up empty.
		for (int i = 0; i < APIGacha2GetGachaList.GachaItems.Length; i++)
		{
			APIGacha2GetGachaList.GachaItem gachaItem = APIGacha2GetGachaList.GachaItems[i];
			if (gachaItem.IsSpecial)
			{
				return true;
			}
		}
		return false;
	}
    public void prizeListButtonClicked(RamenGachaGachaItem item)
    {
        this.gachaIDforPrizeList = item.itemgacha2ref.GachaId;
    }

    /// <summary>
    /// Entry from a row's way button. Ways with PointType -1 are ignored. The selection and its
    /// BonusGachaId are stored before itemSelected2 routes the payment.
    /// </summary>
    public void itemSelected(ItemGacha2.ItemGacha2Way selectedway, RamenGachaGachaItem selgachaitem)
    {
        if (this.isNowOpenDialog || DialogManager.Instance.IsShow)
        {
            return;
        }
        if (this.isNowAccessingAPI)
        {
            return;
        }
        if (selectedway.PointType == -1)
        {
            return;
        }
        this._selectedItem = selgachaitem;
        this._selectedGacha2way = selectedway;
        this.drawOmakeGachaID = "0";
        this.drawOmakeGachaID = this._selectedGacha2way.BonusGachaId;

        this.itemSelected2(selectedway);
    }

    /// <summary>
    /// Routes by point type: 0 pays with gold, 1 with coin, 6 with OwnNum, and 9 with the live
    /// topping count. Any other type does nothing. It reads the stored _selectedGacha2way rather
    /// than its parameter; ONE_MORE_GACHA depends on refreshLastselectedgachaway setting both
    /// fields to the same way.
    /// </summary>
    public void itemSelected2(ItemGacha2.ItemGacha2Way selectedway)
    {
        MonoBehaviour.print("itemSelected2:" + this._selectedGacha2way.GachaId + "/" + this._selectedGacha2way.PointType.ToString());
        this.lastSelectedPointType = this._selectedGacha2way.PointType;
        this.lastselectedgachaway = this._selectedGacha2way;
        if (this._selectedGacha2way.PointType == 0)
        {
            // A balance equal to the price is enough. For example, Gold 300 with Price 300 goes on
            // to the confirm dialog.
            if (StatusAccessor.Status.MyStatus.Gold >= this._selectedGacha2way.Price)
            {
                this.tryToBuyGold();
                return;
            }
            // OnClose clears isNowOpenDialog when this shortage dialog closes.
            this.isNowOpenDialog = true;
            GameObject original = Resources.Load("DialogGoldNotEnought") as GameObject;
            GameObject attachedObj = UnityEngine.Object.Instantiate(original) as GameObject;
            this.dialogObject = DialogManager.Instance.Show(null, attachedObj, new DialogManager.DialogManagerDelegate(this.OnClose), 0, false);
            return;
        }
        else
        {
            if (this._selectedGacha2way.PointType == 1)
            {
                if (this._selectedGacha2way.Price <= StatusAccessor.Status.MyStatus.Coin)
                {
                    this.tryToBuyCoin();
                    return;
                }
                this.isNowOpenDialog = true;
                GameObject original2 = Resources.Load("DialogCoinNotEnought") as GameObject;
                GameObject attachedObj2 = UnityEngine.Object.Instantiate(original2) as GameObject;
                this.dialogObject = DialogManager.Instance.Show(null, attachedObj2, new DialogManager.DialogManagerDelegate(this.OnClose), 0, false);
                return;
            }
            else
            {
                if (this._selectedGacha2way.PointType == 6)
                {
                    // Type 6 compares against OwnNum carried on the way from the last list reply.
                    // Type 9 asks the player's item list instead.
                    if (this._selectedGacha2way.OwnNum >= this._selectedGacha2way.Price)
                    {
                        // The main UI buttons are disabled and the in-flight flag is set before
                        // Exec. APIEventHandler undoes both when the reply arrives.
                        Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
                        Gold.SetPos();
                        this.isNowAccessingAPI = true;
                        APIGacha2DrawGacha.Exec(this, this._selectedGacha2way.GachaId, this._selectedGacha2way.PointType);
                        return;
                    }
                    // %ITEMNAME% is replaced with the row's name for this point type. The row's
                    // shown count is then refreshed.
                    MessageDialog.ShowMessage("ガチャを回すのに必要な%ITEMNAME%が足りません。".Replace("%ITEMNAME%", this._selectedItem.itemgacha2ref.getItemNameByType(this._selectedGacha2way.PointType)), null, false, null);
                    this._selectedItem.refreshHascount(true);
                    return;
                }
                else
                {
                    if (this._selectedGacha2way.PointType == 9)
                    {
                        if (this._selectedGacha2way.Price <= this.hasCountListGetCount(this._selectedGacha2way.ItemId))
                        {
                            Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
                            Gold.SetPos();
                            this.isNowAccessingAPI = true;
                            APIGacha2DrawGacha.Exec(this, this._selectedGacha2way.GachaId, this._selectedGacha2way.PointType);
                            return;
                        }
                        MessageDialog.ShowMessage("ガチャを回すのに必要な%ITEMNAME%が足りません。".Replace("%ITEMNAME%", this._selectedItem.itemgacha2ref.getItemNameByType(this._selectedGacha2way.PointType)), null, false, null);
                        this._selectedItem.refreshHascount(true);
                        return;
                    }
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Looks up the caption again from the raw list by GachaId, falling back to the selected row's
    /// caption. It then opens the confirm dialog, and OnHiddenGold receives the answer.
    /// </summary>
    private void tryToBuyGold()
    {
        string caption = string.Empty;
        ItemGacha2 item;
        item = this.findItemGacha2WithGachaID(this.lastselectedgachaway.GachaId);
        if (item != null)
        {
            caption = item.Caption;
        }
        else
        {
            caption = this._selectedItem.itemgacha2ref.Caption;
        }
        int price = this.lastselectedgachaway.Price;
        this.isNowOpenDialog = false;
        DialogPaymentConfirm.Show(caption + this.buyWithCoinMessagePrefix, new DialogManager.DialogManagerDelegate(this.OnHiddenGold), price, false, false);
    }
    private void tryToBuyCoin()
    {
        string caption = string.Empty;
        ItemGacha2 item;
        item = this.findItemGacha2WithGachaID(this.lastselectedgachaway.GachaId);
        if (item != null)
        {
            caption = item.Caption;
        }
        else
        {
            caption = this._selectedItem.itemgacha2ref.Caption;
        }
        int price = this.lastselectedgachaway.Price;
        this.isNowOpenDialog = false;
        // Unlike the gold confirm, this one is opened with true as its fourth argument, and
        // OnHidden receives the answer.
        DialogPaymentConfirm.Show(caption + this.buyWithCoinMessagePrefix, new DialogManager.DialogManagerDelegate(this.OnHidden), price, true, false);
    }
    /// <summary>
    /// Builds an ItemGacha2 from each raw entry until the first one whose GachaId matches. Returns
    /// null when there is none.
    /// </summary>
    private ItemGacha2 findItemGacha2WithGachaID(string id)
    {
        ItemGacha2 item = null;
        ItemGacha2 tmpitem;
        for (int i = 0; i < APIGacha2GetGachaList.GachaItems.Length; i++)
        {
            tmpitem = new ItemGacha2(APIGacha2GetGachaList.GachaItems[i]);
            if (tmpitem.GachaId == id)
            {
                item = tmpitem;
                break;
            }
        }
        return item;
    }
    private void OnHiddenGold(Component iSender, Hashtable aData)
    {
        // The draw is sent only when the returned data contains "OK". Any other close does
        // nothing.
        if (aData != null && aData.ContainsKey("OK"))
        {
            Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
            Gold.SetPos();
            this.isNowAccessingAPI = true;
            APIGacha2DrawGacha.Exec(this, this._selectedGacha2way.GachaId, this._selectedGacha2way.PointType);
            return;
        }
    }
    private void OnHidden(Component iSender, Hashtable aData)
    {
        if (aData != null && aData.ContainsKey("OK"))
        {
            this.buyCoin();
            return;
        }
    }
    private void buyCoin()
    {
        Gold.SetPos();
        ItemGacha2 itemGacha = this._selectedItem.itemgacha2ref;
        int price = this.lastselectedgachaway.Price;
        string txid = "0";
        // The SKU is built from "type_gacha", a txid of "0", the player's ShopID, the GachaId and
        // 0. The payment reply is handled in APIEventHandler's APIPlatformSaPayment branch.
        string src = PaymentUtils.CreateSKUId("type_gacha", txid, StatusAccessor.Status.MyStatus.ShopID, itemGacha.GachaId, 0);
        this.isNowAccessingAPI = true;
        Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
        APIPlatformSaPayment.Exec(this, src, itemGacha.ItemName, price, 1);
    }
    public void OnClose(Component sender, Hashtable hash)
    {
        this.isNowOpenDialog = false;
    }
    /// <summary>
    /// Each case clears isNowOpenDialog and hides the sending dialog before moving to the next
    /// step. This keeps the guards in buttonClicked and itemSelected in step with what is on
    /// screen.
    /// </summary>
    public void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type)
    {
        switch (type)
        {
        case GlobalDialogButton.ButtonType.CLOSE:
            SoundManager.PlaySE("se6");
            this.isNowOpenDialog = false;
            DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>(), null);
            return;
        case GlobalDialogButton.ButtonType.SKIP_ANIMATION:
            this.isNowOpenDialog = false;
            DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>(), null);
            this.displayFirstgetItem();
            return;
        case GlobalDialogButton.ButtonType.NEXT_GET_ITEM:
            this.isNowOpenDialog = false;
            DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>(), null);
            this.drawGachaIndex++;
            this.displayNextgetItem();
            return;
        case GlobalDialogButton.ButtonType.GET_FIRST_OMAKE:
            this.isNowOpenDialog = false;
            DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>(), null);
            this.displayFirstOmakeItem();
            return;
        case GlobalDialogButton.ButtonType.NEXT_OMAKE_ITEM:
            this.isNowOpenDialog = false;
            DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>(), null);
            this.drawOmakeGachaIndex++;
            this.displayNextOmakeItem();
            return;
        case GlobalDialogButton.ButtonType.ONE_MORE_GACHA:
            this.isNowOpenDialog = false;
            DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>(), null);
            // The list was rebuilt after the draw, so the way is looked up again in the new rows
            // before the selection runs once more.
            this.refreshLastselectedgachaway();
            this.itemSelected2(this.lastselectedgachaway);
            return;
        default:
            return;
        }
    }
    /// <summary>
    /// Matches by GachaId and TypeId across the current filtered rows. If there is no match, the previous way
    /// objects are kept.
    /// </summary>
    private void refreshLastselectedgachaway()
    {
        // Both ids are copied first, because a match replaces the object they were read from.
        string gachaId = this.lastselectedgachaway.GachaId;
        string typeId = this.lastselectedgachaway.TypeId;
        using (List<ItemGacha2>.Enumerator enumerator = this.filteredGacha2Items.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                ItemGacha2 row = enumerator.Current;
                using (List<ItemGacha2.ItemGacha2Way>.Enumerator enumerator2 = row.WayItems.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        ItemGacha2.ItemGacha2Way way = enumerator2.Current;
                        if (way.GachaId == gachaId && way.TypeId == typeId)
                        {
                            this.lastselectedgachaway = way;
                            this._selectedGacha2way = way;
                            return;
                        }
                    }
                }
            }
        }
    }
    public void viewShousai(RamenGachaGachaItem item)
    {
        // The flag is set before the content scene is pushed. The gacha id and its icon URL travel
        // in the packet.
        this.isNowOpenDialog = true;
        RamenPacket ramenPacket = new RamenPacket(string.Empty, null);
        string gachaIconUrl = URLs.GetGachaIconUrl(item.itemgacha2ref.GachaId);
        ramenPacket.SetValue("gachaidtoviewcontent", item.itemgacha2ref.GachaId);
        ramenPacket.SetValue("gachaiconurltoviewcontent", gachaIconUrl);
        Loader.Instance.PushScene("RamenGachaContent", ramenPacket);
    }
    public void viewBonusList(RamenGachaGachaItem item)
    {
        Debug.Log("viewBonusList: " + item.itemgacha2ref.GachaId + " -> " + item.itemgacha2ref.BonusGachaId);
        this.bonusCheckingGachaID = item.itemgacha2ref.GachaId;
        // Asks for the bonus list of the row's BonusGachaId. The reply opens
        // dispOmakeGachaContentDialog.
        APIBonusGetBonusList.Exec(this, item.itemgacha2ref.BonusGachaId);
    }
    private void dispOmakeGachaContentDialog()
    {
        this.isNowOpenDialog = true;
        GameObject original = Resources.Load("GachaBonusGachaContentDialog") as GameObject;
        GameObject attachedObj = UnityEngine.Object.Instantiate(original) as GameObject;
        // The selected id and bonus items are set before LayoutDialog, which lays the dialog out
        // from them.
        attachedObj.GetComponent<GachaBonusGachaContentDialogRoot>().selectedGachaID = this.bonusCheckingGachaID;
        attachedObj.GetComponent<GachaBonusGachaContentDialogRoot>().bonuses = APIBonusGetBonusList.BonusItems;
        attachedObj.GetComponent<GachaBonusGachaContentDialogRoot>().LayoutDialog();
        this.dialogObject = DialogManager.Instance.Show(null, attachedObj, new DialogManager.DialogManagerDelegate(this.OnClose), 0, false);
        this.dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
    }
    /// <summary>
    /// Opened with no close delegate. Its buttons reach GlobalDialogButtonClicked through
    /// messageReceiver, where SKIP_ANIMATION starts the results.
    /// </summary>
    private void dispAnimationDialog()
    {
        this.isNowOpenDialog = true;
        GameObject original = Resources.Load("GlobalDialogGachaAnimation") as GameObject;
        GameObject attachedObj = UnityEngine.Object.Instantiate(original) as GameObject;
        this.dialogObject = DialogManager.Instance.Show(null, attachedObj, null, 0, false);
        this.dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
    }
    /// <summary>
    /// Resets to the first drawn item. getGacha2GachaItems must hold at least one item, or index 0
    /// is out of range.
    /// </summary>
    private void displayFirstgetItem()
    {
        this.drawGachaIndex = 0;
        this.displayNextgetItem();
    }
    private void displayNextgetItem()
    {
        Debug.Log("displayNextgetItem:" + this.drawGachaIndex + "/" + this.getGacha2GachaItems.Length);
        this.isNowOpenDialog = true;
        GameObject original = Resources.Load("GachaCompleteDialog") as GameObject;
        GameObject attachedObj = UnityEngine.Object.Instantiate(original) as GameObject;
        this.dialogObject = DialogManager.Instance.Show(null, attachedObj, null, 0, false);
        this.dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
        this.dialogObject.GetComponent<GlobalDialogGachaComplete>().getGacha2GachaItem = this.getGacha2GachaItems[this.drawGachaIndex];
        this.dialogObject.GetComponent<GlobalDialogGachaComplete>().shouldUseGacha2 = true;
        // The next step is chosen in this order: more drawn items, then any bonus items, then
        // another draw if the way is still drawable, else close. For example, with 3 items and
        // index 2, 3 > 3 fails, so bonuses are checked next.
        if (this.getGacha2GachaItems.Length > this.drawGachaIndex + 1)
        {
            this.dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.NEXT_GET_ITEM;
            return;
        }
        if (this.getGacha2BonusItems.Length > 0 || this.getBonusBonusItems.Length > 0)
        {
            this.dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.GET_OMAKE;
            return;
        }
        if (this.isGachaWayDrawable(this._selectedGacha2way))
        {
            this.dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.ONE_MORE_GACHA;
            return;
        }
        this.dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.CLOSE_ONLY;
    }
    private void displayFirstOmakeItem()
    {
        this.drawOmakeGachaIndex = 0;
        this.displayNextOmakeItem();
    }
    /// <summary>
    /// Shows the bonus item at drawOmakeGachaIndex. The same index is used for both bonus arrays,
    /// so it must be in range for every non-empty one. If both arrays hold items, the second block
    /// fills the dialog last and its nextCommand wins.
    /// </summary>
    private void displayNextOmakeItem()
    {
        this.isNowOpenDialog = true;
        GameObject original = Resources.Load("GachaOmakeGacha2CompleteDialog") as GameObject;
        GameObject attachedObj = UnityEngine.Object.Instantiate(original) as GameObject;
        this.dialogObject = DialogManager.Instance.Show(null, attachedObj, null, 0, false);
        this.dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
        if (this.getGacha2BonusItems.Length > 0)
        {
            this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().getGacha2BonusItem = this.getGacha2BonusItems[this.drawOmakeGachaIndex];
            this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().shouldUseGacha2 = true;
            if (this.getGacha2BonusItems.Length > this.drawOmakeGachaIndex + 1)
            {
                this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.NEXT_GET_ITEM;
            }
            else
            {
                if (this.isGachaWayDrawable(this._selectedGacha2way))
                {
                    this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.ONE_MORE_GACHA;
                }
                else
                {
                    this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.CLOSE_ONLY;
                }
            }
        }
        if (this.getBonusBonusItems.Length > 0)
        {
            this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().getBonusBonusItem = this.getBonusBonusItems[this.drawOmakeGachaIndex];
            this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().shouldUseBonus = true;
            if (this.getBonusBonusItems.Length > this.drawOmakeGachaIndex + 1)
            {
                this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.NEXT_GET_ITEM;
                return;
            }
            if (this.isGachaWayDrawable(this._selectedGacha2way))
            {
                this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.ONE_MORE_GACHA;
                return;
            }
            this.dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.CLOSE_ONLY;
        }
    }
	public RamenGachaItemDataHolder itemDataHolder
	{
		get
		{
			return this._itemDataHolder;
		}
		set
		{
			this._itemDataHolder = value;
		}
	}
	/// <summary>
	/// Sets the present-list flag and requests the list directly, skipping
	/// challengeGetGachaListAPI's in-flight check. The reply redraws the rows without the animation
	/// dialog.
	/// </summary>
	public void reloadScroll()
	{
		this.isGettingGachalistForGotPresentList = true;
		APIGacha2GetGachaList.Exec(this, 1, "0");
	}
}
