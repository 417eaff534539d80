using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DeliveryTests
{
	public DeliveryTests()
	{
		Stage.Reset();
		Stage.Login();
		Sync(h => APIOperationGetSettings.Exec(h), () => StatusAccessor.Status.ServerStatus.SetUpStatus());
		Sync(h => APIOperationGetStatus.Exec(h), () => StatusAccessor.Status.MyStatus.SetStatus());
		Sync(h => APIOperationGetShopInfo.Exec(h, "1"), () => StatusAccessor.Status.MyStatus.ShopStatus.SetUp());
		Sync(h => APIMasterspGetToppingMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpTopping());
		Sync(h => APIMasterspGetLaborSkillMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpLaborSkill());
		Sync(h => APIMasterspGetLaborMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpLabor());
		Sync(h => APIMasterspGetLaborAbilityMaster.Exec(h), () => StatusAccessor.Status.Master.SetUpLaborAbility());
		Sync(h => APIToppingUserTopping.Exec(h, "0", 0, 0), () => StatusAccessor.Status.MyStatus.SetUpTopping());
	}

	[Theory]
	[InlineData("Y", 5300L, 6, 230L)]
	[InlineData("N", 5000L, 5, 120L)]
	public void ADeliveryResultPaysTheSalesAndSetsTheLevelOnlyWhenItSucceeded(string iSuccess, long iGold, int iLevel, long iExp)
	{
		SelectDelivery("1");
		// success, jackpot, texts, sales, exp, skills, rewards (topping 402 x2), level 6 with 230 exp
		Stage.Respond("ramen-game/delivery/delivery_result.api", iSuccess, "N", "result", "message", "300", "110",
			"1", "1", "1", "4", "402", "2", "6", "230", "200", "400", "Y");
		Assert.True(Stage.Call(h => APIDeliveryDeliveryResult.Exec(h, DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId)));

		DialogDeliveryResult lDialog = ResultDialog();
		lDialog.Initialize();

		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		Assert.Equal("1", Sent("delivery/delivery_result.api", "delivery_id"));
		Assert.Equal(iGold, lStatus.Gold);
		Assert.Equal(iLevel, lStatus.Level);
		Assert.Equal(iExp, lStatus.Exp);
		Assert.Equal("300", lDialog.sellLabel.text);
		DeliveryItemGetPanel lReward = lDialog.content.GetComponentInChildren<DeliveryItemGetPanel>();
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
		lDialog.iconObj = Child(lDialog.gameObject, "Icon");
		lDialog.description = Child(lDialog.gameObject, "Description").AddComponent<UILabel>();
		lDialog.Initialize();

		lDialog.PushCancel();

		Assert.True(Player.RunUntil(() => APIDeliveryDeliveryList.TaskNum == 0, 30), "the list was not reloaded");
		Assert.Equal("1", Sent("delivery/delivery_cancel.api", "delivery_id"));
		Assert.Equal("602", lDialog.cancelId);
		Assert.Contains(StatusAccessor.Status.Master.GetItem<ItemLabor>("6", "602").ItemName, lDialog.description.text);
		Assert.Equal(0L, APIDeliveryDeliveryList.GetDeliveryItemById("1").CompletionTime);
	}

	[Fact]
	public void ACardTurnedUpShowsItsPrizeAndCountsTheTicketsTheServerLeft()
	{
		Concentration lGame = CardGame();
		APIConcentrationGetCurrentSheet.Exec(lGame, "0");
		Stage.Settle();
		lGame.OnClickTurnUpButton();
		ConcentrationCard lCard = Cards(lGame)[0];

		lCard.OnClickCard();
		lCard.OnClickCard();

		Assert.True(Player.RunUntil(() => lCard.IsOpened, 30), "the card did not turn up");
		Assert.Equal("0", Sent("concentration/turn_up.api", "card_idx"));
		Assert.Equal("1", lCard.CardId);
		Assert.Equal(StatusAccessor.Status.Master.GetItemName("4", "401"), SGUtils.FindRecursive(lCard.gameObject, "Label_ItemName").GetComponent<UILabel>().text);
		Assert.Equal(9, StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", "402"));
		Assert.Equal("x 9 枚所持", SGUtils.FindRecursive(lGame.gameObject, "Label_TicketCount").GetComponent<UILabel>().text);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(0, true)]
	public void TheCardGameOpensOnlyWithTheTicketsATurnCosts(int iTickets, bool iCovered)
	{
		Concentration lGame = CardGame();
		APIConcentrationGetCurrentSheet.Exec(lGame, "0");
		Stage.Settle();
		// the tickets (topping 402, sub category 3) held; a turn costs 1
		StatusAccessor.Status.MyStatus.UseItem("4", "3", APIConcentrationGetCurrentSheet.TicketID, iTickets);

		lGame.OnClickTurnUpButton();
		Cards(lGame)[0].OnClickCard();
		Cards(lGame)[0].OnClickCard();
		Stage.Settle();

		Assert.Equal(iCovered, SGUtils.FindRecursive(lGame.gameObject, "CardDisabler").activeSelf);
		Assert.Equal(iCovered ? 0 : 1, Stage.Received("concentration/turn_up.api").Count);
	}

	[Fact]
	public void TwoToppingsFuseIntoANewOneForThePrice()
	{
		Assert.True(Stage.Call(h => APISynthGetSynthList.Exec(h)));
		// 402 x2 and 403 x1 go in; 8 and 1 are left, and one 401 comes out.
		Stage.Respond("ramen-game/synth/synth.api", "4", "3", "402", "8", "4", "4", "403", "1", "4", "1", "401", "1", "N", "N");
		SynthTopping lSynth = Synth();
		lSynth.leftSlotItemId = "402";
		lSynth.leftSlotCategotyId = "3";
		lSynth.leftSlotNum = 2;
		lSynth.rightSlotItemId = "403";
		lSynth.rightSlotCategotyId = "4";
		lSynth.rightSlotNum = 1;

		lSynth.gameObject.SendMessage("OnDecide");
		Stage.Settle();

		Assert.Equal("402", Sent("synth/synth.api", "item_id1"));
		Assert.Equal("2", Sent("synth/synth.api", "num1"));
		UserItemList lItems = StatusAccessor.Status.MyStatus.ItemList;
		Assert.Equal(8, lItems.GetItemCount("4", "402"));
		Assert.Equal(1, lItems.GetItemCount("4", "403"));
		// 5 held, the price (3, paid in synth_gold's 401) taken and the new one added
		Assert.Equal(5 - APISynthGetSynthList.SynthItems[0].Price + 1, lItems.GetItemCount("4", "401"));
	}

	// helpers

	static void Sync<T>(Func<APIBase.IAPIBaseEventHandler, T> iExec, Action iSetUp) where T : APIBase
	{
		Assert.True(Stage.Call(iExec), typeof(T).Name + " failed");
		iSetUp();
	}

	// The value of iKey in the last request's params ("time:...;key:value;...").
	static string Sent(string iPath, string iKey)
	{
		foreach (string lPair in Stage.Received(iPath).Last()["params"].Split(';'))
		{
			if (lPair.StartsWith(iKey + ":"))
			{
				return lPair.Substring(iKey.Length + 1);
			}
		}
		return null;
	}

	// The delivery screen's list, as DeliveryManager gets it, and the area the player taps.
	static void SelectDelivery(string iDeliveryId)
	{
		bool lDone = false;
		DeliveryManager.Instance.GetDeliveryList(iSuccess => lDone = iSuccess);
		Assert.True(Player.RunUntil(() => lDone, 30), "no delivery list");
		DeliveryManager.Instance.SelectedDeliveryItem = APIDeliveryDeliveryList.GetDeliveryItemById(iDeliveryId);
	}

	static GameObject Child(GameObject iParent, string iName)
	{
		GameObject lChild = new GameObject(iName);
		lChild.transform.parent = iParent.transform;
		return lChild;
	}

	static LaborIcon Icon(GameObject iParent)
	{
		LaborIcon lIcon = Child(iParent, "LaborIcon").AddComponent<LaborIcon>();
		lIcon.mLaborIcon = Child(lIcon.gameObject, "Icon");
		lIcon.mRarity = Child(lIcon.gameObject, "Rarity").AddComponent<UISprite>();
		lIcon.mAttribute = Child(lIcon.gameObject, "Attribute").AddComponent<UISprite>();
		return lIcon;
	}

	// The card game's screen with what its scene holds: the cover with the turn-up button, the
	// ticket labels and the board's 20 cards (the prefabs that InitializeCards loads).
	static Concentration CardGame()
	{
		GameObject lRoot = new GameObject("Concentration");
		GameObject lCover = Child(lRoot, "CardDisabler");
		Child(lCover, "Btn_TurnUp").AddComponent<SGButton>();
		Child(lCover, "Label_ETicketCount").AddComponent<UILabel>();
		Child(Child(lCover, "AttachTicketThumbP2"), "AttachTicketThumb2");
		Child(lRoot, "AttachInfo");
		Child(lRoot, "AttachTicketThumb");
		Child(lRoot, "FullComplete");
		Child(lRoot, "Label_TicketCount").AddComponent<UILabel>();
		Child(Child(lRoot, "SheetNo"), "Label_SheetNumber").AddComponent<UILabel>();
		Child(lRoot, "CardsBG").AddComponent<UISprite>();
		GameObject lBoard = Child(lRoot, "AttachCards");
		Concentration lGame = lRoot.AddComponent<Concentration>();
		ConcentrationCard[] lCards = new ConcentrationCard[Concentration.CARDNUM_X * Concentration.CARDNUM_Y];
		for (int i = 0; i < lCards.Length; i++)
		{
			GameObject lCard = new GameObject("ConcentrationCard");
			GameObject lFront = Child(lCard, "CardFront");
			Child(Child(lFront, "AttachThumbP"), "AttachThumb");
			Child(lFront, "Label_ItemName").AddComponent<UILabel>();
			Child(lCard, "CardBack");
			GameObject lPanel = Child(lCard, "PanelFront");
			Child(lPanel, "SelectedMark");
			Child(lPanel, "TurnupMessage");
			Child(lPanel, "MarkT").AddComponent<Animator>();
			Child(lPanel, "MarkF").AddComponent<Animator>();
			lCards[i] = lCard.AddComponent<ConcentrationCard>();
			lCards[i].Initialize(i, lBoard, 0, 0);
		}
		typeof(Concentration).GetField("ConcentrationCards", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lGame, lCards);
		Player.Step();
		return lGame;
	}

	static ConcentrationCard[] Cards(Concentration iGame)
	{
		return (ConcentrationCard[])typeof(Concentration).GetField("ConcentrationCards", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(iGame);
	}

	// The synthesis screen with what its answer handler reaches: the topping list window (grid and
	// adapter), the three topping spots, the decide button and the throw animation.
	static SynthTopping Synth()
	{
		SynthTopping lSynth = new GameObject("SynthTopping").AddComponent<SynthTopping>();
		lSynth.displayWindow = Child(lSynth.gameObject, "Window");
		lSynth.displayWindow.AddComponent<LiteUIGrid>();
		lSynth.adapter = lSynth.displayWindow.AddComponent<SynthToppingAdapter>();
		lSynth.toppingLeft = Child(lSynth.gameObject, "ToppingLeft");
		lSynth.toppingRight = Child(lSynth.gameObject, "ToppingRight");
		lSynth.toppingCenter = Child(lSynth.gameObject, "ToppingCenter");
		lSynth.decideButton = Child(lSynth.gameObject, "Decide");
		lSynth.decideButton.AddComponent<SGButton>();
		lSynth.throwToppingAnime = Child(lSynth.gameObject, "ThrowTopping");
		return lSynth;
	}

	// The result dialog with the widgets that its prefab holds.
	static DialogDeliveryResult ResultDialog()
	{
		DialogDeliveryResult lDialog = new GameObject("DialogDeliveryResult").AddComponent<DialogDeliveryResult>();
		lDialog.description = Child(lDialog.gameObject, "Description").AddComponent<UILabel>();
		lDialog.skillLabel = Child(lDialog.gameObject, "Skill").AddComponent<UILabel>();
		lDialog.sellLabel = Child(lDialog.gameObject, "Sell").AddComponent<UILabel>();
		lDialog.expLabel = Child(lDialog.gameObject, "Exp").AddComponent<UILabel>();
		lDialog.areaIconObj = Child(lDialog.gameObject, "AreaIcon");
		lDialog.content = Child(lDialog.gameObject, "Content");
		lDialog.limitedIconObj = Child(lDialog.gameObject, "Limited");
		lDialog.titleSprite = Child(lDialog.gameObject, "Title").AddComponent<UISprite>();
		GameObject lPanel = new GameObject("RewardItemPanel");
		DeliveryItemGetPanel lGetPanel = lPanel.AddComponent<DeliveryItemGetPanel>();
		lGetPanel.itemPanel = Child(lPanel, "ItemPanel");
		lGetPanel.notGet = Child(lPanel, "NotGet");
		foreach (string lLabel in new[] { "Name", "HasCount", "Taste" })
		{
			Child(lPanel, lLabel).AddComponent<UILabel>();
		}
		lDialog.rewardItemPanelPrefab = lPanel;
		return lDialog;
	}
}
