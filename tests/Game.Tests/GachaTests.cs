using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The gachas and the sales rankings, through the screens' roots made as their scenes hold them,
/// with the content that each path reads.
/// </summary>
public class GachaTests
{
	public GachaTests()
	{
		Stage.Reset();
	}

	// A special guest's manpuku gacha (BossManager opens DialogManpukuGacha): a course's button draws
	// with the guest's points (ptype 5), and the course's price comes off them.
	[Fact]
	public void AManpukuGachaDrawTakesItsPriceFromTheGuestsPoints()
	{
		Stage.Login();
		BossStatus lBoss = StatusAccessor.Status.BossStatus;
		Assert.True(Stage.Call(h => APIBossBossList.Exec(h)));
		lBoss.SetUpBossList();
		lBoss.SelectedBossRBID = lBoss.BossList[0].BossRBID;
		Stage.Answered<APIBossBossInsList>(() => BossManager.Instance.GetBossInsList(lBoss.SelectedBossRBID, () => { }));
		Stage.Answered<APIGacha2GetGachaList>(() => BossManager.Instance.ShowManpukuGacha(lBoss.SelectedBossRBID));
		GameObject lObject = new GameObject("DialogManpukuGacha");
		GameObject lCourses = Stage.Child(lObject, "Attach_Gacha");
		UILabel lPoints = Stage.Child(lObject, "Label_ManpukuPt").AddComponent<UILabel>();
		lObject.AddComponent<BaseDialog>();
		DialogManpukuGacha lDialog = lObject.AddComponent<DialogManpukuGacha>();
		lDialog.ViewItemManpukuGacha = Course();
		DialogManager.Instance.Show(null, lObject, null);
		Player.Step();
		Assert.Equal("3", lPoints.text);
		ViewItemManpukuGacha lCourse = lCourses.GetComponentsInChildren<ViewItemManpukuGacha>()
			.Single(c => c.transform.Find("Label_GachaName").GetComponent<UILabel>().text == "まんぷくガチャ");
		Assert.Equal("3 満腹pt", lCourse.transform.Find("Label_Price").GetComponent<UILabel>().text);

		Stage.Answered<APIGacha2DrawGacha>(() => Stage.Tap(lCourse.OnClickBuyButton));

		Assert.Equal("7005", Stage.Sent("gacha2/draw_gacha.api", "gachaid"));
		Assert.Equal("5", Stage.Sent("gacha2/draw_gacha.api", "ptype"));
		Assert.Equal(0, lBoss.GetSelectedBoss().GachaPoint);
	}

	// A gacha row's detail button opens its contents (RamenGachaContentRoot); its rates button opens
	// DialogGachaRate (a prefab that can't be had, made here as Show fills it), which lists each
	// prize's rate.
	[Fact]
	public void AGachasPrizesAndTheirRatesAreRead()
	{
		Stage.LoadShop();
		RamenGachaContentRoot lRoot = new GameObject("RamenGachaContentRoot").AddComponent<RamenGachaContentRoot>();
		Player.Step();
		RamenPacket lPacket = new RamenPacket(string.Empty);
		lPacket.SetValue("gachaidtoviewcontent", "7003");

		Stage.Answered<APIGacha2GetGachaContent>(() => lRoot.initialize2(lPacket));

		Assert.Equal("7003", Stage.Sent("gacha2/get_gacha_content.api", "gachaid"));
		Assert.Equal(new[] { "チャーシュー", "ねぎ", "にんにく" }, lRoot.itemDataHolder.array.Select(s => s.itemToppingDataRef.ItemName));
		DialogGachaRate lRates = new GameObject("DialogGachaRate").AddComponent<DialogGachaRate>();
		lRates.adapter = lRates.gameObject.AddComponent<GachaRateAdapter>();
		lRates.gameObject.AddComponent<LiteUIGrid>();
		lRates.Initialize();
		Assert.Equal(new[] { "401:20", "402:50", "403:30" }, lRates.adapter.items.Select(p => p.ItemId + ":" + p.Probability));
	}

	// The ranking screen opens on the friends' day ranking (the player and the accepted friends);
	// its mode buttons ask for the same-grade and the all-player rankings. Each shows its rows and
	// the player's own rank.
	[Fact]
	public void TheSalesRankingsShowTheShopsAndThePlayersRank()
	{
		Stage.Login();
		Ranking lRanking = Screen();

		Stage.Answered<APIOperationGetSalesRanking>(() => lRanking.OnShowScene(new RamenPacket(string.Empty)));
		Assert.EndsWith(";f:1;f:30000001", Stage.Params("operation/get_sales_ranking.api"));
		AssertShown(lRanking, "1位", "1200", "player", "ラーメン好き");
		Stage.Answered<APIOperationGetSalesRankingInGrade>(() => lRanking.CallRankingInGrade());
		AssertShown(lRanking, "2位", "1200", "麺屋いちばん", "player");
		Stage.Answered<APIOperationGetAllSalesRanking>(() => lRanking.CallAllSalesRanking());
		AssertShown(lRanking, "3位", "1200", "麺屋いちばん", "ラーメン好き");
	}

