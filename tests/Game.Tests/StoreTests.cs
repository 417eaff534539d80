/*
 * Each test signs in the player, loads the toppings the screen needs, and builds the screen from
 * bare GameObjects with only the fields its code path touches. It sets the server's answer before
 * acting, drives the screen through Stage.Tap or direct handler calls, and waits in the frame loop
 * for a change that marks the answer. It then checks the sent params with Stage.Sent or
 * Stage.Received, along with the gold, the held counts and the screen's flags. Refusals use the
 * "{result N}" answer and check that the first request was the only one and that nothing changed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The store, the inventory, the collection book, the shop interior and the locker: the screens'
/// roots are made as their scenes hold them, with the content that each path reads; the detail
/// dialogs are prefabs that can't be had, so a tap on a dialog button is a call of the root's
/// handler.
/// </summary>
public class StoreTests
{
	/// <summary>
	/// This one string serves both Stage.Respond, which adds ".txt" under the responses folder, and
	/// Stage.Sent and Received, which match request paths by their ending.
	/// </summary>
	const string TOPPING_BUY = "ramen-game/topping/shop_topping_buy.api";

	public StoreTests()
	{
		// There is no login here: each test signs in itself through Start or Stage.SignIn, after
		// any Respond that the sign-in must see.
		Stage.Reset();
	}

	[Fact]
	public void BuyingAToppingForGoldTakesItsPriceAndKeepsTheNewCount()
	{
		Start();
		RamenShopRoot lShop = OpenShop();
		// In the shipped data, the store's topping tab lists 401, 402 and 403 in that order.
		Assert.Equal(new[] { "401", "402", "403" }, lShop.selectedSkeltonList.Select(s => s.itemToppingDataRef.ItemId));
		RamenShopShopItem lCell = Cell(lShop, "401");
		long lGold = StatusAccessor.Status.MyStatus.Gold;
		int lPrice = lCell.skeltonref.itemToppingDataRef.PriceGold;
		// The answer's last line, 8, is the new held count that both the status list and the
		// cell's item data must show.
		Stage.Respond(TOPPING_BUY, "401", "N", "8");

		Stage.Tap(() => lShop.ItemSelected(lCell));
		// the count the player entered in the detail dialog
		lShop.buyCount = 3;
		Stage.Tap(() => lShop.GlobalDialogButtonClicked(null, GlobalDialogButton.ButtonType.BUY_GOLD));
		// A change in gold marks the answer's arrival, because the buy itself sets no flag that
		// the test can wait on.
		Assert.True(Player.RunUntil(() => StatusAccessor.Status.MyStatus.Gold != lGold, 30), "the buy was not answered");

		Assert.Equal("401", Stage.Sent(TOPPING_BUY, "item_id"));
		Assert.Equal("3", Stage.Sent(TOPPING_BUY, "num"));
		// The gold falls by the price times the count sent. At a price of 50, a buy of 3 takes
		// 150.
		Assert.Equal(lGold - lPrice * 3, StatusAccessor.Status.MyStatus.Gold);
		Assert.Equal(8, StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", "401"));
		Assert.Equal(8, lCell.skeltonref.itemToppingDataRef.HaveCount);
	}

	/// <summary>
	/// The detail dialog's "max" sets the count that the gold and the room under the shop limit
	/// allow; a count of 0 sends nothing.
	/// </summary>
	[Theory]
	[InlineData(100L, 0L)]
	[InlineData(5000L, 33L)]
	public void TheBuyCountIsWhatTheGoldAllows(long iGold, long iCount)
	{
		Start();
		RamenShopRoot lShop = OpenShop();
		RamenShopShopItem lCell = Cell(lShop, "401");
		StatusAccessor.Status.MyStatus.Gold = iGold;

		Stage.Tap(() => lShop.ItemSelected(lCell));
		Stage.Tap(() => lShop.GlobalDialogButtonClicked(null, GlobalDialogButton.ButtonType.MAX_BUYCOUNT));
		// With 100 gold, "max" gives 0, and the buy that follows sends no request. With 5000 gold,
		// it gives 33 and one request goes out.
		Assert.Equal(iCount, lShop.buyCount);
		Stage.Tap(() => lShop.GlobalDialogButtonClicked(null, GlobalDialogButton.ButtonType.BUY_GOLD));
		// Settle waits a fixed time, because the 0 case has no answer to wait for.
		Stage.Settle();

		Assert.Equal(iCount == 0 ? 0 : 1, Stage.Received(TOPPING_BUY).Count);
	}

	[Fact]
	public void ABuyThatTheServerRefusesForWantOfGoldChangesNothing()
	{
		Start();
		RamenShopRoot lShop = OpenShop();
		RamenShopShopItem lCell = Cell(lShop, "401");
		long lGold = StatusAccessor.Status.MyStatus.Gold;
		Stage.Respond(TOPPING_BUY, "{result 6100}");

		Stage.Tap(() => lShop.ItemSelected(lCell));
		lShop.buyCount = 3;
		Stage.Tap(() => lShop.GlobalDialogButtonClicked(null, GlobalDialogButton.ButtonType.BUY_GOLD));
		// The shop's busy flag clears on the refusal, which is the only sign that it was handled.
		Assert.True(Player.RunUntil(() => !lShop.isNowAccessingAPI, 30), "the refusal did not free the shop");

		Assert.Single(Stage.Received(TOPPING_BUY));
		Assert.Equal(lGold, StatusAccessor.Status.MyStatus.Gold);
		// The shipped user data holds 5 of topping 401, so the count is unchanged.
		Assert.Equal(5, StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", "401"));
	}

	[Fact]
	public void SellingFromTheInventorySetsTheGoldAndLowersTheCount()
	{
		Start();
		RamenInventoryRoot lInventory = OpenInventory();
		// A bare cell is enough: ItemSelected reads only its skeltonref.
		RamenInventoryInventoryItem lCell = new GameObject("Cell").AddComponent<RamenInventoryInventoryItem>();
		lCell.skeltonref = lInventory.filteredSkeltonList.First(s => s.itemToppingDataRef.ItemId == "402");
		// The answer is the player's new gold, which the sale sets outright rather than adding to.
		Stage.Respond("ramen-game/shop/sell_item.api", "5120");

		Stage.Tap(() => lInventory.ItemSelected(lCell));
		// This is the count the player types into the sale dialog, kept in sendNum.
		Stage.Tap(() => lInventory.challengeInputSendNum(4));
		// the sale dialog's yes (DialogToppingSale, a prefab)
		APIShopSellItem.Exec(RamenInventoryRoot.instance, "4", "402", lInventory.sendNum);
		Assert.True(Player.RunUntil(() => StatusAccessor.Status.MyStatus.Gold == 5120, 30), "the sale was not answered");

		Assert.Equal("4", Stage.Sent("shop/sell_item.api", "type_id"));
		Assert.Equal("402", Stage.Sent("shop/sell_item.api", "item_id"));
		Assert.Equal("4", Stage.Sent("shop/sell_item.api", "num"));
		// The shipped user data holds 10 of topping 402, and the sale of 4 leaves 6.
		Assert.Equal(6, StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", "402"));
	}

	[Fact]
	public void ASaleThatTheServerRefusesKeepsTheGoldAndTheCount()
	{
		Start();
		RamenInventoryRoot lInventory = OpenInventory();
		RamenInventoryInventoryItem lCell = new GameObject("Cell").AddComponent<RamenInventoryInventoryItem>();
		lCell.skeltonref = lInventory.filteredSkeltonList.First(s => s.itemToppingDataRef.ItemId == "402");
		long lGold = StatusAccessor.Status.MyStatus.Gold;
		Stage.Respond("ramen-game/shop/sell_item.api", "{result 6001}");

		Stage.Tap(() => lInventory.ItemSelected(lCell));
		Stage.Tap(() => lInventory.challengeInputSendNum(4));
		// the sale dialog's yes (DialogToppingSale, a prefab)
		APIShopSellItem.Exec(RamenInventoryRoot.instance, "4", "402", lInventory.sendNum);
		Stage.Settle();

		Assert.Single(Stage.Received("shop/sell_item.api"));
		Assert.Equal(lGold, StatusAccessor.Status.MyStatus.Gold);
		Assert.Equal(10, StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", "402"));
		// The refusal must also close the inventory's dialog state.
		Assert.False(lInventory.isNowOpenDialog);
	}

	[Fact]
	public void ALockerTabWhosePartsListIsRefusedLeavesTheLockerUsable()
	{
		Stage.SignIn();
		GameObject lPanel = new GameObject("Locker");
		// Each name is made under the previous one, so lPanel ends as the "Panel" at the bottom of
		// this chain.
		foreach (string lName in new[] { "UI Root (2D)", "Camera", "Anchor", "Panel" })
		{
			lPanel = Stage.Child(lPanel, lName);
		}
		Locker lLocker = Stage.Child(lPanel, "Main").AddComponent<Locker>();
		lLocker.panelPosition = Stage.Child(lPanel, "PanelPosition");
		lLocker.displayPanelPrefab = Grid<LockerAdapter>();
		lLocker.displayPanelPrefab.AddComponent<UIDraggablePanel>();
		lLocker.dragPanel = Stage.Child(lPanel, "Drag").AddComponent<UIDragPanelContents>();
		// These two sprites are made loose at the scene root, outside the locker's tree.
		new GameObject("ButtonHair").AddComponent<UISprite>();
		new GameObject("ButtonBrow").AddComponent<UISprite>();
		LockerButton lBrowTab = Stage.Child(lPanel, "ButtonBrowTab").AddComponent<LockerButton>();
		lBrowTab.buttonType = LockerButton.ButtonType.BROW;
		Stage.Blocker(lPanel);
		// One frame lets the new components start before the tab is pressed.
		Player.Step();
		Stage.Respond("ramen-game/avatar/user_avatar_parts.api", "{result 9999}");

		// The wait ends when the connector reports the refused parts list, after the locker's own
		// handler has seen it.
		Stage.Answered<APIAvatarUserAvatarParts>(() => lBrowTab.SendMessage("OnPress", true));

		// The locker keeps the brow tab's selection, and the input blocker is no longer shown.
		Assert.Equal(2, lLocker.selectType);
		Assert.False(Disabler.isShown);
	}

	[Fact]
	public void TheCollectionBookMarksTheToppingsTheUserHas()
	{
		// The user topping list is set before Start, because Start fetches it.
		Stage.Respond("ramen-game/topping/user_topping.api", UserToppings("401", "403"));
		Start();
		RamenZukanRoot lBook = OpenBook();

		Assert.Equal(new[] { "401", "402", "403" }, lBook.filteredSkeltonList.Select(s => s.itemToppingDataRef.ItemId));
		// UNDEFINED is the status of a topping that the user does not hold.
		Assert.Equal(new[] { Have, None, Have }, lBook.filteredSkeltonList.Select(s => s.status));
	}

	/// <summary>
	/// A limited special topping (book number 17000-17999) enters the book only once the user has
	/// held it.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ALimitedSpecialToppingIsInTheBookOnlyOnceHeld(bool iHeld)
	{
		List<string> lMaster = Stage.Shipped("ramen-game/mastersp/get_topping_master.api").ToList();
		// GetRange copies the first topping's 27 lines (the line after the count) into a new list,
		// so editing it leaves the original in lMaster.
		List<string> lSpecial = lMaster.GetRange(1, MASTER_TOPPING_LINES);
		lSpecial[0] = "404";
		// Index 25, one before the last, is the book number, and 17001 falls in the limited range.
		lSpecial[MASTER_TOPPING_LINES - 2] = "17001";
		// The copy is inserted at 1 + 3 × 27 = 82, just after the third topping, so it becomes the
		// fourth. The count line is raised to 4 to match.
		lMaster.InsertRange(1 + 3 * MASTER_TOPPING_LINES, lSpecial);
		lMaster[0] = "4";
		Stage.Respond("ramen-game/mastersp/get_topping_master.api", lMaster.ToArray());
		Stage.Respond("ramen-game/topping/user_topping.api", iHeld ? UserToppings("401", "404") : UserToppings("401"));
		Start();
		RamenZukanRoot lBook = OpenBook();

		Assert.Equal(iHeld, lBook.itemDataHolder.arraySP.Any(s => s.itemToppingDataRef.ItemId == "404"));
		// Held or not, the special topping never appears among the plain toppings in array4.
		Assert.DoesNotContain(lBook.itemDataHolder.array4, s => s.itemToppingDataRef.ItemId == "404");
	}

	[Fact]
	public void ChangingTheInteriorGivesTheShopItsLayoutAndTakesThePrice()
	{
		Start();
		// The interior list comes from its own call with the shop's id and is not part of Start.
		Stage.Sync(h => APIShopintGetShopIntList.Exec(h, StatusAccessor.Status.MyStatus.ShopID, 0), StatusAccessor.Status.Master.SetUpShopInteriorList);
		ItemShopInterior lInterior = StatusAccessor.Status.Master.ShopInteriorList.Find(i => i.ItemId == "1002");
		// Giving the price plus 2000 means exactly 2000 must be left after paying.
		StatusAccessor.Status.MyStatus.Gold = lInterior.Gold + 2000;
		// The answer's lines are the interior's id, its name and the price taken.
		Stage.Respond("ramen-game/shopint/change_shop_int.api", "1002", "広いお店", lInterior.Gold.ToString());
		// what ShopChange fills in for the interior picked
		DialogShopChange lDialog = new GameObject("DialogShopChange").AddComponent<DialogShopChange>();
		lDialog.itemId = "1002";

		Stage.Tap(lDialog.ChangeClicked);
		// The call stores the answered name in a static, which the test waits on.
		Assert.True(Player.RunUntil(() => APIShopintChangeShopInt.ItemName == "広いお店", 30), "the change was not answered");
		// DialogShopChange's handler does this after it has put up its completion dialog, a prefab.
		StatusAccessor.Status.MyStatus.ShopStatus.ChangeShopInterior();

		Assert.Equal("1", Stage.Sent("shopint/change_shop_int.api", "shop_id"));
		Assert.Equal("1002", Stage.Sent("shopint/change_shop_int.api", "item_id"));
		ShopStatus lShop = StatusAccessor.Status.MyStatus.ShopStatus;
		Assert.Equal("1002", lShop.LayoutID);
		Assert.Equal("広いお店", lShop.LayoutName);
		// After the change, the shop's labor count takes the interior's MaxLaborCount.
		Assert.Equal(lInterior.MaxLaborCount, lShop.LaborCount);
		Assert.Equal(2000, StatusAccessor.Status.MyStatus.Gold);
	}

	// Lines per topping in the topping master; the book number is the one before the last.
	const int MASTER_TOPPING_LINES = 27;
	/// <summary>
	/// These are short aliases for the book's statuses, used in the expected arrays.
	/// </summary>
	const RamenZukanZukanItemSkelton.Status Have = RamenZukanZukanItemSkelton.Status.HAVE;
	const RamenZukanZukanItemSkelton.Status None = RamenZukanZukanItemSkelton.Status.UNDEFINED;

	// The toppings' sub categories in the topping master (404: the special one made from 401).
	static readonly Dictionary<string, string> SUB_CATEGORY = new Dictionary<string, string> { { "401", "1" }, { "402", "3" }, { "403", "4" }, { "404", "1" } };

	/// <summary>
	/// The user's topping list holding the toppings given, 5 of each.
	/// </summary>
	static string[] UserToppings(params string[] iItemIds)
	{
		// The count of toppings comes first, then five lines for each one.
		List<string> lLines = new List<string> { iItemIds.Length.ToString() };
		foreach (string lId in iItemIds)
		{
			// Each topping is given as id, type 4, its sub category, a made-up name and a count of
			// 5. An id missing from SUB_CATEGORY throws.
			lLines.AddRange(new[] { lId, "4", SUB_CATEGORY[lId], "topping" + lId, "5" });
		}
		return lLines.ToArray();
	}

	/// <summary>
	/// This is the base of the store, inventory and book tests: the sign-in, then the topping
	/// master and the user's toppings, each set up into the status.
	/// </summary>
	static void Start()
	{
		Stage.SignIn();
		Stage.Sync(h => APIMasterspGetToppingMaster.Exec(h), StatusAccessor.Status.Master.SetUpTopping);
		Stage.Sync(h => APIToppingUserTopping.Exec(h, "0", 0, 0), StatusAccessor.Status.MyStatus.SetUpTopping);
	}

	/// <summary>
	/// The store with its tabs and grid, opened as its scene does, on the topping tab.
	/// </summary>
	static RamenShopRoot OpenShop()
	{
		RamenShopRoot lShop = new GameObject("RamenShopRoot").AddComponent<RamenShopRoot>();
		lShop.bigCategoryTab = Tab();
		lShop.midAvatarpartsTab = Tab();
		lShop.tabTipsObject = new GameObject("Tips");
		lShop.noahButtonObject = new GameObject("Noah");
		lShop.itemDisplayGrid = Grid<RamenShopUIGridAdopter>();
		// One frame lets the root start before initialize2 runs.
		Player.Step();
		lShop.initialize2(string.Empty);
		Assert.True(Player.RunUntil(() => lShop.itemDataHolder.isGetNew, 30), "no new-items list");
		// Setting selectedIndex and then calling tabClicked does what a tap on the topping tab
		// (index 1) would.
		lShop.bigCategoryTab.selectedIndex = 1;
		lShop.tabClicked(RamenShopCategoryTab.TAB_KIND.BIG, 1);
		// isGet4 marks that the topping list has arrived.
		Assert.True(Player.RunUntil(() => lShop.itemDataHolder.isGet4, 30), "no topping list");
		return lShop;
	}

	/// <summary>
	/// The collection book, opened as its scene does; it loads the user's lists and shows the
	/// toppings.
	/// </summary>
	static RamenZukanRoot OpenBook()
	{
		// Beyond Start, the book also reads the soup recipe and noodle masters and the user's
		// soup, recipe and noodle lists.
		Stage.Sync(h => APIMasterspGetSouprecipeMaster.Exec(h), StatusAccessor.Status.Master.SetUpSoupRecipe);
		Stage.Sync(h => APIMasterspGetNoodleMaster.Exec(h), StatusAccessor.Status.Master.SetUpNoodle);
		Stage.Sync(h => APISouprecipeUserSoupRecipe.Exec(h, "0", 0, 0), StatusAccessor.Status.MyStatus.SetUpSoupRecipe);
		Stage.Sync(h => APISoupUserSoupCompWe.Exec(h, StatusAccessor.Status.MyStatus.ShopID, 0, 0), StatusAccessor.Status.MyStatus.SetUpSoup);
		Stage.Sync(h => APINoodleUserNoodle.Exec(h, "0", 0, 0), StatusAccessor.Status.MyStatus.SetUpNoodle);
		RamenZukanRoot lBook = new GameObject("RamenZukanRoot").AddComponent<RamenZukanRoot>();
		lBook.bigCategoryTab = Tab();
		lBook.midToppingTab = Tab();
		lBook.midSoupRecepiTab = Tab();
		lBook.midNoodleTab = Tab();
		lBook.midSpecialTab = Tab();
		lBook.itemDisplayGrid = Grid<RamenZukanUIGridAdopter>();
		Player.Step();
		lBook.initialize2();
		// The filtered list stays null until the book has loaded and shown its items.
		Assert.True(Player.RunUntil(() => lBook.filteredSkeltonList != null, 30), "the book was not shown");
		return lBook;
	}

	static RamenInventoryRoot OpenInventory()
	{
		RamenInventoryRoot lInventory = new GameObject("RamenInventoryRoot").AddComponent<RamenInventoryRoot>();
		lInventory.bigCategoryPanel = Tab();
		lInventory.midCatTopping = Tab();
		lInventory.midCatNoodle = Tab();
		lInventory.midCatSoupRecepi = Tab();
		lInventory.itemDisplayGrid = Grid<RamenInventoryUIGridAdopter>();
		Player.Step();
		lInventory.initialize2();
		Assert.True(Player.RunUntil(() => lInventory.filteredSkeltonList != null, 30));
		return lInventory;
	}

	/// <summary>
	/// A grid cell of the store showing the item of the list that the store shows.
	/// </summary>
	static RamenShopShopItem Cell(RamenShopRoot iShop, string iItemId)
	{
		RamenShopShopItem lCell = new GameObject("Cell").AddComponent<RamenShopShopItem>();
		// First throws if the item is not in the store's current list.
		lCell.skeltonref = iShop.selectedSkeltonList.First(s => s.itemToppingDataRef.ItemId == iItemId);
		return lCell;
	}

	static RamenShopCategoryTab Tab()
	{
		RamenShopCategoryTab lTab = new GameObject("Tab").AddComponent<RamenShopCategoryTab>();
		// Empty lists let the tab's code iterate them without any buttons.
		lTab.buttonList = new List<GameObject>();
		lTab.indexList = new List<GameObject>();
		return lTab;
	}

	/// <summary>
	/// A scrolling grid in its clipping panel.
	/// </summary>
	static GameObject Grid<T>() where T : LiteUIGridAdapter
	{
		// The grid is returned, not the panel, and it sits as the child of a UIPanel, as a
		// scrolling grid does.
		GameObject lPanel = new GameObject("Panel");
		lPanel.AddComponent<UIPanel>();
		GameObject lGrid = new GameObject("Grid");
		lGrid.transform.parent = lPanel.transform;
		lGrid.AddComponent<LiteUIGrid>();
		lGrid.AddComponent<T>();
		return lGrid;
	}
}
