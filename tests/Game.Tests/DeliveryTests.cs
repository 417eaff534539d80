/*
 * Runs the delivery, card-game and topping-synthesis screens against canned replies and checks the
 * items, gold, level and labels they leave. The constructor resets, signs in and syncs the
 * topping, labor-skill, labor and labor-ability masters and the user's toppings, so item and staff
 * names resolve and item counts start from the reply's values. Screens are built as bare objects
 * holding the children their code looks up by name. The card game gets its cards through its
 * private field, and helpers select the delivery area, build the result dialog and fill the
 * synthesis slots.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class DeliveryTests
{
	public DeliveryTests()
	{
		Stage.Reset();
		Stage.SignIn();
		// Each Sync fetches a master and then runs its set-up, which copies the answer into the
		// status; GetItemName and GetItem below read from it.
		Stage.Sync(h => APIMasterspGetToppingMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpTopping());
		Stage.Sync(h => APIMasterspGetLaborSkillMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpLaborSkill());
		Stage.Sync(h => APIMasterspGetLaborMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpLabor());
		Stage.Sync(h => APIMasterspGetLaborAbilityMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpLaborAbility());
		// The user's toppings give the item counts that the card-game and synthesis tests start
		// from.
		Stage.Sync(h => APIToppingUserTopping.Exec(h, "0", 0, 0), () => StatusAccessor.Status.MyStatus.SetUpTopping());
	}

	/// <summary>
	/// Trace: a success adds the 300 of sales to 5000 gold for 5300 and takes level 6 with 230 exp;
	/// a failure leaves 5000, level 5 and 120 exp.
	/// </summary>
	[Theory]
	[InlineData("Y", 5300L, 6, 230L)]
	[InlineData("N", 5000L, 5, 120L)]
	public void ADeliveryResultPaysTheSalesAndSetsTheLevelOnlyWhenItSucceeded(string iSuccess, long iGold, int iLevel, long iExp)
	{
		SelectDelivery("1");
		// success, jackpot, texts, sales, exp, skills, rewards (topping 402 x2), level 6 with 230 exp
		Stage.Respond("ramen-game/delivery/delivery_result.api", iSuccess, "N", "result", "message", "300", "110",
			"1", "1", "1", "4", "402", "2", "6", "230", "200", "400", "Y");
		// The result call names the selected area's delivery id.
		Assert.True(Stage.Call(h => APIDeliveryDeliveryResult.Exec(h, DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId)));

		DialogDeliveryResult lDialog = ResultDialog();
		// Initialize fills the labels and puts a reward panel from the prefab under content.
		lDialog.Initialize();

		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		Assert.Equal("1", Stage.Sent("delivery/delivery_result.api", "delivery_id"));
		Assert.Equal(iGold, lStatus.Gold);
		Assert.Equal(iLevel, lStatus.Level);
		Assert.Equal(iExp, lStatus.Exp);
		Assert.Equal("300", lDialog.sellLabel.text);
		DeliveryItemGetPanel lReward = lDialog.content.GetComponentInChildren<DeliveryItemGetPanel>();
		// The reward panel shows the master's name for topping 402 and the count of 2 from the
		// reply.
		Assert.Equal(StatusAccessor.Status.Master.GetItemName("4", "402"), lReward.Name);
		Assert.Equal(2, lReward.HasCount);
	}

	[Fact]
	public void ACancelledDeliveryCallsTheStaffBackAndReloadsTheList()
	{
		SelectDelivery("1");
		// After the cancel the server lists no staff out: area 1 is free again.
		string[] lList = Stage.Shipped("ramen-game/delivery/delivery_list.api");
		lList[0] = "0";
		lList[17] = "";
		lList[18] = "0";
		Stage.Respond("ramen-game/delivery/delivery_list.api", lList);
		DialogDeliveryCancel lDialog = new GameObject("DialogDeliveryCancel").AddComponent<DialogDeliveryCancel>();
		lDialog.laborIcon = Icon(lDialog.gameObject);
		lDialog.iconObj = Stage.Child(lDialog.gameObject, "Icon");
		lDialog.description = Stage.Child(lDialog.gameObject, "Description").AddComponent<UILabel>();
		// Initialize reads the selected delivery, which gives staff member 602 and a description
		// with that member's name.
		lDialog.Initialize();

		// PushCancel sends the cancel and then reloads the delivery list; TaskNum falls to 0 once
		// the reload is done.
		lDialog.PushCancel();

		Assert.True(Player.RunUntil(() => APIDeliveryDeliveryList.TaskNum == 0, 30), "the list was not reloaded");
		Assert.Equal("1", Stage.Sent("delivery/delivery_cancel.api", "delivery_id"));
		Assert.Equal("602", lDialog.cancelId);
		Assert.Contains(StatusAccessor.Status.Master.GetItem<ItemLabor>("6", "602").ItemName, lDialog.description.text);
		// The reloaded entry has no completion time, so area 1 is free.
		Assert.Equal(0L, APIDeliveryDeliveryList.GetDeliveryItemById("1").CompletionTime);
	}

	[Fact]
	public void ACardTurnedUpShowsItsPrizeAndCountsTheTicketsTheServerLeft()
	{
		Concentration lGame = CardGame();
		Stage.Answered<APIConcentrationGetCurrentSheet>(() => APIConcentrationGetCurrentSheet.Exec(lGame, "0"));
		lGame.OnClickTurnUpButton();
		ConcentrationCard lCard = Cards(lGame)[0];

		lCard.OnClickCard();
		lCard.OnClickCard();

		Assert.True(Player.RunUntil(() => lCard.IsOpened, 30), "the card did not turn up");
		// The first card goes out as card_idx 0; the reply gives it card id 1 and the prize
		// topping 401.
		Assert.Equal("0", Stage.Sent("concentration/turn_up.api", "card_idx"));
		Assert.Equal("1", lCard.CardId);
		Assert.Equal(StatusAccessor.Status.Master.GetItemName("4", "401"), SGUtils.FindRecursive(lCard.gameObject, "Label_ItemName").GetComponent<UILabel>().text);
		// The ticket count comes from the turn-up reply: 9 tickets, shown as "x 9 枚所持".
		Assert.Equal(9, StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", "402"));
		Assert.Equal("x 9 枚所持", SGUtils.FindRecursive(lGame.gameObject, "Label_TicketCount").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheCardGameOpensOnlyWithTheTicketsATurnCosts()
	{
		Concentration lGame = CardGame();
		Stage.Answered<APIConcentrationGetCurrentSheet>(() => APIConcentrationGetCurrentSheet.Exec(lGame, "0"));
		// the tickets (topping 402, sub category 3) held; a turn costs 1
		StatusAccessor.Status.MyStatus.UseItem("4", "3", APIConcentrationGetCurrentSheet.TicketID, 0);

		lGame.OnClickTurnUpButton();
		Cards(lGame)[0].OnClickCard();
		Cards(lGame)[0].OnClickCard();
		// Settling lets any queued work run, so the empty request list shows that no turn was
		// tried.
		Stage.Settle();

		// The cover stays up when the tickets fall short.
		Assert.True(SGUtils.FindRecursive(lGame.gameObject, "CardDisabler").activeSelf);
		Assert.Empty(Stage.Received("concentration/turn_up.api"));
	}

	[Fact]
	public void TwoToppingsFuseIntoANewOneForThePrice()
	{
		Assert.True(Stage.Call(h => APISynthGetSynthList.Exec(h)));
		// 402 x2 and 403 x1 go in; 8 and 1 are left, and one 401 comes out.
		Stage.Respond("ramen-game/synth/synth.api", "4", "3", "402", "8", "4", "4", "403", "1", "4", "1", "401", "1", "N", "N");
		SynthTopping lSynth = Synth();

		Stage.Answered<APISynthSynth>(() => lSynth.gameObject.SendMessage("OnDecide"));

		Assert.Equal("402", Stage.Sent("synth/synth.api", "item_id1"));
		// The left slot goes out as item_id1, with num1 as 2.
		Assert.Equal("2", Stage.Sent("synth/synth.api", "num1"));
		UserItemList lItems = StatusAccessor.Status.MyStatus.ItemList;
		Assert.Equal(8, lItems.GetItemCount("4", "402"));
		Assert.Equal(1, lItems.GetItemCount("4", "403"));
		// 5 held, the price (3, paid in synth_gold's 401) taken and the new one added
		Assert.Equal(5 - APISynthGetSynthList.SynthItems[0].Price + 1, lItems.GetItemCount("4", "401"));
	}

	[Fact]
	public void ARefusedSynthFreesTheScreenAndTakesNothing()
	{
		Assert.True(Stage.Call(h => APISynthGetSynthList.Exec(h)));
		// Code 9625 refuses the synthesis.
		Stage.Respond("ramen-game/synth/synth.api", "{result 9625}");
		SynthTopping lSynth = Synth();
		UserItemList lItems = StatusAccessor.Status.MyStatus.ItemList;
		int l401 = lItems.GetItemCount("4", "401");
		int l402 = lItems.GetItemCount("4", "402");

		Stage.Answered<APISynthSynth>(() => lSynth.gameObject.SendMessage("OnDecide"));

		// the decide button works again
		Assert.True(lSynth.decideButton.GetComponent<SGButton>().isEnabled);
		Assert.Equal(l401, lItems.GetItemCount("4", "401"));
		Assert.Equal(l402, lItems.GetItemCount("4", "402"));
	}

	// helpers

	// The delivery screen's list, as DeliveryManager gets it, and the area the player taps.
	static void SelectDelivery(string iDeliveryId)
	{
		bool lDone = false;
		// The callback's flag is true only on success, so a failed fetch ends in the assertion's
		// message.
		DeliveryManager.Instance.GetDeliveryList(iSuccess => lDone = iSuccess);
		Assert.True(Player.RunUntil(() => lDone, 30), "no delivery list");
		// The selected item is what the result and cancel screens read.
		DeliveryManager.Instance.SelectedDeliveryItem = APIDeliveryDeliveryList.GetDeliveryItemById(iDeliveryId);
	}

	static LaborIcon Icon(GameObject iParent)
	{
		LaborIcon lIcon = Stage.Child(iParent, "LaborIcon").AddComponent<LaborIcon>();
		lIcon.mLaborIcon = Stage.Child(lIcon.gameObject, "Icon");
		lIcon.mRarity = Stage.Child(lIcon.gameObject, "Rarity").AddComponent<UISprite>();
		lIcon.mAttribute = Stage.Child(lIcon.gameObject, "Attribute").AddComponent<UISprite>();
		return lIcon;
	}

	// The card game's screen with what its scene holds: the cover with the turn-up button, the
	// ticket labels and the board's 20 cards (the prefabs that InitializeCards loads).
	static Concentration CardGame()
	{
		GameObject lRoot = new GameObject("Concentration");
		GameObject lCover = Stage.Child(lRoot, "CardDisabler");
		Stage.Child(lCover, "Btn_TurnUp").AddComponent<SGButton>();
		Stage.Child(lCover, "Label_ETicketCount").AddComponent<UILabel>();
		Stage.Child(Stage.Child(lCover, "AttachTicketThumbP2"), "AttachTicketThumb2");
		Stage.Child(lRoot, "AttachInfo");
		Stage.Child(lRoot, "AttachTicketThumb");
		Stage.Child(lRoot, "FullComplete");
		Stage.Child(lRoot, "Label_TicketCount").AddComponent<UILabel>();
		Stage.Child(Stage.Child(lRoot, "SheetNo"), "Label_SheetNumber").AddComponent<UILabel>();
		Stage.Child(lRoot, "CardsBG").AddComponent<UISprite>();
		GameObject lBoard = Stage.Child(lRoot, "AttachCards");
		Concentration lGame = lRoot.AddComponent<Concentration>();
		// One card per board cell, CARDNUM_X by CARDNUM_Y.
		ConcentrationCard[] lCards = new ConcentrationCard[Concentration.CARDNUM_X * Concentration.CARDNUM_Y];
		for (int i = 0; i < lCards.Length; i++)
		{
			GameObject lCard = new GameObject("ConcentrationCard");
			GameObject lFront = Stage.Child(lCard, "CardFront");
			Stage.Child(Stage.Child(lFront, "AttachThumbP"), "AttachThumb");
			Stage.Child(lFront, "Label_ItemName").AddComponent<UILabel>();
			Stage.Child(lCard, "CardBack");
			GameObject lPanel = Stage.Child(lCard, "PanelFront");
			Stage.Child(lPanel, "SelectedMark");
			Stage.Child(lPanel, "TurnupMessage");
			Stage.Child(lPanel, "MarkT").AddComponent<Animator>();
			Stage.Child(lPanel, "MarkF").AddComponent<Animator>();
			lCards[i] = lCard.AddComponent<ConcentrationCard>();
			// Each card gets its index, which goes out as card_idx when it is turned up, and the
			// board.
			lCards[i].Initialize(i, lBoard, 0, 0);
		}
		// Reflection puts these cards in the private ConcentrationCards field; if the field is
		// renamed, GetField returns null and this line throws.
		typeof(Concentration).GetField("ConcentrationCards", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lGame, lCards);
		// One frame so that the new components start before the test uses them.
		Player.Step();
		return lGame;
	}

	static ConcentrationCard[] Cards(Concentration iGame)
	{
		// Reads the same private array back, so tests tap the cards the game holds.
		return (ConcentrationCard[])typeof(Concentration).GetField("ConcentrationCards", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(iGame);
	}

	// The synthesis screen with what its answer handler reaches: the topping list window (grid and
	// adapter), the three topping spots, the decide button and the throw animation.
	static SynthTopping Synth()
	{
		SynthTopping lSynth = new GameObject("SynthTopping").AddComponent<SynthTopping>();
		lSynth.displayWindow = Stage.Child(lSynth.gameObject, "Window");
		lSynth.displayWindow.AddComponent<LiteUIGrid>();
		lSynth.adapter = lSynth.displayWindow.AddComponent<SynthToppingAdapter>();
		lSynth.toppingLeft = Stage.Child(lSynth.gameObject, "ToppingLeft");
		lSynth.toppingRight = Stage.Child(lSynth.gameObject, "ToppingRight");
		lSynth.toppingCenter = Stage.Child(lSynth.gameObject, "ToppingCenter");
		lSynth.decideButton = Stage.Child(lSynth.gameObject, "Decide");
		lSynth.decideButton.AddComponent<SGButton>();
		lSynth.throwToppingAnime = Stage.Child(lSynth.gameObject, "ThrowTopping");
		// 402 x2 in the left slot and 403 x1 in the right
		lSynth.leftSlotItemId = "402";
		lSynth.leftSlotCategotyId = "3";
		lSynth.leftSlotNum = 2;
		lSynth.rightSlotItemId = "403";
		lSynth.rightSlotCategotyId = "4";
		lSynth.rightSlotNum = 1;
		return lSynth;
	}

	// The result dialog with the widgets that its prefab holds.
	static DialogDeliveryResult ResultDialog()
	{
		DialogDeliveryResult lDialog = new GameObject("DialogDeliveryResult").AddComponent<DialogDeliveryResult>();
		lDialog.description = Stage.Child(lDialog.gameObject, "Description").AddComponent<UILabel>();
		lDialog.skillLabel = Stage.Child(lDialog.gameObject, "Skill").AddComponent<UILabel>();
		lDialog.sellLabel = Stage.Child(lDialog.gameObject, "Sell").AddComponent<UILabel>();
		lDialog.expLabel = Stage.Child(lDialog.gameObject, "Exp").AddComponent<UILabel>();
		lDialog.areaIconObj = Stage.Child(lDialog.gameObject, "AreaIcon");
		lDialog.content = Stage.Child(lDialog.gameObject, "Content");
		lDialog.limitedIconObj = Stage.Child(lDialog.gameObject, "Limited");
		lDialog.titleSprite = Stage.Child(lDialog.gameObject, "Title").AddComponent<UISprite>();
		GameObject lPanel = new GameObject("RewardItemPanel");
		DeliveryItemGetPanel lGetPanel = lPanel.AddComponent<DeliveryItemGetPanel>();
		lGetPanel.itemPanel = Stage.Child(lPanel, "ItemPanel");
		lGetPanel.notGet = Stage.Child(lPanel, "NotGet");
		foreach (string lLabel in new[] { "Name", "HasCount", "Taste" })
		{
			Stage.Child(lPanel, lLabel).AddComponent<UILabel>();
		}
		// The panel found under content after Initialize comes from this prefab, with the Name,
		// HasCount and Taste labels it fills.
		lDialog.rewardItemPanelPrefab = lPanel;
		return lDialog;
	}
}