	// A rates row whose prize is a shop right (type 8) that the rights master doesn't list shows an
	// empty name, and the rest of the row is filled.
	[Fact]
	public void ARatesRowOfAnUnlistedShopRightShowsAnEmptyName()
	{
		Stage.SignIn();
		Stage.Sync(h => APIMasterspGetShopTemplateRightsMaster.Exec(h), StatusAccessor.Status.Master.SetUpShopTemplateRights);
		GachaRateUnit lRow = new GameObject("GachaRateUnit").AddComponent<GachaRateUnit>();
		lRow.nameLabel = Stage.Child(lRow.gameObject, "Name").AddComponent<UILabel>();
		lRow.numLabel = Stage.Child(lRow.gameObject, "Num").AddComponent<UILabel>();
		lRow.rateLabel = Stage.Child(lRow.gameObject, "Rate").AddComponent<UILabel>();

		lRow.Initialize(new APIGacha2GetGachaContent.GachaItemProbability { TypeId = "8", ItemId = "9999", Num = 1, Probability = "12.5" });

		Assert.Equal(string.Empty, lRow.nameLabel.text);
		Assert.Equal("1", lRow.numLabel.text);
		Assert.Equal("12.5%", lRow.rateLabel.text);
	}

	static void AssertShown(Ranking iRanking, string iRank, string iGold, params string[] iNames)
	{
		Assert.Equal(iRank, iRanking.userRank.text);
		Assert.Equal(iGold, iRanking.userGold.text);
		Assert.Equal(iNames, iRanking.adapter.items.Select(r => r[3]));
	}

	// One course of the manpuku dialog, with the labels and the button that it fills.
	static GameObject Course()
	{
		GameObject lCourse = new GameObject("ViewItemManpukuGacha");
		lCourse.AddComponent<ViewItemManpukuGacha>();
		Stage.Child(lCourse, "Attach_Thumb");
		foreach (string lName in new[] { "Label_GachaName", "Label_GachaDescription", "Label_Price" })
		{
			Stage.Child(lCourse, lName).AddComponent<UILabel>();
		}
		GameObject lButton = Stage.Child(lCourse, "Btn_BuyNinniku");
		lButton.AddComponent<UIButton>();
		lButton.AddComponent<UIButtonMessage>();
		return lCourse;
	}

	// The ranking scene's root with its mode and period buttons, backgrounds, labels and the list's
	// window (a grid whose rows are a prefab that can't be had).
	static Ranking Screen()
	{
		Ranking lRanking = new GameObject("Ranking").AddComponent<Ranking>();
		GameObject lRoot = lRanking.gameObject;
		lRanking.buttonBase = Stage.Child(lRoot, "ButtonBase").AddComponent<RankingButtonBase>();
		lRanking.buttonBase.main = lRanking;
		Stage.Child(lRoot, "Frends").AddComponent<UISprite>();
		GameObject[] lButtons = Enumerable.Range(1, 4).Select(i => Stage.Child(lRoot, "Button" + i)).ToArray();
		foreach (GameObject lButton in lButtons)
		{
			lButton.AddComponent<UISprite>();
		}
		lRanking.buttonBase.button1 = lButtons[0];
		lRanking.buttonBase.button2 = lButtons[1];
		lRanking.buttonBase.button3 = lButtons[2];
		lRanking.buttonBase.button4 = lButtons[3];
		lRanking.bg1 = Stage.Child(lRoot, "Bg1");
		lRanking.bg2 = Stage.Child(lRoot, "Bg2");
		lRanking.bg3 = Stage.Child(lRoot, "Bg3");
		lRanking.bg4 = Stage.Child(lRoot, "Bg4");
		lRanking.userRank = Stage.Child(lRoot, "UserRank").AddComponent<UILabel>();
		lRanking.userName = Stage.Child(lRoot, "UserName").AddComponent<UILabel>();
		lRanking.userGold = Stage.Child(lRoot, "UserGold").AddComponent<UILabel>();
		lRanking.messageLabel = Stage.Child(lRoot, "Message").AddComponent<UILabel>();
		lRanking.panels = Stage.Child(lRoot, "Panels");
		lRanking.dragField = Stage.Child(lRoot, "DragField").AddComponent<UIDragPanelContents>();
		lRanking.rankWindow = Stage.Child(lRoot, "RankWindow");
		lRanking.rankWindow.AddComponent<LiteUIGrid>();
		lRanking.rankWindow.AddComponent<RankingAdapter>();
		return lRanking;
	}
}
