/*
 * Each test resets the game and logs in, replaces an answer with Stage.Respond where it needs
 * other data, and makes the call with Stage.Call. It then runs the status's own set-up method,
 * because the call only fetches. The checks read the status objects, the stamina timer or the
 * requests the server received.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class StatusTests
{
	static MyStatus My => StatusAccessor.Status.MyStatus;

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from Stage.Reset and a login
	/// and runs only the sync steps it needs itself.
	/// </summary>
	public StatusTests()
	{
		Stage.Reset();
		Stage.Login();
	}

	// One topping master line: ItemId, TypeId, CategoryId, ItemName, then the fields up to PublishDate.
	static string[] Topping(string iId, string iSubCategory, string iName)
	{
		// Each topping has 27 fields, the count that StoreTests calls MASTER_TOPPING_LINES. The
		// 16th field, 50, is what the first test reads back as PriceGold.
		return new[] { iId, "4", iSubCategory, iName, "かな", "説明", "1", "0", "0", "1", "0", "0", "1", "10", "0", "50", "0", "0", "N", "0", "1", "1", "N", "Y", "N", "1", "1400000000000" };
	}

	[Fact]
	public void AMasterFillsTheStatusAndItsItemsAreFoundByCategoryAndId()
	{
		// A count line of 2, then two toppings of 27 lines each, then one closing line.
		Stage.Respond("ramen-game/mastersp/get_topping_master.api", new[] { "2" }.Concat(Topping("411", "1", "煮卵")).Concat(Topping("412", "3", "メンマ")).Append("hash-t").ToArray());
		Assert.True(Stage.Call(h => APIMasterspGetToppingMaster.Exec(h)));
		StatusAccessor.Status.Master.SetUpTopping();
		ItemTopping lItem = StatusAccessor.Status.GetItemInDictionary<ItemTopping>("4", "412");
		Assert.Equal("メンマ", lItem.ItemName);
		Assert.Equal("3", lItem.ItemSubCategory);
		Assert.Equal(50, lItem.PriceGold);
		// The same item id under type 2 finds nothing, so the lookup goes by type and id together.
		Assert.Null(StatusAccessor.Status.GetItemInDictionary<ItemTopping>("2", "412"));
	}

	[Fact]
	public void ItemCountsFollowWhatIsGot()
	{
		Assert.True(Stage.Call(h => APIMasterspGetToppingMaster.Exec(h)));
		StatusAccessor.Status.Master.SetUpTopping();
		// The user holds 10 of topping 402, given as a count line and then id, type, sub category,
		// name and count.
		Stage.Respond("ramen-game/topping/user_topping.api", "1", "402", "4", "3", "ねぎ", "10");
		Assert.True(Stage.Call(h => APIToppingUserTopping.Exec(h, "0", 0, 0)));
		My.SetUpTopping();
		UserItemList lItems = My.ItemList;

		// A reward adds to what is held (Mission, DialogAte); a first one is added to the list.
		My.GotItem("4", "402", 3, false, true);
		// Topping 401 is not held yet, so it gets a new entry of 2, while 402 goes from 10 to 13.
		My.GotItem("4", "401", 2, true, true);
		Assert.Equal(13, lItems.GetItemCount("4", "402"));
		Assert.Equal(2, lItems.GetItemCount("4", "401"));
		Assert.Equal(-1, lItems.GetItemCount("4", "403", -1));
	}

	// get_status with the stamina, its maximum and the next recovery due now.
	static void RespondStamina(int iStamina, int iMax)
	{
		string[] lLines = Stage.Shipped("ramen-game/operation/get_status.api");
		// The last three lines of the shipped get_status are replaced by the stamina, its maximum
		// and the next recovery time.
		lLines[lLines.Length - 3] = iStamina.ToString();
		lLines[lLines.Length - 2] = iMax.ToString();
		lLines[lLines.Length - 1] = "{now}";
		Stage.Respond("ramen-game/operation/get_status.api", lLines);
	}

	[Theory]
	[InlineData(3, 5, 4, true)]
	[InlineData(4, 5, 5, false)]
	public void StaminaRecoversOneWhenItsTimeComesAndWaitsAgainBelowTheMaximum(int iStamina, int iMax, int iAfter, bool iWaitsAgain)
	{
		Assert.True(Stage.Call(h => APIOperationGetSettings.Exec(h)));
		StatusAccessor.Status.ServerStatus.SetUpStatus();
		int lInterval = StatusAccessor.Status.ServerStatus.GetInt(ServerStatus.PARAM_STAMINA_INT, 0);
		Assert.True(lInterval > 0, "no stamina interval in the settings");
		RespondStamina(iStamina, iMax);
		Assert.True(Stage.Call(h => APIOperationGetStatus.Exec(h)));
		My.SetStatus();

		// With 3 of 5, the stamina rises to 4 and the timer restarts with time left because 4 is
		// still below 5. With 4 of 5, it reaches 5 and the timer shows none left. The extra Step
		// checks that the recovery happens only once.
		Assert.True(Player.RunUntil(() => My.Stamina == iAfter, 5));
		Player.Step();
		Assert.Equal(iAfter, My.Stamina);
		int lLeft = StaminaTimer.Instance.Timer();
		Assert.Equal(iWaitsAgain, lLeft > 0);
		Assert.True(lLeft <= lInterval);
	}

	[Fact]
	public void ARefreshOfTheRamenSlotsOpensNewOnesEmptyAndKeepsTheSalesNotYetSent()
	{
		Assert.True(Stage.Call(h => APIMasterspGetToppingMaster.Exec(h)));
		StatusAccessor.Status.Master.SetUpTopping();
		Assert.True(Stage.Call(h => APIOperationGetRamenValue.Exec(h, 1)));
		My.RamenSlot.SetUpItems(true);
		SlotItemRamen lOnSale = My.RamenSlot.GetRamen(1);
		lOnSale.SellCount = 3;

		// A slot more (as after an unlock), the next one at level 20 for 30 coins, 12 bowls left.
		string[] lFour = Stage.Shipped("ramen-game/operation/get_ramen_value.api");
		// Fields 0, 1, 3 and 13 of the shipped answer are read by the assertions below as the slot
		// count, the next slot's level, its coin price and slot 1's bowls left.
		lFour[0] = "4";
		lFour[1] = "20";
		lFour[3] = "30";
		lFour[13] = "12";
		Stage.Respond("ramen-game/operation/get_ramen_value.api", lFour);
		Assert.True(Stage.Call(h => APIOperationGetRamenValue.Exec(h, 1)));
		My.RamenSlot.SetUpItems(true);

		Assert.Equal(4, My.RamenSlot.Count);
		Assert.Null(My.RamenSlot[3]);
		Assert.Equal(20, My.RamenSlot.Level);
		Assert.Equal(30, My.RamenSlot.Coin);
		// The slot object itself survives the refresh, so its SellCount of 3 stays, while its bowl
		// count takes the new 12.
		Assert.Same(lOnSale, My.RamenSlot.GetRamen(1));
		Assert.Equal(12, lOnSale.Count);
		Assert.Equal(new[] { 10003 }, My.RamenSlot.GetSales());
	}

	[Fact]
	public void ASoupSlotBoughtWithCoinsIsTheNextEmptyOne()
	{
		Assert.True(Stage.Call(h => APIOperationGetShopInfo.Exec(h, "1")));
		My.ShopStatus.SetUp();
		My.Coin = 100;
		string[] lTwoSoups = { "1", "101", "3", "1", "しょうゆスープ", "60000", "0", "2", "102", "3", "2", "みそスープ", "120000", "0" };
		// In the header 3, 5000, 10, 2, 2, the third field is the slot price (10, sent with the
		// payment) and the fourth is the slot count. Both slots hold soups, so GetEmptySlot gives
		// -1.
		Stage.Respond("ramen-game/soup/user_soup.api", new[] { "3", "5000", "10", "2", "2" }.Concat(lTwoSoups).ToArray());
		Assert.True(Stage.Call(h => APISoupUserSoup.Exec(h, "1")));
		My.SoupSlot.SetUpItems();
		Assert.Equal(-1, My.SoupSlot.GetEmptySlot());

		// The locked cell's confirm: the payment, then the soup slots again, one more.
		Stage.Respond("ramen-entry/platform/sa_payment.api", "order-1", "90", "1", "OK", "3", "2", "1", "1", "N", "N");
		// This is the refetch after the payment: price 20 and three slots, with the same soups.
		Stage.Respond("ramen-game/soup/user_soup.api", new[] { "6", "8000", "20", "3", "2" }.Concat(lTwoSoups).ToArray());
		GameObject lCell = new GameObject("LockedCell");
		lCell.transform.parent = new GameObject("SoupSlot").transform;
		lCell.AddComponent<LockedCell>().itemType = LockedCell.ItemType.soup;
		Player.Step();
		lCell.GetComponent<LockedCell>().OnConfirm(null, new Hashtable { { "OK", true } });

		Assert.True(Player.RunUntil(() => My.SoupSlot.SlotCount == 3, 10), "the slot did not open");
		Assert.Contains(";price:10;", Stage.Received("platform/sa_payment.api")[0]["params"]);
		Assert.Equal(90, My.Coin);
		// Slots count from 1, as GetSoup(2) finds the second soup, so the new empty slot is 3.
		Assert.Equal(3, My.SoupSlot.GetEmptySlot());
		Assert.Equal("102", My.SoupSlot.GetSoup(2).ItemId);
		Assert.Equal(20, My.SoupSlot.Coin);
	}
}
