using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PluginTests
{
	const string MISSIONS = "ramen-game/mastersp/get_client_missions.api";

	public PluginTests()
	{
		Stage.Reset();
	}

	// The shipped mission 1 clears with the expression {"trigger":"SoldRamen";"counter":[{"name":"SellCount";
	// "comp":">=";"value":10}]} (MissionCond through MiniJSON); the server pays its reward, its follower
	// mission 2 is introduced and its mark sent, and the chain ends in Mission.OnComplete.
	[Theory]
	[InlineData(9, false)]
	[InlineData(10, true)]
	public void SellingRamenClearsTheMissionWhoseExpressionItMeets(int iSold, bool iCleared)
	{
		Stage.Login();
		Assert.True(Stage.Call(h => APIMasterspGetToppingMaster.Exec(h)));
		StatusAccessor.Status.Master.SetUpTopping();
		// mission 1 cleared without its clear dialog, whose prefab can't be had
		string[] lMissions = Stage.Shipped(MISSIONS);
		lMissions[3] = "N";
		Stage.Respond(MISSIONS, lMissions);
		Assert.True(Stage.Call(h => APIMasterspGetClientMissions.Exec(h)));
		StatusAccessor.Status.Master.SetUpClientMission();
		StatusAccessor.Status.MyStatus.Level = 1;
		bool lComplete = false;
		Mission.Instance.OnComplete = () => lComplete = true;
		Mission.Instance.SoldRamen(iSold);
		Stage.Settle();
		var lSent = Stage.Received("cmission/set_mission_status.api");
		Assert.Equal(iCleared, lSent.Count > 0);
		Assert.Equal(iCleared, StatusAccessor.Status.Master.ClientMissionList.GetMission("1").IsClear);
		Assert.True(lComplete);
		if (iCleared)
		{
			string lParams = new G3Codec(uint.Parse(APIBase.SessionKey, System.Globalization.NumberStyles.HexNumber)).Decode(lSent[0]["params"]);
			Assert.Contains(";mission_ids:1;is_clear:Y;", lParams);
			// The status text is the mission's state as JSON (MiniJSON.Json.Serialize).
			Assert.Contains(";status:{\"new\":false,", lParams);
			Assert.Equal(3, StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", "401"));
			string lMark = Stage.Params("cmission/set_mission_status.api");
			Assert.Contains(";mission_ids:2;is_clear:N;", lMark);
			Assert.Contains("\"scenario\":true", lMark);
		}
	}

	// During the tutorial a call that the current step answers (V2Tutorial's JSON through JSONObject)
	// is answered from it and never reaches the server.
	[Fact]
	public void TheTutorialAnswersTheCallsOfItsStepFromItsScript()
	{
		Stage.Login();
		Stage.WriteResource("res/text/v2tutorial.txt", @"{
	""settingdata"": [ { ""key"": ""present_count"", ""value"": ""7"" } ],
	""ignoreapidata"": [],
	""v2tutorialdata"": [
		{ ""sequence"": ""intro"", ""scenario"": [], ""next"": """",
		  ""api"": { ""APIOperationGetNotification"": ""0[LF]N[LF][setting]present_count[-setting][LF]0[LF]0[LF]0"" } }
	],
	""actiondata"": []
}");
		new GameObject("Scenario").AddComponent<Scenario>();
		Player.Step();
		bool lLoaded = false;
		try
		{
			Assert.True(V2Tutorial.Initialize(() => lLoaded = true));
			Assert.True(Player.RunUntil(() => lLoaded, 10), "the tutorial's script did not load");
			Assert.True(Stage.Call(h => APIOperationGetNotification.Exec(h, true)));
			Assert.Equal(7, APIOperationGetNotification.PresentBoxCount);
			Assert.Empty(Stage.Received("operation/get_notification.api"));
		}
		finally
		{
			EndTutorial();
		}
	}

	// A scenario queued while another is shown waits; the shown one stays on its stage.
	[Fact]
	public void AScenarioQueuedWhileOneIsShownLeavesTheShownOneOnTheStage()
	{
		GameObject lRoot = new GameObject("Scenario");
		foreach (string lName in new[] { "Indicator", "Stage", "Camera", "ViewObjects", "AttachStage0", "AttachStage1", "BG" })
		{
			Stage.Child(lRoot, lName);
		}
		foreach (string lName in new[] { "BG_C", "BG_L", "BG_T", "BG_R", "BG_B", "CollisionRect" })
		{
			Stage.Child(lRoot, lName).AddComponent<UISprite>();
		}
		foreach (string lName in new[] { "Collision_C", "Collision_L", "Collision_R", "Collision_T", "Collision_B" })
		{
			Stage.Child(lRoot, lName).AddComponent<BoxCollider>();
		}
		Scenario lScenario = lRoot.AddComponent<Scenario>();
		Player.Step();
		lScenario.OnShowScene(new RamenPacket(string.Empty));
		Transform lShown = lRoot.transform.Find("AttachStage1");

		Scenario.Play("#CL");
		Assert.Equal(new Vector3(0f, 0f, -10f), lShown.localPosition);
		Scenario.Play("#CL");

		Assert.True(Scenario.IsShow);
		Assert.Equal(new Vector3(0f, 0f, -10f), lShown.localPosition);
	}

	// Every dialog slides in from above (iTween.MoveTo) and tells when it is in place; its button closes it.
	[Fact]
	public void ADialogSlidesInTellsItIsShownAndClosesOnItsButton()
	{
		GameObject lObject = new GameObject("MessageDialog");
		MessageDialog lDialog = lObject.AddComponent<MessageDialog>();
		bool lShown = false;
		bool lHidden = false;
		lDialog.OnShownDialog = () => lShown = true;
		DialogManager.Instance.Show(null, lObject, (s, d) => lHidden = true);
		Assert.False(lShown);
		Assert.True(Player.RunUntil(() => lShown, 2), "the dialog did not tell it was shown");

		lObject.SendMessage("OnPressButton", null);
		Player.Step();
		Assert.True(lHidden);
		Assert.True(lObject == null);
		Assert.Equal(0, DialogManager.Instance.DialogCount);
	}

	// The end of a staff training's effect blows the cube up (TweenScale) and then shows the result.
	[Fact]
	public void TheTrainingEffectsCubeGrowsAndThenTheResultComes()
	{
		GameObject lScreen = new GameObject("LaborTraining");
		LaborTraining lTraining = lScreen.AddComponent<LaborTraining>();
		lTraining.mKirakiraEffectRoot = new GameObject("KirakiraEffectRoot");
		lTraining.mCube = new GameObject("Cube");
		lTraining.mSkipButton = new GameObject("SkipButton");
		lTraining.EffectEnd();
		Assert.True(lTraining.mSkipButton.activeSelf);
		Assert.True(Player.RunUntil(() => !lTraining.mSkipButton.activeSelf, 3), "the result step did not come");
		Assert.True(lTraining.mTrainingSkip);
	}

	// The tutorial's state is static: end it as the scenario's close does. Its last step refetches
	// through Main, which isn't loaded here (no scene content).
	static void EndTutorial()
	{
		try
		{
			V2Tutorial.ForceEndTutorial();
		}
		catch (NullReferenceException)
		{
		}
	}
}
