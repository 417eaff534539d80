/*
 * Each test starts from a fresh login, builds only the components that a screen's handler reads,
 * and calls that handler. Stage.Answered wraps a call that is meant to end in the named API's
 * answer. Stage.Respond stages a server answer for a path before the call, and Stage.Received and
 * Stage.Params show what was sent. The assertions check both the sent fields and the status held
 * under StatusAccessor.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Friends, presents, the event log, the transfer password and the friend search, through the
/// screens' own handlers.
/// </summary>
public class FriendsTests
{
	/// <summary>
	/// Reset clears the stage before Login, so every test begins from the same logged-in state.
	/// </summary>
	public FriendsTests()
	{
		Stage.Reset();
		Stage.Login();
	}

	[Fact]
	public void AFriendRequestGoesOutAndTheFriendListIsReloaded()
	{
		// The friends dialog under the search dialog takes the reloaded list (its Show sets instance).
		RamenFriendsDialog lFriends = Add<RamenFriendsDialog>("RamenFriends");
		// The instance is set by hand because this dialog is never shown here, and the reload
		// reaches the list through it.
		lFriends.reloadButton = lFriends.gameObject.AddComponent<SGButton>();
		RamenFriendsDialog.instance = lFriends;
		RamenFriendSearchDialog lSearch = Add<RamenFriendSearchDialog>("RamenFriendSearchDialog");
		// The reload's staged answer holds two rows of six fields each; the second row is the
		// friend being requested.
		Stage.Respond("ramen-game/friend2/get_friends.api", "30", "2",
			"20000001", "30000001", "ラーメン好き", "A", "8", "1400000000000",
			"20000003", "30000003", "ぎょうざ屋", "T", "5", "1400000000000");

		// The friend is passed with status N; after the request, its row comes back from the
		// staged reload with status T.
		Stage.Answered<APIFriend2GetFriends>(() => lSearch.RequestFriendExec(new UserItemFriend("20000003", "ぎょうざ屋", UserItemFriend.RequestStatusType.N)));

		// Single fails unless exactly one request was sent.
		Assert.Equal("20000003", Stage.Received("friend2/request_friend.api").Single()["frid"]);
		FriendList lList = StatusAccessor.Status.MyStatus.FriendList;
		// The list keeps the rows in the order the reload gave them.
		Assert.Equal(new[] { "20000001", "20000003" }, lList.Select(f => f.RID));
		Assert.Equal(UserItemFriend.RequestStatusType.T, lList.GetFriend("20000003").RequestStatus);
	}

	[Fact]
	public void PresentsClaimedFromTheBoxAddToTheItemCounts()
	{
		// The topping master and the user's toppings are loaded before the box is opened, so the
		// claimed toppings are added to known items.
		Stage.Sync<APIMasterspGetToppingMaster>(h => APIMasterspGetToppingMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpTopping());
		Stage.Sync<APIToppingUserTopping>(h => APIToppingUserTopping.Exec(h, "0", 0, 0), () => StatusAccessor.Status.MyStatus.SetUpTopping());
		RamenPresentBoxDialog lBox = Add<RamenPresentBoxDialog>("RamenPresentBoxDialog");
		Stage.Answered<APIPresentGetUserPresentList>(() => lBox.initialize2());

		// MATOME_RECEIVE claims every present in one request.
		Stage.Answered<APIPresentReceiveUserPresents>(() => lBox.buttonClicked(RamenPresentBoxButtonSendToRoot.BUTTON_TYPE.MATOME_RECEIVE));

		Assert.EndsWith(";ugid:1", Stage.Received("present/receive_user_presents.api").Single()["params"]);
		Assert.Equal(10, StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>("4", "401").HasCount);
	}

	[Fact]
	public void TodaysFreePresentGoesToTheFriendsWhoHaveNoneYet()
	{
		// Three friends: the first two share the status letter A and a last field of Y, while the
		// third has R and N.
		Stage.Respond("ramen-game/friend/get_friends.api", "3",
			"20000001", "ラーメン好き", "A", "8", "1400000000000", "Y",
			"20000002", "めん太郎", "A", "3", "1400000000000", "Y",
			"20000003", "ぎょうざ屋", "R", "5", "1400000000000", "N");
		// Names 20000002 as having had today's present already.
		Stage.Respond("ramen-game/present/get_today_free_present_receiver.api", "1", "20000002");
		Stage.Sync<APIFriendGetFriends>(h => APIFriendGetFriends.Exec(h), () => StatusAccessor.Status.MyStatus.SetUpFriend());
		RamenFreePresentRoot lPresents = Add<RamenFreePresentRoot>("RamenFreePresentRoot");
		Stage.Answered<APIPresentGetFreePresentList>(() => lPresents.initialize2());
		RamenFreePresentSelectFriendRoot lSelect = Add<RamenFreePresentSelectFriendRoot>("RamenFreePresentSelectFriendRoot");
		// Parented so that the select root has a child named Label_Selected.
		Add<UILabel>("Label_Selected").transform.parent = lSelect.transform;
		RamenFreePresentPresentItem lItem = Add<RamenFreePresentPresentItem>("Item");
		lItem.presentItemRef = APIPresentGetFreePresentList.PresentItems[0];

		Stage.Answered<APIPresentGetTodayFreePresentReceiver>(() => lPresents.PresentItemSelected(lItem));

		// Only 20000001 is left: 20000002 is on today's receiver list, and 20000003 differs from
		// it in its status letter and last field.
		Assert.Equal(new[] { "20000001" }, lSelect.presentableUserList.Select(f => f.UserItemFriend.RID));
		lSelect.presentableUserList[0].IsSelected = true;
		// Only the row marked as selected is sent, and its id goes out as the f field.
		Stage.Answered<APIPresentSendFreePresent>(() => lSelect.OnClickSendButton());
		Assert.EndsWith(";present_id:1;f:20000001", Stage.Received("present/send_free_present.api").Single()["params"]);
	}

	[Fact]
	public void TheEventLogListsWhatFriendsDid()
	{
		EventLog lLog = Add<EventLog>("EventLog");
		lLog.displayUnit = Add<UIGrid>("Window").gameObject;
		lLog.displayUnit.AddComponent<UIDraggablePanel>();
		lLog.dragField = Add<UIDragPanelContents>("Drag");
		lLog.eventLabel = Add<UILabel>("Label");
		// The unit is the template copied for each entry: a Date label and a Text label that also
		// carries the button that holds the user id.
		lLog.eventLogUnit = new GameObject("Unit");
		Add<UILabel>("Date").transform.parent = lLog.eventLogUnit.transform;
		UILabel lText = Add<UILabel>("Text");
		lText.gameObject.AddComponent<UIDragPanelContents>();
		lText.gameObject.AddComponent<EventLogButton>();
		lText.transform.parent = lLog.eventLogUnit.transform;

		Stage.Answered<APIEventlogGetEventlog2>(() => lLog.OnShowScene(new RamenPacket()));

		// Entries are named by their index with four digits, so the first is "0000".
		Transform lEntry = lLog.displayWindow.transform.Find("0000");
		// The name is wrapped in NGUI colour codes, blue and then back to black.
		Assert.Equal("[0000FF]ラーメン好き[000000]が1回手伝ってくれて100キンカ増えた", lEntry.Find("Text").GetComponent<UILabel>().text);
		Assert.Equal("05/14 01:53", lEntry.Find("Date").GetComponent<UILabel>().text);
		Assert.Equal("30000001", lEntry.Find("Text").GetComponent<EventLogButton>().userId);
	}

	[Fact]
	public void ATransferPasswordIsIssuedAndItsIdKept()
	{
		Transfer lTransfer = Add<Transfer>("Transfer");
		lTransfer.mFilter = new GameObject("Filter");
		lTransfer.mIssueLabel = Add<UILabel>("IssueLabel");
		// What the two password windows took (their input is native), then the query's yes.
		typeof(Transfer).GetField("mPasswordStr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lTransfer, "abc123");
		typeof(Transfer).GetField("mConfirmPasswordStr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lTransfer, "abc123");

		Stage.Answered<APIPlatformSaSetMovePass>(() => lTransfer.SendMessage("OnSetPassword", true));

		// The parameters go out encoded with G3Codec, keyed by the session key read as a hex
		// number, so they are decoded before the password fields are checked.
		G3Codec lCodec = new G3Codec(uint.Parse(APIBase.SessionKey, NumberStyles.HexNumber));
		Assert.EndsWith(";pass:abc123;pass_confirm:abc123", lCodec.Decode(Stage.Received("platform/sa_set_move_pass.api").Single()["params"]));
		// The issued id is shown on the label, saved under MoveId in PlayerPrefs, and the filter
		// is hidden again.
		Assert.Equal("987654321", lTransfer.mIssueLabel.text);
		Assert.Equal("987654321", PlayerPrefs.GetString("MoveId"));
		Assert.False(lTransfer.mFilter.activeSelf);
	}

	[Fact]
	public void AFriendsShopIsVisitedAndARamenEatenThere()
	{
		Master lMaster = StatusAccessor.Status.Master;
		// The soup, noodle and topping masters are loaded so that the friend's ramen has its
		// category and topping names. The status comes after them.
		Stage.Sync<APIMasterspGetSouprecipeMaster>(h => APIMasterspGetSouprecipeMaster.Exec(h), lMaster.SetUpSoupRecipe);
		Stage.Sync<APIMasterspGetNoodleMaster>(h => APIMasterspGetNoodleMaster.Exec(h), lMaster.SetUpNoodle);
		Stage.Sync<APIMasterspGetToppingMaster>(h => APIMasterspGetToppingMaster.Exec(h), lMaster.SetUpTopping);
		Stage.Sync<APIOperationGetStatus>(h => APIOperationGetStatus.Exec(h), StatusAccessor.Status.MyStatus.SetStatus);
		// Main is made current first; the shop button then moves from it to the friend's scene.
		Assert.True(Loader.Instance.PushScene(Loader.SceneMain, new RamenPacket(string.Empty)));
		Assert.True(Player.RunUntil(() => Loader.Instance.CurrentScene == Loader.Instance.Main, 30));
		// The friend list's row: its shop button.
		RamenFriendUnit lRow = Add<RamenFriendUnit>("Friend");
		lRow.itemFriend = new UserItemFriend("20000001", "ラーメン好き", UserItemFriend.RequestStatusType.A);

		Stage.Answered<APIOperationGetFriendShopDirect>(() => lRow.SendMessage("PushShop"));

		Assert.Equal("20000001", Stage.Received("operation/get_friend_shop_direct.api").Single()["frid"]);
		Assert.True(Player.RunUntil(() => Loader.Instance.CurrentScene.name == Loader.SceneFriendMain, 30));
		FriendStatus lFriend = StatusAccessor.Status.FriendStatus;
		Assert.Equal("ラーメン好きの店", lFriend.ShopName);
		SlotItemRamen lRamen = lFriend.RamenSlot.GetRandomRamen();
		Assert.Equal("1", lRamen.SoupSubCategoryId);
		Assert.Equal(new[] { "チャーシュー", "ねぎ" }, lRamen.Toppings.Select(t => t.ToppingName));

		// The friend's ramen as the shop shows it (DialogRamen), and its eat button.
		DialogRamen lDialog = Add<DialogRamen>("DialogRamen");
		lDialog.labelName = Add<UILabel>("Name");
		lDialog.labelPrice = Add<UILabel>("Price");
		lDialog.labelCount = Add<UILabel>("Count");
		lDialog.labelExp = Add<UILabel>("Exp");
		lDialog.eatButton = new GameObject("Eat");
		// With both flags false and the friend's id given, the dialog shows its eat button.
		lDialog.SetRamen(lRamen, false, false, lFriend.FriendRId);
		Assert.True(lDialog.eatButton.activeSelf);
		Stage.Answered<APIOperationActionDirect>(() => lDialog.OnPressButton(lDialog.eatButton));

		// Action type 2 is sent together with the friend's shop, the ramen and its slot.
		Assert.EndsWith(";action_type:2;shop_id:22345678;ramen_id:3001;slot_no:1", Stage.Received("operation/action_direct.api").Single()["params"]);
		Assert.Equal(2, StatusAccessor.Status.MyStatus.EatingPoint);
	}

	[Fact]
	public void AHelpTheServerRefusesCreditsNothing()
	{
		// An eat before it leaves its action type in APIOperationActionDirect's results.
		Assert.True(Stage.Call(h => APIOperationActionDirect.Exec(h, "20000001", APIOperationActionDirect.ACTION_EAT, "22345678", "3001", 1)));
		// Settle lets the eat finish before the error answer is staged for the same path.
		Stage.Settle();
		Stage.Respond("ramen-game/operation/action_direct.api", "{result 900}");
		MyStatus lMy = StatusAccessor.Status.MyStatus;
		// Snapshots of everything a help could credit, to be compared after the refused call.
		long lGold = lMy.Gold;
		int lHelpPoint = lMy.HelpPoint;
		long lHelpCount = StatusAccessor.Status.MissionCounter.HelpCount;
		HelpedListener lListener = Add<HelpedListener>("Listener");
		// The listener counts each Helped notification that reaches it.
		NotificationCenter.DefaultCenter.AddObserver(lListener, FriendAction.Helped);
		FriendAction lAction = Add<FriendAction>("FriendAction");

		// The call with action type 1 gets the staged result 900.
		Stage.Answered<APIOperationActionDirect>(() => APIOperationActionDirect.Exec(lAction, "20000001", 1, "22345678", "3001", 1));

		Assert.Equal(lGold, lMy.Gold);
		Assert.Equal(lHelpPoint, lMy.HelpPoint);
		Assert.Equal(lHelpCount, StatusAccessor.Status.MissionCounter.HelpCount);
		Assert.Equal(0, lListener.Count);
	}

	class HelpedListener : MonoBehaviour
	{
		/// <summary>
		/// Rises by one for each OnHelped call; it stays 0 when nothing is sent.
		/// </summary>
		public int Count;

		void OnHelped()
		{
			Count++;
		}
	}

	[Fact]
	public void AFriendCodeThatFindsNoOneShowsTheNotFoundMessage()
	{
		RamenFriendSearchDialog lSearch = SearchDialog();
		RamenFriendsSearchTabScript lTabs = lSearch.tabs.GetComponent<RamenFriendsSearchTabScript>();
		// Tab 1 is the second entry of tabsObjects, the IdTab.
		lTabs.TabClicked(1);
		Stage.Respond("ramen-entry/platform/sa_search_by_friend_code.api", "{result 940}");
		int lReloads = Stage.Received("friend2/get_friends.api").Count;

		APIBase lSearchAnswer = Stage.Answered<APIPlatformSaSearchByFriendCode>(() => lSearch.SearchByIdExec("123456789"));

		Assert.Equal(ServerError.ERROR_SEARCH_FRIEND_NOT_FOUND, lSearchAnswer.ResultCode);
		Assert.True(lTabs.notFoundMessage.gameObject.activeSelf);
		Assert.Equal(0, lSearch.adapter.GetItemCount());
		// The message for missing input stays empty, because an id was given.
		Assert.Equal(string.Empty, GameObject.Find("NoInputMessage").GetComponent<UILabel>().text);
		Assert.Equal(lReloads, Stage.Received("friend2/get_friends.api").Count);
	}

	[Fact]
	public void AFailedNewcomerReloadLeavesTheFriendsScreenUsable()
	{
		RamenFriendsDialog lFriends = Add<RamenFriendsDialog>("RamenFriends");
		lFriends.reloadButton = lFriends.gameObject.AddComponent<SGButton>();
		// The blocker is put on the friends dialog and a step lets it show. The reload, refused
		// with 9999, must still take it down.
		Stage.Blocker(lFriends.gameObject);
		Player.Step();
		Stage.Respond("ramen-entry/platform/sa_search_by_newcomer.api", "{result 9999}");

		Stage.Answered<APIPlatformSaSearchByNewcomer>(() => lFriends.SendMessage("OnClickReload"));

		Assert.False(Disabler.isShown);
	}

	// The search dialog as its prefab holds it (the friend panel, the two tabs and their labels),
	// shown; its level search has answered and the friend list that its answer reloads too.
	static RamenFriendSearchDialog SearchDialog()
	{
		RamenFriendSearchDialog lSearch = Add<RamenFriendSearchDialog>("RamenFriendSearchDialog");
		lSearch.panelPrefab = Add<UIDraggablePanel>("FriendsPanel").gameObject;
		lSearch.panelPrefab.AddComponent<UIPanel>();
		lSearch.panelPrefab.AddComponent<LiteUIGrid>();
		lSearch.panelPrefab.AddComponent<RamenFriendsSearchAdapter>();
		lSearch.mainPanelTransform = new GameObject("Panel").transform;
		lSearch.dragPanel = Add<UIDragPanelContents>("Drag");
		RamenFriendsSearchTabScript lTabs = Add<RamenFriendsSearchTabScript>("Tabs");
		lTabs.main = lSearch;
		lTabs.notFoundMessage = Add<UILabel>("NotFoundMessage");
		lTabs.tabs = new List<GameObject>();
		// Index 0 is the level tab, holding the demand-all button and the no-hit message; index 1
		// is the id tab.
		lTabs.tabsObjects = new List<GameObject> { new GameObject("LevelTab"), new GameObject("IdTab") };
		Add<UIButton>("ButtonDemandAll").transform.parent = lTabs.tabsObjects[0].transform;
		new GameObject("NoHitLevelSearchMessage").transform.parent = lTabs.tabsObjects[0].transform;
		Add<UILabel>("IDInputText");
		Add<UILabel>("NoInputMessage");
		lSearch.tabs = lTabs.gameObject;
		// Show asks for the friend list, which is answered here so that the dialog is ready when
		// it is returned.
		Stage.Answered<APIFriend2GetFriends>(() => lSearch.Show(null));
		return lSearch;
	}

	static T Add<T>(string iName) where T : Component
	{
		return new GameObject(iName).AddComponent<T>();
	}
}
