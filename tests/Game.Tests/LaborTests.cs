/*
 * Drives the staff screens' components through their request paths against the Stage server: each
 * test signs in and loads the staff masters and lists through Start, builds a screen object whose
 * listed fields Wire fills with fresh child objects, then taps or calls into it and checks both
 * what was sent and how MyStatus changed. Staff wraps a fetched record as an ItemLabor, and
 * AllLabor edits the shipped staff list before Start fetches it, so its Respond has to come first.
 * xUnit builds a new instance per test, so Stage.Reset runs before every test while the status and
 * API results read here are static.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The staff screens: training, evolution and the crews. The screens are made as their scenes
/// hold them, with the content that each path reads.
/// </summary>
public class LaborTests
{
	/// <summary>
	/// Request path of the training call, used both to preset its answer and to read the fields it
	/// sent.
	/// </summary>
	const string TRAINING = "ramen-game/labor/training_labor.api";

	public LaborTests()
	{
		Stage.Reset();
	}

	[Fact]
	public void TrainingRaisesTheLevelAndTakesTheGold()
	{
		// The base member and one material are picked from the list that Start fetched.
		Start();
		LaborTraining lTraining = OpenTraining();
		lTraining.mBaseItemLabor = Staff("1001");
		lTraining.mSelectItemLaborList.Add(Staff("1003"));

		// DialogLaborTrainingConfirm's decide button
		APILaborTrainingLabor.Exec(LaborTraining.mInstance, lTraining.mBaseItemLabor.InstanceId, new[] { "1003" });
		// The training answer turns mTrainingObj on; the wait fails the test if that does not
		// happen within the limit.
		Assert.True(Player.RunUntil(() => lTraining.mTrainingObj.activeSelf, 30), "the training was not answered");
		// The result dialog is built by hand: its listed fields get child objects, and the gauge
		// and avatar children then get the components that its Initilalize reads.
		DialogLaborTrainingSuccess lResult = Wire(new GameObject("DialogLaborTrainingSuccess").AddComponent<DialogLaborTrainingSuccess>(),
			"mBaseLevel", "mBaseMaxLevelObj", "mBeforeLevelLabel", "mBeforeAbilityLabel", "mBeforeMotenashiLabel", "mLevelObj", "mMaxLevel",
			"mGaugeObj", "mRaritySp", "mAttributeSp", "mAvatorRoot", "mResultObj", "mSkipButton", "mAfterLevelLabel", "mAfterAbilityLabel", "mAfterMotenashiLabel");
		lResult.mGaugeObj.AddComponent<LaborTrainingGaugeAnimation>();
		lResult.mAvatorRoot.AddComponent<Root>();
		// Initilalize fills the before values from the trained member, and AnimationEnd then
		// writes the after values checked below.
		Stage.Tap(() => lResult.Initilalize(lTraining.mBaseItemLabor));
		Stage.Tap(lResult.AnimationEnd);

		// Stage.Sent reads one named field of the recorded training request.
		Assert.Equal("1001", Stage.Sent(TRAINING, "instance_id"));
		Assert.Equal("1003", Stage.Sent(TRAINING, "material_ids"));
		// 5000 gold before (as the refused case shows) minus the training's 3 gives 4997.
		Assert.Equal(4997, StatusAccessor.Status.MyStatus.Gold);
		SlotItemLaborWork lSlot = StatusAccessor.Status.MyStatus.LaborWorkSlot.First(s => s.InstanceId == "1001");
		// Member 1001 goes from level 3 to 4; the other two values are its new Service and
		// Motenashi from the answer.
		Assert.Equal(new[] { 4, 115, 58 }, new[] { lSlot.Level, lSlot.Service, lSlot.Motenashi });
		Assert.Equal("4", lResult.mAfterLevelLabel.text);
		// The gauge is scaled to 10/120 of EXP_GAUGE_SCALE_X and compared to three decimal places.
		Assert.Equal(DialogLaborTrainingSuccess.EXP_GAUGE_SCALE_X * 10 / 120, lResult.mGaugeObj.transform.localScale.x, 3);
	}

	[Fact]
	public void ATrainingTheServerRefusesForWantOfGoldChangesNothing()
	{
		Start();
		LaborTraining lTraining = OpenTraining();
		lTraining.mBaseItemLabor = Staff("1001");
		lTraining.mSelectItemLaborList.Add(Staff("1003"));
		// The refusal is preset before the call, so the first and only answer is the error.
		Stage.Respond(TRAINING, "{result 9050}");

		Stage.Answered<APILaborTrainingLabor>(() => APILaborTrainingLabor.Exec(LaborTraining.mInstance, lTraining.mBaseItemLabor.InstanceId, new[] { "1003" }));
		// Exactly one request: the refusal is not retried.
		Assert.Single(Stage.Received(TRAINING));

		// Nothing that the success path changes has moved: the training view is still off, gold
		// stays 5000 and the level stays 3.
		Assert.False(lTraining.mTrainingObj.activeSelf);
		Assert.Equal(5000, StatusAccessor.Status.MyStatus.Gold);
		Assert.Equal(3, StatusAccessor.Status.MyStatus.LaborWorkSlot.First(s => s.InstanceId == "1001").Level);
	}

	/// <summary>
	/// A staff member at the maximum level can't be picked as the one to train.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OnlyAStaffMemberBelowTheMaximumLevelCanBeTrained(bool iMaxLevel)
	{
		// The staff list is altered before Start fetches it, so 1001's maximum-level flag follows
		// the theory's data.
		Stage.Respond("ramen-game/labor/all_labor_info.api", AllLabor(iMaxLevel));
		Start();
		LaborTraining lTraining = OpenTraining();
		BaseLaborUnit lRow = Wire(new GameObject("BaseLaborUnit").AddComponent<BaseLaborUnit>(), "mName", "mAbility", "mMotenashi", "mLevel",
			"mMaxLevel", "mAttendance", "mIconObj", "mSelectBG", "mNotSelectBG", "mLevelMax", "mExpGauge", "mRarity", "mAttribute");
		// The row's fields are wired, then Initialize binds it to member 1001.
		Stage.Tap(() => lRow.Initialize(Staff("1001")));

		// PushUnit is the row's tap handler; on a member at the maximum level it leaves the base
		// selection empty.
		Stage.Tap(() => lRow.SendMessage("PushUnit"));

		// Data false expects a base member to be picked, data true expects none.
		Assert.Equal(!iMaxLevel, lTraining.mBaseItemLabor != null);
	}

	[Fact]
	public void EvolvingWithTheMaterialsMakesTheNewStaffMember()
	{
		// The evolution is run on 1001 marked at the maximum level.
		Stage.Respond("ramen-game/labor/all_labor_info.api", AllLabor(true));
		Start();
		LaborEvolve lEvolve = Wire(new GameObject("LaborEvolve").AddComponent<LaborEvolve>(), "mBaseSelectObj", "mEvolveObj", "mAvatorRoot", "mEffectRoot");
		lEvolve.mAvatorRoot.AddComponent<Root>();
		lEvolve.mEffectRoot.AddComponent<Root>();
		EvolveLaborUnit lRow = Wire(new GameObject("EvolveLaborUnit").AddComponent<EvolveLaborUnit>(), "mName", "mAbility", "mMotenashi", "mLevel",
			"mMaxLevelLabel", "mExpGauge", "mIconObj", "mRarity", "mAttribute", "mSelectBG", "mNotSelectBG", "mLevelMax");
		Stage.Tap(() => lRow.Initialize(Staff("1001")));

		// Tapping the row asks for the evolution branches; the assertions that follow read Branchs
		// only after that call has answered.
		Stage.Answered<APILaborEvolutionBranch>(() => Stage.Tap(() => lRow.SendMessage("PushUnit")));
		Assert.NotNull(APILaborEvolutionBranch.Branchs);
		Assert.Single(Stage.Received("labor/evolution_branch.api"));
		DialogLaborEvolveConfirm lConfirm = new GameObject("DialogLaborEvolveConfirm").AddComponent<DialogLaborEvolveConfirm>();
		APILaborEvolutionBranch.Branch lBranch = APILaborEvolutionBranch.Branchs[0];
		// The first branch passes every check the confirm dialog makes: material count, level,
		// cost and the working state.
		Assert.False(lConfirm.haveCountError(lBranch) || lConfirm.levelError() || lConfirm.costError(lBranch.Cost) || lConfirm.isWorkingError(lBranch));
		// the confirm dialog's decide button, answered yes
		APILaborEvolveLabor.Exec(LaborEvolve.mInstance, lEvolve.mBaseItemLabor.InstanceId, lBranch.EvolutionId);
		// The evolve answer turns mEvolveObj on, and the test waits for that.
		Assert.True(Player.RunUntil(() => lEvolve.mEvolveObj.activeSelf, 30), "the evolution was not answered");

		// Both calls carried 1001's instance id, and the evolve call also the chosen branch's id.
		Assert.Equal("1001", Stage.Sent("labor/evolution_branch.api", "instance_id"));
		Assert.Equal("1001", Stage.Sent("labor/evolve_labor.api", "instance_id"));
		Assert.Equal(lBranch.EvolutionId, Stage.Sent("labor/evolve_labor.api", "evolution_id"));
		// The new staff member's id comes from the evolve answer.
		Assert.Equal("602", APILaborEvolveLabor.LaborId);
	}

	/// <summary>
	/// The confirm dialog holds an evolution back while a material is short.
	/// </summary>
	[Fact]
	public void AnEvolutionNeedsAllItsMaterials()
	{
		Start();
		// The preset branch answer is fetched directly through Stage.Call, with no screen
		// involved.
		Stage.Respond("ramen-game/labor/evolution_branch.api", "1", "1", "602", "1000", "1", "603", "2", "1");
		Assert.True(Stage.Call(h => APILaborEvolutionBranch.Exec(h, "1001")));

		DialogLaborEvolveConfirm lConfirm = new GameObject("DialogLaborEvolveConfirm").AddComponent<DialogLaborEvolveConfirm>();
		// haveCountError reports the shortfall on the first branch.
		Assert.True(lConfirm.haveCountError(APILaborEvolutionBranch.Branchs[0]));
	}

	[Fact]
	public void TheCrewSetIsTheShopsWorkSlots()
	{
		Start();
		// Preset answer of the crew save, which the checks below find in LaborWorkSlot: items 603
		// and 601 for instances 1003 and 1001.
		Stage.Respond("ramen-game/labor/edit_worker.api", "2", "603", "1003", "601", "1001");
		// The full staff list with skills supplies the records that the icons wrap.
		Assert.True(Stage.Call(h => APILaborAllLaborInfoWithSkill.Exec(h, StatusAccessor.Status.MyStatus.ShopID)));
		LaborEditWorker lEditor = Wire(new GameObject("LaborEditWorker").AddComponent<LaborEditWorker>(), "mDecideAllSelectButton");
		// With isShopDeck set, the save goes out as deck 0.
		lEditor.isShopDeck = true;
		// Three icons with an empty middle one; the empty icon is left out of the sent list, so
		// "1003,1001" is sent.
		foreach (string lId in new[] { "1003", null, "1001" })
		{
			LaborEditWorkerIcon lIcon = new GameObject("Icon").AddComponent<LaborEditWorkerIcon>();
			lIcon.mItemLabor = lId == null ? null : new ItemLabor(APILaborAllLaborInfoWithSkill.LaborItems.First(l => l.InstanceId == lId));
			lEditor.mLaborEditWorkerIconList.Add(lIcon.gameObject);
		}

		Stage.Tap(() => lEditor.SendMessage("PushDecide"));
		// The save is done once slot 0 holds 1003.
		Assert.True(Player.RunUntil(() => StatusAccessor.Status.MyStatus.LaborWorkSlot[0].InstanceId == "1003", 30), "the crew was not set");

		Assert.Equal("1003,1001", Stage.Sent("labor/edit_worker.api", "instance_ids"));
		Assert.Equal("0", Stage.Sent("labor/edit_worker.api", "deck_no"));
		Assert.Equal(new[] { "603", "601" }, StatusAccessor.Status.MyStatus.LaborWorkSlot.Select(s => s.ItemId));
		// Slot numbers run from 1 in the order the ids were sent.
		Assert.Equal(new[] { 1, 2 }, StatusAccessor.Status.MyStatus.LaborWorkSlot.Select(s => s.SlotNo));
	}

	// Gifts received while the picker is open on the hospitality tab refetch the staff; the tab
	// stays, so the crew is then saved as deck 1.
	[Fact]
	public void GiftsReceivedInThePickerKeepTheHospitalityTab()
	{
		Start();
		// This path also opens and closes the picker, so the main, select and sort objects are
		// wired as well.
		LaborEditWorker lEditor = Wire(new GameObject("LaborEditWorker").AddComponent<LaborEditWorker>(), "mDecideAllSelectButton", "mMainObj",
			"mLaborEditSelectObj", "mLaborEditAllSelectObj", "mOKButton", "mSelectSortLabel", "mAllSelectSortLabel", "mAdapter");
		// The adapter's object gets a panel and a grid to lay out the refetched staff.
		lEditor.mAdapter.gameObject.AddComponent<UIPanel>();
		lEditor.mAdapter.gameObject.AddComponent<LiteUIGrid>();
		// Fourteen sort captions, sort0 to sort13, for the two sort labels.
		lEditor.mSortStr = Enumerable.Range(0, 14).Select(i => "sort" + i).ToArray();
		// The picker starts on its select view: the main and all-select views are off.
		lEditor.mMainObj.SetActive(false);
		lEditor.mLaborEditAllSelectObj.SetActive(false);
		lEditor.isShopDeck = false;
		// The hospitality tab is chosen: the Motenashi deck, not the shop deck.
		lEditor.isMotenashiDeck = true;
		LaborEditWorkerIcon lIcon = new GameObject("Icon").AddComponent<LaborEditWorkerIcon>();
		lIcon.mItemLabor = Staff("1001");
		lEditor.mLaborEditWorkerIconList.Add(lIcon.gameObject);

		// PresentBoxReceived refetches the staff; the close and decide taps run after that answer.
		Stage.Answered<APILaborAllLaborInfoWithSkill>(() => Stage.Tap(lEditor.PresentBoxReceived));
		Stage.Tap(() => lEditor.SendMessage("PushClose"));
		Stage.Tap(() => lEditor.SendMessage("PushDecide"));
		Assert.True(Player.RunUntil(() => Stage.Received("labor/edit_worker.api").Count > 0, 30), "the crew was not sent");

		Assert.True(lEditor.isMotenashiDeck);
		// Deck 1 is sent because the Motenashi flag survived the refetch.
		Assert.Equal("1", Stage.Sent("labor/edit_worker.api", "deck_no"));
	}

	[Fact]
	public void TheStaffsPassiveSkillsShortenTheGuestsMealWaitAndService()
	{
		// The passive-skill answer is preset before Start, which fetches it.
		Stage.Respond("ramen-game/labor/get_passive_skill_status.api", "1", "1002", "0", "10", "20", "0", "30");
		Start();

		// Each rate is compared to five decimal places.
		Assert.Equal(0.9, SGUtils.EatRate(), 5);
		Assert.Equal(0.8, SGUtils.AngryRate(), 5);
		Assert.Equal(0.7, SGUtils.ServeSpeedRate(), 5);
	}

	/// <summary>
	/// Signs in and loads what the staff screens read, in a fixed order: the skill, staff and
	/// ability masters, the passive skills, the user's work slots and last the full staff list.
	/// Each Sync pairs a request with a step run on its answer; the passive-skill and staff-list
	/// answers need no step.
	/// </summary>
	static void Start()
	{
		Stage.SignIn();
		Stage.Sync(h => APIMasterspGetLaborSkillMaster.Exec(h), StatusAccessor.Status.Master.SetUpLaborSkill);
		Stage.Sync(h => APIMasterspGetLaborMaster.Exec(h), StatusAccessor.Status.Master.SetUpLabor);
		Stage.Sync(h => APIMasterspGetLaborAbilityMaster.Exec(h), StatusAccessor.Status.Master.SetUpLaborAbility);
		Stage.Sync(h => APILaborGetPassiveSkillStatus.Exec(h), () => { });
		// The worker info fills all three work-slot lists at once: the shop's, the Sp one and the
		// Tower one.
		Stage.Sync(h => APILaborWorkerInfoAll.Exec(h, StatusAccessor.Status.MyStatus.ShopID), () =>
		{
			StatusAccessor.Status.MyStatus.LaborWorkSlot.SetUpItems();
			StatusAccessor.Status.MyStatus.SpLaborWorkSlot.SetUpItems();
			StatusAccessor.Status.MyStatus.TowerLaborWorkSlot.SetUpItems();
		});
		Stage.Sync(h => APILaborAllLaborInfo.Exec(h, StatusAccessor.Status.MyStatus.ShopID), () => { });
	}

	/// <summary>
	/// The training screen, with what its training answer turns on and off.
	/// </summary>
	static LaborTraining OpenTraining()
	{
		// Only the fields the training path touches are wired; mTrainingObj starts off so that its
		// turning on marks the answer.
		LaborTraining lTraining = Wire(new GameObject("LaborTraining").AddComponent<LaborTraining>(), "mDecideButton", "mMainObj", "mTrainingObj",
			"mSkipButton", "mCube", "mLight", "mAvatorRoot");
		lTraining.mTrainingObj.SetActive(false);
		lTraining.mAvatorRoot.AddComponent<Root>();
		return lTraining;
	}

	/// <summary>
	/// The user's staff member, as the staff screens list it.
	/// </summary>
	static ItemLabor Staff(string iInstanceId)
	{
		// First throws if the id is not in the fetched list.
		return new ItemLabor(APILaborAllLaborInfo.LaborItems.First(l => l.InstanceId == iInstanceId));
	}

	/// <summary>
	/// The shipped staff list, with staff member 1001 at the maximum level or not.
	/// </summary>
	static string[] AllLabor(bool iMaxLevel)
	{
		// The shipped answer's lines; index 2 must be 1001's instance id, or the edit at index 9
		// would land on another member.
		string[] lLines = Stage.Shipped("ramen-game/labor/all_labor_info.api");
		Assert.Equal("1001", lLines[2]);
		lLines[9] = iMaxLevel ? "Y" : "N";
		return lLines;
	}

	/// <summary>
	/// The scene content that the named fields of a screen object point at: a child object for
	/// each (for each element of an array field), carrying the field's component.
	/// </summary>
	static T Wire<T>(T iOwner, params string[] iFields) where T : Component
	{
		foreach (string lName in iFields)
		{
			// GetField finds public fields only; an unknown or non-public name leaves lField null
			// and throws on the next line.
			FieldInfo lField = typeof(T).GetField(lName);
			// An array field's already allocated array is filled in place, and its length sets how
			// many children are made.
			if (lField.FieldType.IsArray)
			{
				Array lArray = (Array)lField.GetValue(iOwner);
				for (int i = 0; i < lArray.Length; i++)
				{
					// Each element gets a child named with its index appended: a field mIcon of
					// length 2 gets mIcon0 and mIcon1.
					lArray.SetValue(Content(iOwner, lName + i, lField.FieldType.GetElementType()), i);
				}
			}
			else
			{
				// A plain field gets one child named after it.
				lField.SetValue(iOwner, Content(iOwner, lName, lField.FieldType));
			}
		}
		return iOwner;
	}

	/// <summary>
	/// Makes a child under the owner's transform named iName; a GameObject field gets the child
	/// itself, any other type a component of that type added to the child.
	/// </summary>
	static object Content(Component iOwner, string iName, Type iType)
	{
		GameObject lChild = new GameObject(iName);
		lChild.transform.parent = iOwner.transform;
		if (iType == typeof(GameObject))
		{
			return lChild;
		}
		return lChild.AddComponent(iType);
	}
}
