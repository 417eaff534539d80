/*
 * Drives the raid-guest and team-tower screens against canned server replies and checks what
 * reaches the shared status and the widgets. Each test starts from a reset, logged-in stage.
 * LoadGuests fetches the boss list, selects the first boss and loads its guests, so tests that
 * need a target guest call it first. Screens are built as bare GameObjects holding only the
 * widgets their code reads, and calls are made the way the screens make them. The assertions then
 * read the request parameters the stage received and the values the replies left in BossStatus,
 * MyStatus and the widgets.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The special guests (raid bosses) and the team tower event, through BossManager, BossDetail,
/// Main and the tower's screens.
/// </summary>
public class BossTests
{
	/// <summary>
	/// Both read the one global status, which the constructor's Stage.Reset clears, so values do
	/// not carry over from one test to the next.
	/// </summary>
	static BossStatus Boss { get { return StatusAccessor.Status.BossStatus; } }
	static MyStatus My { get { return StatusAccessor.Status.MyStatus; } }

	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own reset and login.
	/// </summary>
	public BossTests()
	{
		Stage.Reset();
		Stage.Login();
	}

	[Fact]
	public void TheGuestListAndOneGuestsState()
	{
		LoadGuests();

		// The list request names the selected boss: rb_id 1 is the first entry of the boss list
		// that LoadGuests selected.
		Assert.EndsWith(";rb_id:1", Stage.Received("boss/boss_ins_list.api").Single()["params"]);
		// The guests keep the reply's order; the request count and the selected boss's points come
		// from the same reply.
		Assert.Equal(new[] { "1001", "1002" }, Boss.BossInsList.Select(b => b.RBInsId));
		Assert.Equal(1, My.BossReqCount);
		Assert.Equal(3, Boss.GetSelectedBoss().GachaPoint);
		Assert.Equal(120, Boss.GetSelectedBoss().ManpukuPoint);

		// A guest tapped in the list (ViewItemBoss) is BossDetail's target; BossDetail asks for its state.
		Boss.TargetBossIns = Boss.BossInsList[0];
		BossDetail lDetail = new GameObject("BossDetail").AddComponent<BossDetail>();
		Stage.Answered<APIBossBossInsInfo>(() => APIBossBossInsInfo.Exec(lDetail, Boss.TargetBossIns.EncRId, Boss.TargetBossIns.RBInsId));

		// The info request sends the target's enc_rid before its rb_ins_id, both taken from the
		// list entry set as target.
		Assert.EndsWith(";enc_rid:20000001;rb_ins_id:1001", Stage.Received("boss/boss_ins_info.api").Single()["params"]);
		// The info reply also refreshes the player's garlic count.
		Assert.Equal(2, My.GarlicNum);
		ItemAttackInfo lServer = Assert.Single(Boss.TargetBossIns.AttackInfoList);
		Assert.Equal("20000001", lServer.AttackRID);
		Assert.Equal(2, lServer.AttackCount);
		Assert.True(Boss.TargetBossIns.GetIsAlive());
	}

	[Fact]
	public void GarlicHealsStaminaAndRestartsTheTimer()
	{
		// The next stamina time is one minute ahead in server time, so the countdown reads at most
		// 60 seconds; the lower bound of 55 leaves room for a slow run.
		long lNext = APIBase.GetEpochMillsAdjustServer() + 60000;
		// Reply fields in order: garlic left, stamina, max stamina and next add time, as the
		// assertions below read them back.
		Stage.Respond("ramen-game/boss/heal_stamina.api", "1", "4", "5", lNext.ToString());
		BossDetail lDetail = new GameObject("BossDetail").AddComponent<BossDetail>();

		Stage.Answered<APIBossHealStamina>(() => lDetail.useNinniku());

		// One call spends one garlic, so num is 1.
		Assert.EndsWith(";num:1", Stage.Received("boss/heal_stamina.api").Single()["params"]);
		Assert.Equal(1, My.GarlicNum);
		Assert.Equal(4, My.Stamina);
		Assert.Equal(5, My.MaxStamina);
		Assert.Equal(lNext, My.NextStaminaAddTime);
		Assert.InRange(StaminaTimer.Instance.Timer(), 55, 60);
	}

	[Fact]
	public void ASecondOkOnTheGarlicDialogUsesNoSecondGarlic()
	{
		// A BossDetail is present as on the guest screen, and Player.Step runs a frame before the
		// dialog is shown.
		new GameObject("BossDetail").AddComponent<BossDetail>();
		Player.Step();
		DialogNinnikuConfirm lDialog = new GameObject("DialogNinnikuConfirm").AddComponent<DialogNinnikuConfirm>();
		DialogManager.Instance.Show(lDialog.gameObject);

		// Two taps on OK before the dialog is gone.
		Stage.Tap(lDialog.OnPressOKButton);
		Stage.Tap(lDialog.OnPressOKButton);
		// Settling gives both taps time to send before the requests are counted; one heal request
		// for two taps means the second OK sends nothing.
		Stage.Settle(2);

		Assert.Single(Stage.Received("boss/heal_stamina.api"));
	}

	[Fact]
	public void AClaimedRewardLeavesTheListAndSetsTheBossPoints()
	{
		LoadGuests();
		// ViewItemBoss's reward button: the won guest becomes the target and BossList claims it.
		ItemBossIns lWon = Boss.BossInsList[1];
		Boss.TargetBossIns = lWon;

		// The callback's flag is ignored; the test reads the status after the answer instead.
		Stage.Answered<APIBossRecvPrize>(() => BossManager.Instance.GetReward(lWon, iIsOwn => { }));

		Assert.EndsWith(";enc_rid:20000002;rb_ins_id:1002", Stage.Received("boss/recv_prize.api").Single()["params"]);
		// The answer marks the guest claimed and removes that same instance from the list; the
		// gacha points go from 3 to 13 while the other points stay at 120.
		Assert.True(lWon.IsRecvPrize);
		Assert.DoesNotContain(lWon, Boss.BossInsList);
		Assert.Equal(13, Boss.GetSelectedBoss().GachaPoint);
		Assert.Equal(120, Boss.GetSelectedBoss().ManpukuPoint);
	}

	[Fact]
	public void TheTowerButtonAppearsWhileTheTowerEventRuns()
	{
		Main lMain = MainShop();
		// The button starts hidden, so its being active afterwards shows that the event answer
		// turned it on.
		lMain.towerButton = new GameObject("BtnRamenTower");
		lMain.towerButton.SetActive(false);
		lMain.towerBadge = new GameObject("TowerBadge");

		// Main asks for the tower event each time the player comes back to the shop.
		Stage.Answered<APITowerGetEvent>(() => APITowerGetEvent.Exec(lMain));

		Assert.True(lMain.towerButton.activeSelf);
		Assert.True(lMain.towerBadge.activeSelf);
	}

	[Fact]
	public void TheTowerStatusListsTheTeamMembers()
	{
		Assert.True(Stage.Call(h => APIOperationGetStatus.Exec(h)));
		// SetStatus copies the get_status answer into MyStatus before the tower status is fetched.
		My.SetStatus();
		Assert.True(Stage.Call(h => APITowerGetStatus.Exec(h)));
		DialogRamenTowerMember lDialog = new GameObject("DialogRamenTowerMember").AddComponent<DialogRamenTowerMember>();
		lDialog.titleLabel = Label("Title");
		// Three rows for the three members the tower status lists; each row has widgets of its
		// own.
		lDialog.unitList = new[] { MemberRow(), MemberRow(), MemberRow() };

		lDialog.Initialize();

		Assert.Equal("チームNo.5", lDialog.titleLabel.text);
		// The player first, then by work points; the player and the best of the others lead.
		Assert.Equal(new[] { "player", "めん太郎", "ラーメン好き" }, lDialog.unitList.Select(u => u.name.text));
		// Work points follow the row order: the player's 1200 sits above the 3000 of the best
		// other member.
		Assert.Equal(new[] { "1200", "3000", "800" }, lDialog.unitList.Select(u => u.workingPt.text));
		Assert.Equal(new[] { "チーム長", "チーム長", "戦士" }, lDialog.unitList.Select(u => u.unit.label.text));
		// Only the player's own row hides its accept button.
		Assert.Equal(new[] { false, true, true }, lDialog.unitList.Select(u => u.acceptButton.activeSelf));
	}

	/// <summary>
	/// Traced from the cases: rank 3 with yesterday 7 is four places up, blue with ▲4; rank 7 with
	/// yesterday 3 is four down, red with ▼4; equal ranks give (±0); yesterday 0 shows no change
	/// part, and rank 0 shows ---.
	/// </summary>
	[Theory]
	[InlineData("1", "0", "1位 チームNo.5")]
	[InlineData("3", "7", "3位[0000FF](▲4) チームNo.5")]
	[InlineData("7", "3", "7位[FF0000](▼4) チームNo.5")]
	[InlineData("3", "3", "3位(±0) チームNo.5")]
	[InlineData("0", "0", "--- チームNo.5")]
	public void TheTeamRankingListsTheTeamsAndTheOwnRank(string iRank, string iYesterday, string iShown)
	{
		Assert.True(Stage.Call(h => APITowerGetEvent.Exec(h)));
		// The reply leads with the own team 5, the case's rank and yesterday's rank, and 2000,
		// which the gold label shows; the teams listed are 5 and 8.
		Stage.Respond("ramen-game/tower/get_team_ranking.api", "5", iRank, iYesterday, "2000", "2", "1", "0", "5", "2000", "2", "0", "8", "1500");
		RankingRamenTower lRanking = new GameObject("RankingRamenTower").AddComponent<RankingRamenTower>();
		lRanking.userAdapter = new GameObject("User").AddComponent<RamenTowerUserRankingAdapter>();
		lRanking.teamAdapter = new GameObject("Team").AddComponent<RamenTowerTeamRankingAdapter>();
		// As in the scene, a LiteUIGrid sits on the team adapter's object.
		lRanking.teamAdapter.gameObject.AddComponent<LiteUIGrid>();
		lRanking.kojinTab = new GameObject("Kojin").AddComponent<UISprite>();
		lRanking.teamTab = new GameObject("TeamTab").AddComponent<UISprite>();
		lRanking.userInfo = Label("Info");
		lRanking.userGold = Label("Gold");
		lRanking.aggregate = new GameObject("Aggregate");

		// Showing the scene sends both ranking requests, each with the event id that the earlier
		// get_event answer stored.
		Stage.Answered<APITowerGetTeamRanking>(() => lRanking.OnShowScene(new RamenPacket()));

		Assert.EndsWith(";tower_event_id:1", Stage.Received("tower/get_user_ranking.api").Single()["params"]);
		Assert.EndsWith(";tower_event_id:1", Stage.Received("tower/get_team_ranking.api").Single()["params"]);
		Assert.Equal(new[] { "5", "8" }, lRanking.teamAdapter.items.Select(i => i.TeamId));
		Assert.Equal(iShown, lRanking.userInfo.text);
		Assert.Equal("2000", lRanking.userGold.text);
	}

	[Fact]
	public void AServedGuestsResultReachesTheStatus()
	{
		LoadGuests();
		Boss.TargetBossIns = Boss.BossInsList[0];
		// The assertions below read gold 5300, exp 140, level 6, shop exp 90, shop level 3 and
		// stamina 3 from this reply.
		Stage.Respond("ramen-game/boss/attack.api", "300", "20", "500", "1", "3", "{now}", "200", "0", "700",
			"100", "200", "140", "6", "50", "100", "90", "3", "5300", "Y");
		// The serve goes out and is answered first; Main then gets the finished answer, as the
		// root would hand it on.
		Stage.Answer lServed = Serve(h => APIBossAttack.Exec(h, "20000001", "1001", "101", "201", new[] { "401", "402" }));

		// Main's handling sends the boss status request, whose answer is waited on here.
		Stage.Answered<APIBossBossStatus>(() => MainShop().OnBossAttack(lServed.Sender, lServed.Success));

		// Topping ids go out as one comma-joined list after the soup and noodle ids.
		Assert.EndsWith(";enc_rid:20000001;rb_ins_id:1001;soup_id:101;noodle_id:201;topping_ids:401,402", Stage.Received("boss/attack.api").Single()["params"]);
		Assert.Equal(5300, My.Gold);
		Assert.Equal(140, My.Exp);
		Assert.Equal(6, My.Level);
		Assert.Equal(90, My.ShopStatus.Exp);
		Assert.Equal(3, My.ShopStatus.Level);
		Assert.Equal(3, My.Stamina);
		// Handling the answer also sends exactly one check_slot request.
		Assert.Single(Stage.Received("operation/check_slot.api"));

		// Back from the serve's scene, BossDetail asks for the guest again: now satisfied.
		Stage.Respond("ramen-game/boss/boss_ins_info.api", "2", "N", "1000", "1000", "Y", "Y", "0", "0");
		BossDetail lDetail = new GameObject("BossDetail").AddComponent<BossDetail>();
		// The pop back carries is_closed_stage, and OnPopScene is run as a tap; it sends the info
		// request waited on here.
		Stage.Answered<APIBossBossInsInfo>(() => Stage.Tap(() => lDetail.OnPopScene(new RamenPacket("is_closed_stage", true))));

		Assert.Equal(1000, Boss.TargetBossIns.Mnzk);
		Assert.False(Boss.TargetBossIns.GetIsAlive());
		Assert.True(Boss.TargetBossIns.IsEnt);
	}

	[Fact]
	public void AServedTowerBossesResultReachesTheStatus()
	{
		Stage.Respond("ramen-game/tower/attack.api", "300", "20", "500", "1", "3", "{now}", "200", "0", "700",
			"100", "200", "140", "6", "5300", "N");
		Stage.Answer lServed = Serve(h => APITowerAttack.Exec(h, "2001", "101", "201", new[] { "401" }));

		// Main handles the tower answer without a further call being waited on.
		MainShop().OnBossAttack(lServed.Sender, lServed.Success);

		Assert.Equal(5300, My.Gold);
		Assert.Equal(1, My.Stamina);
		Assert.Equal(140, My.Exp);
		Assert.Equal(6, My.Level);
		// The tower's reply has no shop progress: the shop takes the user's.
		Assert.Equal(140, My.ShopStatus.Exp);
		Assert.Equal(6, My.ShopStatus.Level);
	}

	// The serve that the editor root sends, answered; its root hands the answer to Main.
	static Stage.Answer Serve<T>(Func<APIBase.IAPIBaseEventHandler, T> iExec) where T : APIBase
	{
		// Sends the call with a fresh Answer as its handler and waits up to 30 in RunUntil's
		// units; it fails with the API's name if no answer came, or if the call failed, and
		// returns the answer whose Sender and Success go to Main.OnBossAttack.
		Stage.Answer lAnswer = new Stage.Answer();
		iExec(lAnswer);
		Assert.True(Player.RunUntil(() => lAnswer.Done, 30), typeof(T).Name + " got no answer");
		Assert.True(lAnswer.Success);
		return lAnswer;
	}

	// The own shop's Main (its scene content is not there, so it is kept from running frames).
	static Main MainShop()
	{
		GameObject lMain = new GameObject("Main");
		// The object is inactive when Main is added, so Unity holds back Main's Awake, OnEnable
		// and Start; the tests call its handlers directly.
		lMain.SetActive(false);
		return lMain.AddComponent<Main>();
	}

	static UILabel Label(string iName)
	{
		return new GameObject(iName).AddComponent<UILabel>();
	}

	// One row of the member dialog, with its labels, buttons and role.
	static RamenMemberUnit MemberRow()
	{
		RamenMemberUnit lRow = new GameObject("Member").AddComponent<RamenMemberUnit>();
		lRow.icon = new GameObject("Icon");
		lRow.name = Label("Name");
		lRow.level = Label("Level");
		lRow.workingPt = Label("WorkingPt");
		lRow.namimoriClear = Label("Clear");
		lRow.boost = new GameObject("Boost");
		lRow.friendIcon = new GameObject("Friend");
		lRow.acceptButton = new GameObject("Accept");
		lRow.noButton = new GameObject("No");
		lRow.unit = new GameObject("Role").AddComponent<RamenTowerMember>();
		lRow.unit.label = Label("RoleLabel");
		return lRow;
	}

	// The boss list of the startup sync, and the guests of the first boss as BossList asks
	// BossManager for them once it shows that boss.
	static void LoadGuests()
	{
		// The boss list is fetched and set up first, and the first boss becomes the selection.
		Assert.True(Stage.Call(h => APIBossBossList.Exec(h)));
		Boss.SetUpBossList();
		Boss.SelectedBossRBID = Boss.BossList[0].BossRBID;
		bool lGot = false;
		// lGot shows that the guest-list callback ran once the answer arrived.
		Stage.Answered<APIBossBossInsList>(() => BossManager.Instance.GetBossInsList(Boss.SelectedBossRBID, () => lGot = true));
		Assert.True(lGot);
	}
}
