using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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

		NotificationCenter.DefaultCenter.PostNotification(null, GhostManager.OnRamenSold, new Dictionary<string, object> { { "order", lRamen } });
		Assert.Equal(1, lRamen.SellCount);
		Assert.Equal(19, lRamen.Count);

		Stage.Respond("ramen-game/operation/multi_omatase_and_sell.api",
			"5", "135", "100", "200", "N", "5", "135", "100", "200", "N", "300", "10", "1", "1", "3001", "19", "N", "5350", "135");
		lMain.DoMultiOmataseAndSell(false, false);
		Assert.True(Player.RunUntil(() => lStatus.Gold == 5350, 30));
		Assert.Contains("sell_ids:10001", Stage.Params("operation/multi_omatase_and_sell.api"));
		Assert.Equal(135, lStatus.Exp);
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
		lMain.DoMultiOmataseAndSell(true, false);
		Assert.True(Player.RunUntil(() => lStatus.RamenSlot.Count == 4, 30));

		Assert.Equal(6, lStatus.Level);
		Assert.Equal(lStatus.MaxStamina, lStatus.Stamina);
		Assert.Null(lStatus.RamenSlot[3]);
		Assert.Equal(2000, lStatus.RamenSlot.Gold);
		Assert.Equal(20, lStatus.RamenSlot.Coin);
		Assert.Equal(12, lStatus.RamenSlot.Level);
		Assert.Equal(4, lStatus.SoupSlot.Count);
		Assert.Equal(6000, lStatus.SoupSlot.Gold);
		Assert.Equal(8, lStatus.SoupSlot.Level);
		Assert.Equal(7, lStatus.ToppingSlotCount);
	}

	[Fact]
	public void ASoupStartedInASlotIsDoneAfterItsTimeAndTakenIn()
	{
		Stage.LoadShop();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		GameObject lDialog = new GameObject("DialogSoupInfo");
		foreach (string lButton in new[] { "Btn00_Create", "Btn01_Buy", "Btn02_Close" })
		{
			Stage.Child(lDialog, lButton).AddComponent<UIButton>();
		}
		Stage.Child(lDialog, "Cost").AddComponent<UILabel>();
		DialogSoupInfo lInfo = lDialog.AddComponent<DialogSoupInfo>();
		lInfo.SetCreateInfo(3, "101");
		long lGold = lStatus.Gold;
		int lCost = StatusAccessor.Status.Master.GetPriceGold("1", "101");
		Assert.True(lCost > 0);

		Assert.True(FirstScene.Tap("/DialogSoupInfo", "CreateClicked", null));
		Assert.True(Player.RunUntil(() => lStatus.Gold != lGold, 30));
		Assert.Equal(lGold - lCost, lStatus.Gold);
		Assert.Contains("slot_no:3;soup_recipe_id:101", Stage.Params("soup/soup_start.api"));

		// The server's soups now hold the new one in slot 3, with 300 ms to go.
		string[] lShipped = Stage.Shipped("ramen-game/soup/user_soup.api");
		Stage.Respond("ramen-game/soup/user_soup.api", lShipped.Take(4)
			.Concat(new[] { "3", "3", "101", "3", "1", "しょうゆスープ", "60000", "300" }).Concat(lShipped.Skip(5)).ToArray());
		Assert.True(Stage.Call(h => APISoupUserSoup.Exec(h, lStatus.ShopID)));
		lStatus.SoupSlot.SetUpItems();
		SoupCell lCell = new GameObject("SoupCell").AddComponent<SoupCell>();
		lCell.cooking = Stage.Child(lCell.gameObject, "Cooking");
		lCell.completed = Stage.Child(lCell.gameObject, "Completed");
		lCell.SlotNo = 3;
		lCell.Soup = lStatus.SoupSlot.GetSoup(3);
		Assert.True(lCell.cooking.activeSelf);
		Assert.False(lCell.completed.activeSelf);
		Assert.True(Stage.RunFramesUntil(() => lCell.completed.activeSelf, 5));

		// A tap on the finished soup takes it in: the server moves it into the player's soups.
		Stage.Respond("ramen-game/soup/user_soup_comp_we.api", "2", "101", "1", "4", "102", "2", "1");
		Stage.Respond("ramen-game/soup/user_soup.api", lShipped);
		new GameObject("Map").AddComponent<Map>();
		lCell.OnPress(true);
		lCell.OnPress(false);
		Assert.True(Player.RunUntil(() => lCell.Soup.IsEmpty, 30));
		Assert.Equal(4, lStatus.ItemList.GetItemCount("3", "101"));
		Assert.Null(lStatus.SoupSlot.GetSoup(3));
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
		lScreen.OnSelected(1);
		Stage.Respond("ramen-game/operation/check_sell_all_ramen.api", "1", "30");

		lScreen.OnPressButton(new GameObject("btnSellingRamen"));
		Assert.True(Player.RunUntil(() => Stage.Received("operation/check_sell_all_ramen.api").Count == 1 && APICheckSellAllRamen.Price == 30, 30));
		Assert.Contains("slot_no:1", Stage.Params("operation/check_sell_all_ramen.api"));
		// The dialog's yes (its prefab can't be had) sends the sale to the screen.
		Stage.Respond("ramen-game/operation/sell_all_ramen.api", "70", "11000", "180", "100", "200", "5", "1");
		APISellAllRamen.Exec(lScreen, lStatus.ShopID, APICheckSellAllRamen.SlotNum);
		Assert.True(Player.RunUntil(() => lStatus.Coin == 70, 30));

		Assert.True(lStatus.RamenSlot.GetRamen(1).IsSoldOut);
		Assert.Equal(11000, lStatus.Gold);
		Assert.Equal(180, lStatus.Exp);
		Assert.Equal("ラーメンは完売しました", lScreen.mSellTimeText.text);
	}

	[Fact]
	public void ADisplayListPlaysItsFramesAndLoops()
	{
		Library lLibrary = new Library();
		foreach (string lId in new[] { "a", "b" })
		{
			DisplayObjectTag lShape = DisplayObjectTag.Shape;
			lShape.objectId = lId;
			lLibrary.tags.Add(lShape);
		}
		Timeline lTimeline = Make<Timeline>();
		lTimeline.totalFrames = 3;
		lTimeline.displayListTags.Add(Frame(Place(1, "a", 10, 5)));
		lTimeline.displayListTags.Add(Frame(Move(1, 20, 5)));
		lTimeline.displayListTags.Add(Frame(Make<DisplayListTag>(SWFTag.TagCode.RemoveObject2, 1), Place(2, "b", 0, 0)));
		GameObject lObject = new GameObject("clip");
		lObject.SetActive(false);
		Sprite lClip = lObject.AddComponent<Sprite>();
		lClip.library = lLibrary;
		lClip.timeline = lTimeline;
		int lEntered = 0;
		lClip.OnEnterFrame = s => lEntered++;
		lObject.SetActive(true);

		Assert.Equal(1, lClip.CurrentFrame);
		Assert.Equal("a", lClip.FindChildAt(1).name);
		Assert.Equal(10, lClip.FindChildAt(1).X);
		Assert.Equal(-5, lClip.FindChildAt(1).Y);
		Player.Step();
		Assert.Equal(2, lClip.CurrentFrame);
		Assert.Equal(20, lClip.FindChildAt(1).X);
		Player.Step();
		Assert.Null(lClip.FindChildAt(1));
		Assert.Equal("b", lClip.FindChildAt(2).name);
		Player.Step();
		Assert.Equal(1, lClip.CurrentFrame);
		Assert.Null(lClip.FindChildAt(2));
		Assert.Equal(10, lClip.FindChildAt(1).X);
		Assert.Equal(1, lClip.NumChildren);
		Assert.Equal(3, lEntered);
	}

	// The shop's scene as far as the sales need it: Main with the ramen button that it updates.
	static Main MainShop()
	{
		GameObject lObject = new GameObject("Main");
		lObject.SetActive(false);
		Main lMain = lObject.AddComponent<Main>();
		lMain.towerButton = new GameObject("towerButton");
		lMain.ramenButton = new GameObject("ramenButton").AddComponent<RamenButton>();
		lMain.ramenButton.countLabel = lMain.ramenButton.gameObject.AddComponent<UILabel>();
		lObject.SetActive(true);
		Player.Step();
		return lMain;
	}

	// The SWF data as the imported asset holds it (its classes have no public constructors).
	static T Make<T>(params object[] iArgs)
	{
		return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null, iArgs, null);
	}

	static Timeline.DisplayListTags Frame(params DisplayListTag[] iTags)
	{
		Timeline.DisplayListTags lFrame = Make<Timeline.DisplayListTags>();
		lFrame.tags.AddRange(iTags);
		return lFrame;
	}

	static DisplayListTag Place(int iDepth, string iObjectId, float iX, float iY)
	{
		DisplayListTag lTag = Move(iDepth, iX, iY);
		lTag.isMove = false;
		lTag.hasCharacter = true;
		lTag.objectId = iObjectId;
		return lTag;
	}

	static DisplayListTag Move(int iDepth, float iX, float iY)
	{
		DisplayListTag lTag = Make<DisplayListTag>(SWFTag.TagCode.PlaceObject2, iDepth);
		lTag.isMove = true;
		lTag.hasMatrix = true;
		lTag.x = iX;
		lTag.y = iY;
		lTag.scaleX = 1;
		lTag.scaleY = 1;
		return lTag;
	}
}
