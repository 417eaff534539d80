using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The nationwide training: a prefecture's detail screen, a run started and abandoned there, and
/// the cleared runs that the training observer fetches.
/// </summary>
public class TrainingTests : System.IDisposable
{
	public TrainingTests()
	{
		Stage.Reset();
		Stage.SignIn();
		TrainingStatus lTraining = StatusAccessor.Status.TrainingStatus;
		Stage.Sync(h => APITrainingGetSyugyoMaster.Exec(h), lTraining.SetUpMaster);
		Stage.Sync(h => APITrainingGetUserSyugyoStatus.Exec(h), lTraining.SetUpUserSyugyoStatus);
	}

	// The observer hooks every answer for the whole run: leave it as the title leaves it (Loader's
	// back-to-title clears it), so that no later test's answer makes it fetch.
	public void Dispose()
	{
		TrainingObserver.Instance.Clear();
	}

	[Fact]
	public void ARunIsStartedInAPrefectureAndAbandoned()
	{
		TrainingStatus lTraining = StatusAccessor.Status.TrainingStatus;
		// TrainingManager.OnClickPrefectureButton picks the prefecture and pushes the screen.
		lTraining.SelectedPrefectureID = "13";
		TrainingDetail lDetail = Detail();
		Stage.Answered<APITrainingGetUserSyugyoPrefStatus>(() => lDetail.OnShowScene(new RamenPacket(string.Empty)));

		Assert.Equal("13", Stage.Sent("training/get_user_syugyo_pref_status.api", "pref_id"));
		Transform lMissions = SGUtils.FindRecursive(lDetail.gameObject, "Attach_TrainingMissions").transform;
		Assert.Equal(2, lMissions.childCount);
		Assert.True(lMissions.GetChild(0).Find("ClearMark").gameObject.activeSelf);
		Assert.Equal("達成度 1 / 3", lMissions.GetChild(1).Find("Label_Status").GetComponent<UILabel>().text);

		// DialogConfirmStartTraining's decide button (its prefab can't be had) calls back the screen.
		Stage.Answered<APITrainingLocalIngredient>(() => lDetail.SendMessage("onDecideStartTrainingDialog", DialogConfirmStartTraining.TYPE_CONFIRM_START));
		Assert.Equal("1", Stage.Sent("training/challenge_syugyo.api", "seq_id"));
		Assert.Equal("13", Stage.Sent("training/challenge_syugyo.api", "pref_id"));
		Assert.True(lTraining.IsChallenge);
		Assert.Equal("13", lTraining.ChallengePrefectureID);
		Assert.EndsWith("training_startchallengebutton1.png", StartButton(lDetail));

		Stage.Answered<APITrainingAbortSyugyo>(() => lDetail.SendMessage("onDecideStartTrainingDialog", DialogConfirmStartTraining.TYPE_CONFIRM_ABORT));
		Assert.False(lTraining.IsChallenge);
		Assert.Equal(string.Empty, lTraining.ChallengePrefectureID);
		Assert.Single(Stage.Received("training/challenge_syugyo.api"));
		Assert.EndsWith("training_startchallengebutton0.png", StartButton(lDetail));
	}

