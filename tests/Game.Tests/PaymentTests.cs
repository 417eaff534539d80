/*
 * Exercises the paid paths: unlocking a ramen slot with coins, and the coin shop's product list,
 * purchases, refused purchases that stay queued and are resent, and the monthly spending cap by
 * age. The constructor signs in and loads the soup, noodle and topping masters and the shop's
 * ramen slots, and the slot tests compare against that slot count. Shop builds the coin shop's
 * screen object by hand and waits until its rows exist, and Cell builds a locked ramen cell. The
 * assertions read the recorded requests, the player's Coin and the stored RECEIPTS key.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class PaymentTests
{
	/// <summary>
	/// PlayerPrefs key of stored receipts; the purchase tests that check it expect it empty when
	/// they end.
	/// </summary>
	const string RECEIPTS = "RECEIPTS";

	/// <summary>
	/// Runs before each test: the ramen-value fetch sets up the slots with SetUpItems(true), giving
	/// the SlotCount that the slot tests compare with.
	/// </summary>
	public PaymentTests()
	{
		Stage.Reset();
		Stage.SignIn();
		Stage.Sync(h => APIMasterspGetSouprecipeMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpSoupRecipe());
		Stage.Sync(h => APIMasterspGetNoodleMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpNoodle());
		Stage.Sync(h => APIMasterspGetToppingMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpTopping());
		Stage.Sync(h => APIOperationGetRamenValue.Exec(h, int.Parse(StatusAccessor.Status.MyStatus.ShopID)), () => StatusAccessor.Status.MyStatus.RamenSlot.SetUpItems(true));
	}

	[Fact]
	public void ASlotUnlockedForCoinsTakesThemAndOpensTheSlot()
	{
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		int lSlots = lStatus.RamenSlot.SlotCount;
		string[] lValue = Stage.Shipped("ramen-game/operation/get_ramen_value.api");
		// The refetch after payment will report one more slot than now, e.g. 3 becoming 4.
		lValue[0] = (lSlots + 1).ToString();
		Stage.Respond("ramen-game/operation/get_ramen_value.api", lValue);

		// the confirm dialog's yes
		Cell().OnConfirm(null, new Hashtable { { "OK", true } });

		Assert.True(Player.RunUntil(() => lStatus.RamenSlot.SlotCount == lSlots + 1, 30), "the slot did not open");
		// The SKU combines the slot-expansion type, "1", the shop ID and the new slot count.
		Assert.Equal(PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_EXPAND_SLOT, "1", lStatus.ShopID, (lSlots + 1).ToString()), Stage.Sent("platform/sa_payment.api", "sku_id"));
		Assert.Equal("10", Stage.Sent("platform/sa_payment.api", "price"));
		// The player starts with 100 coins (as the refused case shows) and pays the price of 10.
		Assert.Equal(90, lStatus.Coin);
	}

	[Fact]
	public void ARefusedSlotPaymentKeepsTheCoinsAndTheSlots()
	{
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		int lSlots = lStatus.RamenSlot.SlotCount;
		// The payment call is refused, so neither coins nor slots may change.
		Stage.Respond("ramen-entry/platform/sa_payment.api", "{result 5026}");

		Cell().OnConfirm(null, new Hashtable { { "OK", true } });
		Stage.Settle();

		Assert.Single(Stage.Received("platform/sa_payment.api"));
		Assert.Equal(100, lStatus.Coin);
		Assert.Equal(lSlots, lStatus.RamenSlot.SlotCount);
		// The ramen-value request was seen once, from the constructor: a refused payment does not
		// refetch the slots.
		Assert.Single(Stage.Received("operation/get_ramen_value.api"));
	}

	[Fact]
	public void TheCoinShopListsTheStoresProductsInThePlayersLevelByPrice()
	{
		// 500, 100, and 300 only from level 10 (the player is level 5)
		Stage.Respond("ramen-entry/platform/sa_android_get_products.api", "2", "0", "N", "3",
			"2", "racoin500", "ラーコイン500枚", "500", "", "0", "0", "0", "0", "0", "0", "2",
			"1", "racoin100", "ラーコイン100枚", "100", "", "0", "0", "0", "0", "0", "0", "1",
			"3", "racoin300", "ラーコイン300枚", "300", "", "10", "20", "0", "0", "0", "0", "3");

		// Of the three products the level-10 one is dropped at level 5, and the rest are sorted by
		// price, 100 then 500, though the answer lists 500 first.
		BuyRacoin lShop = Shop();

		Assert.Equal(new[] { "racoin100", "racoin500" }, lShop.itemObjList.Select(o => o.GetComponent<ProductItem>().item.ProductId));
		Assert.Equal("ラーコイン100枚", lShop.itemObjList[0].GetComponent<ProductItem>().Name);
		// Every row is placed under the shop's grid.
		Assert.All(lShop.itemObjList, o => Assert.Equal(lShop.grid.transform, o.transform.parent));
	}

	[Fact]
	public void APurchaseTheStoreLeavesUnpaidGivesNoCoins()
	{
		BuyRacoin lShop = Shop();

		// OnBuyButtonClick on the first row, racoin100, starts a purchase; no store purchase is
		// queued, so none completes.
		lShop.itemObjList[0].SendMessage("OnBuyButtonClick");
		Stage.Settle();

		Assert.Equal("racoin100", Stage.Sent("platform/sa_android_check_racoin.api", "product_id"));
		// Without a completed purchase only the check call goes out, never the buy call.
		Assert.Empty(Stage.Received("platform/sa_android_buy_racoin.api"));
		Assert.Equal(100, StatusAccessor.Status.MyStatus.Coin);
		Assert.False(Disabler.isShown, "the error did not reach the shop");
		Assert.Equal(string.Empty, PlayerPrefs.GetString(RECEIPTS));
	}

	[Fact]
	public void APaidPurchaseGoesToTheServerAndItsCoinsAreCounted()
	{
		BuyRacoin lShop = Shop();
		// Queues a completed store purchase, with its order id and signature, for the next buy.
		GoogleIAB.TestNextPurchase("GPA.0001", "signature-0001");

		lShop.itemObjList[0].SendMessage("OnBuyButtonClick");

		// 100 coins plus racoin100's 100 gives 200.
		Assert.True(Player.RunUntil(() => StatusAccessor.Status.MyStatus.Coin == 200, 30), "no coins counted");
		Assert.Equal("1", Stage.Sent("platform/sa_android_buy_racoin.api", "tran_id"));
		Assert.Contains("GPA.0001", Stage.Sent("platform/sa_android_buy_racoin.api", "purchase_data"));
		Assert.Equal("signature-0001", Stage.Sent("platform/sa_android_buy_racoin.api", "signature"));
		// No receipt is left stored once the purchase is counted.
		Assert.Equal(string.Empty, PlayerPrefs.GetString(RECEIPTS));
	}

	[Fact]
	public void APurchaseTheServerRefusesGivesNoCoinsAndIsSentAgainLater()
	{
		BuyRacoin lShop = Shop();
		GoogleIAB.TestNextPurchase("GPA.0002", "signature-0002");
		// The buy call is refused this time.
		Stage.Respond("ramen-entry/platform/sa_android_buy_racoin.api", "{result 5035}");

		lShop.itemObjList[0].SendMessage("OnBuyButtonClick");
		Stage.Settle();

		Assert.Single(Stage.Received("platform/sa_android_buy_racoin.api"));
		Assert.Equal(100, StatusAccessor.Status.MyStatus.Coin);
		Assert.False(Disabler.isShown, "the error did not reach the shop");
		// The refused purchase stays in the RamenIAB queue as one entry.
		Assert.Equal(1, lShop.purchaseObj.GetComponent<RamenIAB>().GetQueue());

		// the shop's offer to finish the purchase, once the server takes it
		Stage.Respond("ramen-entry/platform/sa_android_buy_racoin.api", Stage.Shipped("ramen-entry/platform/sa_android_buy_racoin.api"));
		// androidGetQueue resends the queued purchase; with the shipped answer it now counts,
		// leaving the queue empty.
		BuyRacoin.androidGetQueue(null, null);

		Assert.True(Player.RunUntil(() => StatusAccessor.Status.MyStatus.Coin == 200, 30), "no coins counted");
		Assert.Contains("GPA.0002", Stage.Sent("platform/sa_android_buy_racoin.api", "purchase_data"));
		Assert.Equal(0, lShop.purchaseObj.GetComponent<RamenIAB>().GetQueue());
	}

	/// <summary>
	/// Under 16, 4900 spent plus 100 is 5000, at the cap, and is bought, while 4901 plus 100 is
	/// 5001 and is refused; under 20 the same happens around 10000; over 20, even 100000 spent is
	/// bought.
	/// </summary>
	[Theory]
	[InlineData(DialogSelectAgeLimit.AgeType.UNDER_16, 4900, true)]
	[InlineData(DialogSelectAgeLimit.AgeType.UNDER_16, 4901, false)]
	[InlineData(DialogSelectAgeLimit.AgeType.UNDER_20, 9900, true)]
	[InlineData(DialogSelectAgeLimit.AgeType.UNDER_20, 9901, false)]
	[InlineData(DialogSelectAgeLimit.AgeType.OVER_20, 100000, true)]
	public void ABuyOverTheMonthlyCapOfTheAgeIsRefused(DialogSelectAgeLimit.AgeType iAge, int iSpent, bool iBought)
	{
		string[] lProducts = Stage.Shipped("ramen-entry/platform/sa_android_get_products.api");
		// Field 1 of the shipped products answer is set to the month's spending.
		lProducts[1] = iSpent.ToString();
		Stage.Respond("ramen-entry/platform/sa_android_get_products.api", lProducts);
		BuyRacoin lShop = Shop(iAge);

		// racoin100 costs 100; the caps are 5000 under 16 and 10000 under 20 (racoin_limit)
		lShop.itemObjList[0].SendMessage("OnBuyButtonClick");
		Stage.Settle();

		// A buy over the cap is refused before any check call is sent.
		Assert.Equal(iBought ? 1 : 0, Stage.Received("platform/sa_android_check_racoin.api").Count);
	}

	[Fact]
	public void ARefreshedProductListWithMoreProductsGetsARowForEach()
	{
		BuyRacoin lShop = Shop();
		// the list that the refresh after a purchase gets: a third product
		Stage.Respond("ramen-entry/platform/sa_android_get_products.api", "1", "0", "N", "3",
			"1", "racoin100", "ラーコイン100枚", "100", "", "0", "0", "0", "0", "0", "0", "1",
			"2", "racoin500", "ラーコイン500枚", "500", "", "0", "0", "0", "0", "0", "0", "2",
			"3", "racoin1000", "ラーコイン1000枚", "1000", "", "0", "0", "0", "0", "0", "0", "3");

		// Prepare refetches the product list into the same screen.
		lShop.purchaseObj.GetComponent<RamenIAB>().Prepare(lShop.gameObject);
		Stage.Settle();

		Assert.Equal(new[] { "racoin100", "racoin500", "racoin1000" }, lShop.itemObjList.Select(o => o.GetComponent<ProductItem>().item.ProductId));
		// Every row is active, the new third one included.
		Assert.All(lShop.itemObjList, o => Assert.True(o.activeSelf));
	}

	// helpers

	// The locked ramen slot on the shop map.
	static LockedCell Cell()
	{
		// The locked cell sits on a LockedCell child of a RamenSlot object.
		LockedCell lCell = Stage.Child(new GameObject("RamenSlot"), "LockedCell").AddComponent<LockedCell>();
		lCell.itemType = LockedCell.ItemType.ramen;
		return lCell;
	}

	// The coin shop's screen with what its scene holds (banner, product grid and row, offer
	// buttons, the input blocker), shown as the loader shows it to a player of iAge, once its product list is there.
	static BuyRacoin Shop(DialogSelectAgeLimit.AgeType iAge = DialogSelectAgeLimit.AgeType.OVER_20)
	{
		// The age limit is stored before the screen is shown, so the list and the cap follow iAge.
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.AgeLimit, (int)iAge);
		GameObject lRoot = new GameObject("BuyRacoin");
		BuyRacoin lShop = lRoot.AddComponent<BuyRacoin>();
		lShop.banner = Stage.Child(lRoot, "Banner");
		lShop.grid = Stage.Child(lRoot, "Grid").AddComponent<UIGrid>();
		Stage.Child(lRoot, "Tapjoy");
		Stage.Child(lRoot, "Cyber");
		Stage.Child(lRoot, "GetFree");
		GameObject lRow = new GameObject("ProductItem");
		ProductItem lItem = lRow.AddComponent<ProductItem>();
		lItem.mBuyButton = Stage.Child(lRow, "BuyButton").AddComponent<SGButton>();
		lItem.mLimitLevelObj = Stage.Child(lRow, "LimitLevel");
		lItem.mLimitLevelLabel = Stage.Child(lItem.mLimitLevelObj, "Label").AddComponent<UILabel>();
		lItem.mLimitCountLabel = Stage.Child(lRow, "LimitCount").AddComponent<UILabel>();
		lItem.description = Stage.Child(lRow, "OptText").AddComponent<UILabel>();
		Stage.Child(lRow, "Name").AddComponent<UILabel>();
		Stage.Child(lRow, "Description").AddComponent<UILabel>();
		// The row object serves as the prefab of every product row.
		lShop.productItemPrefab = lRow;
		Stage.Blocker(lRoot);
		// DoShowScene is sent to the root as the loader sends it; the wait then lasts until the
		// product rows are made.
		lRoot.SendMessage("DoShowScene", new RamenPacket(string.Empty));
		Assert.True(Player.RunUntil(() => lShop.itemObjList.Count > 0, 30), "no product list");
		Stage.Settle();
		return lShop;
	}
}
