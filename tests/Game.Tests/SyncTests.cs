/*
 * Tests the startup sync that Sender runs. Each test resets the stage, logs in and marks the v2
 * tutorial done, scripts server answers by API path, starts Sender, then runs the player until the
 * sender is idle or a marker has its answer. The first test checks that the scripted answers land
 * in MyStatus. The second uses the order of recorded request paths to check whether a refused
 * tower step lets the sync go on.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SyncTests
{
	static MyStatus My => StatusAccessor.Status.MyStatus;

	public SyncTests()
	{
		Stage.Reset();
		Stage.Login();
		// A player who has finished the v2 tutorial, as V2Tutorial.EndTutorial leaves it.
		My.ClientData.SetBool(ClientData.ClientDataTypes.V2Tutorial, true);
		My.ClientData.Save();
	}

	[Fact]
	public void TheStartupSyncFillsTheStatusWithWhatTheServerSaid()
	{
		string[] lShop = Stage.Shipped("ramen-game/operation/get_shop_info.api");
		lShop[8] = "麺屋さくら";
		Stage.Respond("ramen-game/operation/get_shop_info.api", lShop);
		string[] lStatus = Stage.Shipped("ramen-game/operation/get_status.api");
		lStatus[1] = "12";
		lStatus[13] = "98765";
		Stage.Respond("ramen-game/operation/get_status.api", lStatus);
		// A count of 2 comes first, then five fields per topping; the asserts read 401 as 7 and
		// 403 as 9 under kind "4".
		Stage.Respond("ramen-game/topping/user_topping.api", "2", "401", "4", "1", "チャーシュー", "7", "403", "4", "4", "にんにく", "9");
		Stage.Respond("ramen-game/soup/user_soup_comp_we.api", "1", "102", "2", "6");
		Stage.Respond("ramen-game/friend/get_friends.api", "1", "20000009", "替え玉好き", "A", "15", "1400000000000", "Y");

		Sender.Instance.Start();
		Assert.True(Player.RunUntil(() => !Sender.Instance.IsBusy, 30), "the sync did not end");

		Assert.Equal("麺屋さくら", My.ShopStatus.ShopName);
		Assert.Equal(12, My.Level);
		Assert.Equal(98765, My.Gold);
		Assert.Equal(7, My.ItemList.GetItemCount("4", "401"));
		Assert.Equal(9, My.ItemList.GetItemCount("4", "403"));
		// Topping 402 is absent from the answer, so the given default of -1 comes back.
		Assert.Equal(-1, My.ItemList.GetItemCount("4", "402", -1));
		Assert.Equal(6, My.ItemList.GetItemCount("3", "102"));
		Assert.Equal("替え玉好き", Assert.Single(My.FriendList).NickName);
		Assert.Equal(1, My.FriendCount);
	}

	[Theory]
	[InlineData(6902, true)]	// no tower event held: an ignorable refusal
	[InlineData(9999, false)]
	public void ARefusedStepLetsTheSyncGoOnOnlyWhenItsCodeIsIgnorable(int iCode, bool iGoesOn)
	{
		Stage.Respond("ramen-game/tower/get_event.api", "{result " + iCode + "}");
		// A call made when the refused step has answered goes out after whatever the sync sent next.
		Stage.Answer lMarker = new Stage.Answer();
		// The notification call goes out when the tower step answers, so the next recorded path
		// shows whether the sync sent get_ramen_value before it or had stopped.
		ServerConnector.Instance.ConnectorEvent += (iSender, iSuccess) => { if (iSender is APITowerGetEvent) APIOperationGetNotification.Exec(lMarker, false); };

		Sender.Instance.Start();
		Assert.True(Player.RunUntil(() => lMarker.Done, 30), "the refused step got no answer");

		string[] lPaths;
		// The paths are copied under the list's lock, so the check runs on a fixed snapshot.
		lock (Stage.Requests)
		{
			lPaths = Stage.Requests.Select(r => r.Path).ToArray();
		}
		string lNext = lPaths[Array.IndexOf(lPaths, "/ramen-game/tower/get_event.api") + 1];
		Assert.Equal(iGoesOn ? "/ramen-game/operation/get_ramen_value.api" : "/ramen-game/operation/get_notification.api", lNext);
		if (iGoesOn)
		{
			// An ignorable refusal must still let the whole sync reach its end.
			Assert.True(Player.RunUntil(() => !Sender.Instance.IsBusy, 30), "the sync did not end");
		}
	}
}