	[Fact]
	public void ARunClearedOnTheServerIsFetchedByTheObserverAndPaidOut()
	{
		Assert.True(Loader.Instance.PushScene(Loader.SceneMainUI, new RamenPacket(string.Empty)));
		Assert.True(Player.RunUntil(() => Loader.Instance.MainUI != null, 30));
		TrainingStatus lTraining = StatusAccessor.Status.TrainingStatus;
		// a run under way in the prefecture, as the challenge's answer leaves it
		lTraining.SelectedPrefectureID = "13";
		TrainingManager.Instance.StartTraining();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		int lPresents = lStatus.PresentBoxCount;
		// Main.OnLogin lets the observer fetch once the shop is up.
		TrainingObserver.Instance.IsFirst = false;
		string[] lEntry = Stage.Shipped("ramen-game/uramen/ramen_entry.api");
		lEntry[lEntry.Length - 1] = "Y";
		Stage.Respond("ramen-game/uramen/ramen_entry.api", lEntry);

		// A ramen put on sale, as RamenEditorRoot.sendRamen sends it; its answer says a training cleared.
		Stage.Answered<APITrainingGetClearedSyugyoList>(() => APIUramenRamenEntry.Exec(new Stage.Answer(), lStatus.ShopID, "", "F", "R", "2", "101", false, "201",
			3, 0, 0, 0, 0, 0, 0, 300, "401"));

		Assert.Equal(1, APITrainingGetClearedSyugyoList.ResultNum);
		Assert.Equal(2, lTraining.GetPrefectureByID("13").ClearCount);
		Assert.Equal(lPresents + 2, lStatus.PresentBoxCount);
		Assert.Equal(1, lStatus.ClientData.GetInt(ClientData.ClientDataTypes.NamimoriClearCount, 0));
	}

	/// <summary>
	/// The detail screen as its scene holds it: the objects that it finds by name, and the mission
	/// row that it copies for each mission.
	/// </summary>
	static TrainingDetail Detail()
	{
		TrainingDetail lDetail = new GameObject("TrainingDetail").AddComponent<TrainingDetail>();
		GameObject lRoot = lDetail.gameObject;
		Content(lRoot, null, "Attach_DetailArea", "Attach_DetailPrefecture", "Attach_DetailPrefectureL", "Attach_DetailPrefectureR",
			"Attach_DetailTitleIcon", "Btn_StartTraining", "Attach_TrainingMissions", "PrefecturesBase", "TrainingGachaBanner", "BottomUnit",
			"Attach_TrainingRewardTitle", "AttachFooter", "ItemRewardN", "TrainingDetailQIconN", "ItemRewardL", "TrainingDetailQIconL");
		Content(lRoot, typeof(BoxCollider), "ScrollObjects");
		Content(lRoot, typeof(UISprite), "ClearMarkDetailN", "ClearMarkDetailL");
		Content(lRoot, typeof(SGButton), "Btn_PrefectureL", "Btn_PrefectureR");
		Content(lRoot, typeof(UILabel), "Label_ClearCountN", "Label_ClearInfo", "Label_ClearNumberN", "Label_ClearNumberL");
		foreach (GameObject lInfo in Content(lRoot, null, "TrainingDetailInfo0", "TrainingDetailInfo1"))
		{
			Content(lInfo, typeof(UILabel), "Label_DetailInfo0", "Label_DetailInfo1", "Label_DetailInfo2");
		}
		GameObject lRow = new GameObject("TrainingMissionUnit");
		lRow.AddComponent<TrainingMissionUnit>();
		Content(lRow, typeof(UILabel), "Label_TrainingMissionTitle", "Label_TrainingMissionInfo", "Label_Status", "Label_TrainingMissionRewardName");
		Content(lRow, typeof(TrainingMissionCondUnit), "CondUnit0", "CondUnit1", "CondUnit2");
		Content(lRow, null, "ClearMark");
		Content(Content(lRow, null, "Thumb_Layer1")[0], null, "Attach_Thumbnail");
		Content(Content(lRow, null, "Thumb_Layer2")[0], typeof(UILabel), "Label_Count", "Label_Umasa");
		lDetail.trainintMissionUnit = lRow;
		return lDetail;
	}

	// The image that the start button shows for the run's state.
	static string StartButton(TrainingDetail iDetail)
	{
		return SGUtils.FindRecursive(iDetail.gameObject, "Btn_StartTraining").GetComponentInChildren<TextureLoader>().Url;
	}

	/// <summary>
	/// A child of iParent for each name, carrying a component of iType when one is given.
	/// </summary>
	static GameObject[] Content(GameObject iParent, System.Type iType, params string[] iNames)
	{
		return iNames.Select(n =>
		{
			GameObject lChild = Stage.Child(iParent, n);
			if (iType != null)
			{
				lChild.AddComponent(iType);
			}
			return lChild;
		}).ToArray();
	}
}
