/*
 * Runs the shop's own flows against the Stage server: meals sold and sent in a batch, level-up
 * slot opening, soup cooking from the soup screen through to taking it in, buying a missing
 * recipe, selling a slot out for coins, and laying out the shop from its template. Each test loads
 * the shop through Stage.LoadShop, then builds only the scene objects its path touches. MainShop
 * builds Main with its ramen button, and OpenSoupScreen pushes Main and then the soup screen
 * through the Loader and wires that screen's slot row and dialog prefab. The checks read the sent
 * parameters and MyStatus.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	public ShopTests()
	{
		Stage.Reset();
	}

	[Fact]
	public void AMealIsCountedAndSentWithItsSlot()
	{
		Stage.LoadShop();
		Main lMain = MainShop();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		SlotItemRamen lRamen = lStatus.RamenSlot.GetRamen(1);
		Assert.Equal(20, lRamen.Count);

		// The sold notification takes one bowl from slot 1 at once, before anything is sent: 20
		// becomes 19 and SellCount 1.
		NotificationCenter.DefaultCenter.PostNotification(null, GhostManager.OnRamenSold, new Dictionary<string, object> { { "order", lRamen } });
		Assert.Equal(1, lRamen.SellCount);
		Assert.Equal(19, lRamen.Count);

		Stage.Respond("ramen-game/operation/multi_omatase_and_sell.api",
			"5", "135", "100", "200", "N", "5", "135", "100", "200", "N", "300", "10", "1", "1", "3001", "19", "N", "5350", "135");
		// The batch send; its answer sets gold to 5350 and exp to 135.
		lMain.DoMultiOmataseAndSell(false, false);
		Assert.True(Player.RunUntil(() => lStatus.Gold == 5350, 30));
		// Stage.Params gives the request's parameter text, where the sale appears under sell_ids.
		Assert.Contains("sell_ids:10001", Stage.Params("operation/multi_omatase_and_sell.api"));
		Assert.Equal(135, lStatus.Exp);
		// After the send the count stays 19 and SellCount is back to 0.
		Assert.Equal(19, lRamen.Count);
		Assert.Equal(0, lRamen.SellCount);
	}

	[Fact]
	public void ALevelUpOpensTheSlotsThatTheCheckGives()
	{
		Stage.LoadShop();
		Main lMain = MainShop();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		Stage.Respond("ramen-game/operation/multi_omatase_and_sell.api",
			"6", "210", "200", "400", "Y", "6", "210", "200", "400", "Y", "0", "0", "0", "N", "5000", "210");
		Stage.Respond("ramen-game/operation/check_slot.api",
			"3", "1", "1", "2000", "20", "12", "2", "1", "6000", "120", "8", "3", "2", "0", "0", "0");
		// With this answer's level-up the slot check follows; the wait ends once four ramen slots
		// exist.
		lMain.DoMultiOmataseAndSell(true, false);
		Assert.True(Player.RunUntil(() => lStatus.RamenSlot.Count == 4, 30));

		Assert.Equal(6, lStatus.Level);
		// The level-up refills stamina to its maximum.
		Assert.Equal(lStatus.MaxStamina, lStatus.Stamina);
		// The new fourth slot, index 3, holds no ramen yet.
		Assert.Null(lStatus.RamenSlot[3]);
		// The check answer also sets each slot kind's next price and level: ramen 2000 gold, 20
		// coins, level 12; soup 6000 gold, level 8; and 7 topping slots.
		Assert.Equal(2000, lStatus.RamenSlot.Gold);
		Assert.Equal(20, lStatus.RamenSlot.Coin);
		Assert.Equal(12, lStatus.RamenSlot.Level);
		Assert.Equal(4, lStatus.SoupSlot.Count);
		Assert.Equal(6000, lStatus.SoupSlot.Gold);
		Assert.Equal(8, lStatus.SoupSlot.Level);
		Assert.Equal(7, lStatus.ToppingSlotCount);
	}

	[Fact]
	public void ASoupStartedFromTheSoupScreenIsDoneAfterItsTimeAndTakenIn()
	{
		// Four slots: 1 finished, 2 cooking, 3 and 4 empty.
		string[] lShipped = Stage.Shipped("ramen-game/soup/user_soup.api");
		// Index 3 of the shipped soup answer is set to 4, giving four soup slots.
		lShipped[3] = "4";
		Stage.Respond("ramen-game/soup/user_soup.api", lShipped);
		Stage.LoadShop();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		new GameObject("Map").AddComponent<Map>();
		// A Map object is made first, as Main's scene holds one.
		MakeSoupSceneController lScene = OpenSoupScreen();
		// Main sent slot 1, which is busy: the recipe picked goes to the first empty slot.
		lScene.OnSelectRecipe("101");
		// Slot 1 is busy, so the dialog opens for slot 3, the first empty one.
		Assert.Equal(3, CurrentSoupInfo().SlotNo);
		Stage.Tap(CurrentSoupInfo().CloseClicked);

		// The player taps the empty slot 4 and picks the recipe again.
		SoupCell lEmpty = lScene.soupSlot.GetSlotItem<SoupCell>(4);
		// A press followed by a release is one tap on the cell.
		lEmpty.OnPress(true);
		lEmpty.OnPress(false);
		lScene.OnSelectRecipe("101");
		long lGold = lStatus.Gold;
		// The recipe's gold price, read from the master for the check below.
		int lCost = StatusAccessor.Status.Master.GetPriceGold("1", "101");
		// The server's soups now hold the new one in slot 4, with 300 ms to go.
		Stage.Respond("ramen-game/soup/user_soup.api", lShipped.Take(4)
			.Concat(new[] { "3", "4", "101", "3", "1", "しょうゆスープ", "60000", "300" }).Concat(lShipped.Skip(5)).ToArray());
		// The answer preset above keeps the first four fields of the shipped soups, puts the
		// eight-field soup of slot 4 where the fifth field was, and keeps the rest; CreateClicked
		// then starts it and returns to Main.
		Stage.Tap(CurrentSoupInfo().CreateClicked);
		Assert.True(Stage.RunFramesUntil(() => Loader.Instance.CurrentScene == Loader.Instance.Main, 5));
		Assert.Contains("slot_no:4;soup_recipe_id:101", Stage.Params("soup/soup_start.api"));
		// Gold falls by exactly the recipe's price.
		Assert.Equal(lGold - lCost, lStatus.Gold);
		// A new cell bound to slot 4 shows cooking first, then completed once the 300 ms have run,
		// within five frames.
		SoupCell lCell = new GameObject("SoupCell").AddComponent<SoupCell>();
		lCell.cooking = Stage.Child(lCell.gameObject, "Cooking");
		lCell.completed = Stage.Child(lCell.gameObject, "Completed");
		lCell.SlotNo = 4;
		lCell.Soup = lStatus.SoupSlot.GetSoup(4);
		Assert.True(lCell.cooking.activeSelf);
		Assert.True(Stage.RunFramesUntil(() => lCell.completed.activeSelf, 5));

		// A tap on the finished soup takes it in: the server moves it into the player's soups.
		Stage.Respond("ramen-game/soup/user_soup_comp_we.api", "2", "101", "1", "4", "102", "2", "1");
		Stage.Respond("ramen-game/soup/user_soup.api", lShipped);
		lCell.OnPress(true);
		lCell.OnPress(false);
		// The cell's soup empties once the answers are applied; the player then holds 4 of soup
		// 101 and slot 4 is cleared.
		Assert.True(Player.RunUntil(() => lCell.Soup.IsEmpty, 30));
		Assert.Equal(4, lStatus.ItemList.GetItemCount("3", "101"));
		Assert.Null(lStatus.SoupSlot.GetSoup(4));
	}

	[Fact]
	public void ARecipeThatThePlayerLacksIsBoughtInstead()
	{
		// The recipe answer lists 101 only, so 102 is not held.
		Stage.Respond("ramen-game/souprecipe/user_soup_recipe.api", "1", "101", "1", "1");
		Stage.LoadShop();
		MakeSoupSceneController lScene = OpenSoupScreen();

		lScene.OnSelectRecipe("102");
		DialogSoupInfo lInfo = CurrentSoupInfo();
		// Choosing a recipe not held opens the dialog in buy mode.
		Assert.Equal(DialogSoupInfo.DIALOG_MODE_BUY, lInfo.Mode);
		long lGold = StatusAccessor.Status.MyStatus.Gold;
		// The payment dialog's yes (a prefab) buys it for the dialog.
		APISouprecipeShopSoupRecipeBuy.Exec(lInfo, lInfo.SoupRecipeId, StatusAccessor.Status.MyStatus.ShopID);
		// The bought recipe is counted once it is in the item list; gold drops by its price.
		Assert.True(Player.RunUntil(() => StatusAccessor.Status.MyStatus.ItemList.GetItemCount("1", "102") == 1, 30));
		Assert.Equal(lGold - StatusAccessor.Status.Master.GetPriceGold("1", "102"), StatusAccessor.Status.MyStatus.Gold);
		Assert.Equal("102", Stage.Sent("souprecipe/shop_soup_recipe_buy.api", "item_id"));
	}

	[Fact]
	public void ASlotIsSoldOutForCoins()
	{
		Stage.LoadShop();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		SellingRamen lScreen = new GameObject("SellingRamen").AddComponent<SellingRamen>();
		GameObject lSlots = Stage.Child(lScreen.gameObject, "Slots");
		lSlots.AddComponent<UIGrid>();
		lScreen.ramenSlot = lSlots.AddComponent<UIRamenSlot>();
		lScreen.mSellTimeText = Stage.Child(lScreen.gameObject, "SellTime").AddComponent<UILabel>();
		// Slot 1 is selected before the sell button is pressed.
		lScreen.OnSelected(1);
		// The check answer gives the price of 30 that is awaited below.
		Stage.Respond("ramen-game/operation/check_sell_all_ramen.api", "1", "30");

		lScreen.OnPressButton(new GameObject("btnSellingRamen"));
		// Waits for one check request and the price it set.
		Assert.True(Player.RunUntil(() => Stage.Received("operation/check_sell_all_ramen.api").Count == 1 && APICheckSellAllRamen.Price == 30, 30));
		Assert.Contains("slot_no:1", Stage.Params("operation/check_sell_all_ramen.api"));
		// The dialog's yes (its prefab can't be had) sends the sale to the screen.
		Stage.Respond("ramen-game/operation/sell_all_ramen.api", "70", "11000", "180", "100", "200", "5", "1");
		// Sells slot 1 for the screen; its answer sets coins to 70, gold to 11000 and exp to 180.
		APISellAllRamen.Exec(lScreen, lStatus.ShopID, APICheckSellAllRamen.SlotNum);
		Assert.True(Player.RunUntil(() => lStatus.Coin == 70, 30));

		Assert.True(lStatus.RamenSlot.GetRamen(1).IsSoldOut);
		Assert.Equal(11000, lStatus.Gold);
		Assert.Equal(180, lStatus.Exp);
		// The screen's time label then shows the sold-out text.
		Assert.Equal("ラーメンは完売しました", lScreen.mSellTimeText.text);
	}

	[Fact]
	public void TheShopIsLaidOutFromItsTemplate()
	{
		Stage.LoadShop();
		// The shop template and the user's avatars are loaded for the layout.
		Stage.Sync(h => APIMasterspGetShopTemplate.Exec(h), StatusAccessor.Status.Master.SetUpShopTemplate);
		Stage.Sync(h => APIAvatarUserAvatar.Exec(h), StatusAccessor.Status.MyStatus.SetUpAvatar);
		// Main's map with the prefabs that it and its characters' manager hold.
		Map lMap = new GameObject("Map").AddComponent<Map>();
		// The map's manager and the prefabs it uses are plain objects.
		GhostManager lGhosts = lMap.gameObject.AddComponent<GhostManager>();
		lMap.manager = lGhosts;
		lMap.ramen = new GameObject("MapRamen");
		lGhosts.customerOrder = new GameObject("Order");
		lGhosts.customerHappy = new GameObject("Happy");
		lGhosts.customerAngry = new GameObject("Angry");
		lGhosts.soldPopup = new GameObject("SoldPopup");
		lGhosts.shadow = new GameObject("Shadow");
		bool lLaidOut = false;

		// ChangeLayout calls back when done; the template gives a 5 by 5 map with a door.
		lMap.ChangeLayout((s, m) => lLaidOut = true);
		Assert.True(Player.RunUntil(() => lLaidOut, 30), "the shop was not laid out");
		Assert.Equal(5, lMap.mapData.Width);
		Assert.Equal(5, lMap.mapData.Height);
		Assert.NotNull(lMap.Door);
	}

	// Main, and its soup button's push of the soup screen with the screen's content: the slot row
	// and the dialog's prefab.
	static MakeSoupSceneController OpenSoupScreen()
	{
		// Main is pushed first; the soup screen is then pushed with slot 1, as Main's soup button
		// does.
		Assert.True(Loader.Instance.PushScene(Loader.SceneMain, new RamenPacket(string.Empty)));
		Assert.True(Player.RunUntil(() => Loader.Instance.CurrentScene == Loader.Instance.Main, 30));
		Assert.True(Loader.Instance.PushScene(Loader.SceneMakeSoup, new RamenPacket(RamenPacket.KEY_SOUP_SLOT_NO_INT, 1)));
		Assert.True(Player.RunUntil(() => GameObject.Find("/MakeSoup") != null, 30));
		MakeSoupSceneController lScene = GameObject.Find("/MakeSoup").GetComponent<MakeSoupSceneController>();
		// The slot row and the dialog prefab are set as soon as the scene object exists, before
		// the wait for it to become the current scene.
		lScene.soupSlot = SoupSlots(lScene.gameObject);
		lScene.soupInfoPrefab = SoupInfo();
		Assert.True(Player.RunUntil(() => Loader.Instance.CurrentScene == lScene.gameObject, 30));
		return lScene;
	}

	// The soup screen's slot row, laid out from the player's soup slots.
	static UISoupSlot SoupSlots(GameObject iScene)
	{
		GameObject lRow = Stage.Child(iScene, "SoupSlot");
		// The row stays inactive while its components and prefab are added, so their Awake and
		// OnEnable run only on activation, with itemPrefab already set.
		lRow.SetActive(false);
		lRow.AddComponent<UIGrid>();
		UISoupSlot lSlots = lRow.AddComponent<UISoupSlot>();
		lSlots.itemPrefab = new GameObject("SoupCell");
		lSlots.itemPrefab.AddComponent<SoupCell>();
		lRow.SetActive(true);
		return lSlots;
	}

	// DialogSoupInfo's prefab: its buttons and its cost label.
	static GameObject SoupInfo()
	{
		GameObject lDialog = new GameObject("DialogSoupInfo");
		lDialog.AddComponent<BaseDialog>();
		foreach (string lButton in new[] { "Btn00_Create", "Btn01_Buy", "Btn02_Close" })
		{
			Stage.Child(lDialog, lButton).AddComponent<UIButton>();
		}
		Stage.Child(lDialog, "Cost").AddComponent<UILabel>();
		// DialogSoupInfo is added after its button and Cost children exist.
		lDialog.AddComponent<DialogSoupInfo>();
		return lDialog;
	}

	static DialogSoupInfo CurrentSoupInfo()
	{
		// The dialog shown on top, read through DialogManager.
		return DialogManager.Instance.Current.GetComponent<DialogSoupInfo>();
	}

	// The shop's scene as far as the sales need it: Main with the ramen button that it updates.
	static Main MainShop()
	{
		GameObject lObject = new GameObject("Main");
		// Main is kept inactive until its button fields are set, so its Awake and OnEnable see
		// them; Player.Step then advances it once.
		lObject.SetActive(false);
		Main lMain = lObject.AddComponent<Main>();
		lMain.towerButton = new GameObject("towerButton");
		lMain.ramenButton = new GameObject("ramenButton").AddComponent<RamenButton>();
		lMain.ramenButton.countLabel = lMain.ramenButton.gameObject.AddComponent<UILabel>();
		lObject.SetActive(true);
		Player.Step();
		return lMain;
	}
}
