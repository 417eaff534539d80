/*
 * Drives the ramen editors through their own handlers on a staged shop. Editor<T> builds the scene
 * content an editor reads, Card picks a listed card by item id, and the tests press the same tab,
 * topping-slot and decide handlers a player would. The first two tests check the parameters sent
 * to the server and the item counts, status and packets that change afterwards. The third checks
 * that the bowl refuses a topping once every spot is used.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests
{
	/// <summary>
	/// xUnit makes a new instance for each fact, so Reset runs before every test and no test sees
	/// another's shop.
	/// </summary>
	public EditorTests()
	{
		Stage.Reset();
	}

	[Fact]
	public void ARamenBuiltFromSoupNoodlesAndToppingsGoesOnSaleInItsSlot()
	{
		Stage.LoadShop();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		RamenEditorRoot lEditor = Editor<RamenEditorRoot>("RamenEditor");
		// DoShowScene reads these two keys, so the editor builds a new ramen for slot 2. That slot
		// shows up as snum:2 in the sent parameters and is where the finished ramen is looked up.
		RamenPacket lPacket = new RamenPacket(string.Empty);
		lPacket.SetValue("ramen_slot_no", 2);
		lPacket.SetValue("ramen_new", true);
		lEditor.DoShowScene(lPacket);

		// The soup card is picked without a tab click; the noodle and topping cards are each
		// picked only after their tab has been clicked. Every topping choice is followed by a slot
		// tap, which places it in the bowl.
		lEditor.sozaiCardSelected(Card(lEditor, "101"));
		lEditor.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.TAB_NOODLE);
		lEditor.sozaiCardSelected(Card(lEditor, "201"));
		lEditor.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.TAB_TOPPING);
		lEditor.sozaiCardSelected(Card(lEditor, "401"));
		lEditor.toppingSlotCardTapped();
		lEditor.sozaiCardSelected(Card(lEditor, "402"));
		lEditor.toppingSlotCardTapped();

		lEditor.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.DECIDE);
		// Deciding finishes over later frames, so the test steps until completeMakeRamen turns
		// true and fails if that doesn't happen within RunUntil's bound.
		Assert.True(Player.RunUntil(() => lEditor.completeMakeRamen, 30));

		string lSent = Stage.Params("uramen/ramen_entry.api");
		Assert.Contains("snum:2;soup:101;ow:False;nid:201;num:3;", lSent);
		// The toppings are matched by pattern: each entry is the item id followed by three
		// numbers, the third of them 0, and the entries are joined by '#' in the order they were
		// placed. The other numbers are left open.
		Assert.Matches(@"top:401,\d+,0,\d+#402,\d+,0,\d+", lSent);
		SlotItemRamen lRamen = lStatus.RamenSlot.GetRamen(2);
		Assert.Equal("3001", lRamen.ItemId);
		// The soup 101 is counted under type "3", the noodle 201 under "2" and the toppings under
		// "4". These are the counts left after the build.
		Assert.Equal(0, lStatus.ItemList.GetItemCount("3", "101"));
		Assert.Equal(7, lStatus.ItemList.GetItemCount("2", "201"));
		Assert.Equal(2, lStatus.ItemList.GetItemCount("4", "401"));
		Assert.Equal(7, lStatus.ItemList.GetItemCount("4", "402"));
		RamenPacket lBack = new RamenPacket(string.Empty);
		// DoHideScene writes its result into the packet it is handed, and ramen_completed tells
		// the caller that a ramen was made.
		lEditor.DoHideScene(lBack);
		Assert.True(lBack.GetBoolValue("ramen_completed", false));
	}

	[Fact]
	public void AHospitalityRamenIsServedToTheGuestAndTheAnswerHandedToTheShop()
	{
		Stage.LoadShop();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		BossStatus lBoss = StatusAccessor.Status.BossStatus;
		// Each boss API is followed by its SetUp call, which reads that API's results into
		// BossStatus. The instance list needs the RBId that the status step gives.
		Assert.True(Stage.Call(h => APIBossBossList.Exec(h)));
		lBoss.SetUpBossList();
		Assert.True(Stage.Call(h => APIBossBossStatus.Exec(h)));
		lBoss.SetUp();
		Assert.True(Stage.Call(h => APIBossBossInsList.Exec(h, lBoss.RBId)));
		lBoss.TargetBossIns = new ItemBossIns(APIBossBossInsList.EncountItems[0]);
		// Main is made current first, because deciding in the motenashi editor leads back to it,
		// as checked below.
		Assert.True(Loader.Instance.PushScene(Loader.SceneMain, new RamenPacket(string.Empty)));
		Assert.True(Player.RunUntil(() => Loader.Instance.CurrentScene == Loader.Instance.Main, 30));
		RamenEditorMotenashiRoot lEditor = Editor<RamenEditorMotenashiRoot>("Root");
		Assert.True(Loader.Instance.PushScene(Loader.SceneRamenEditMotenashi, new RamenPacket(string.Empty)));
		Assert.True(Player.RunUntil(() => Loader.Instance.CurrentScene.name == Loader.SceneRamenEditMotenashi, 30));

		lEditor.sozaiCardSelected(Card(lEditor, "102"));
		lEditor.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.TAB_NOODLE);
		lEditor.sozaiCardSelected(Card(lEditor, "202"));
		lEditor.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.TAB_TOPPING);
		lEditor.sozaiCardSelected(Card(lEditor, "403"));
		lEditor.toppingSlotCardTapped();
		lEditor.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.DECIDE);
		Assert.True(Player.RunUntil(() => Loader.Instance.CurrentScene == Loader.Instance.Main, 30));

		// The encounter and instance ids come from the first staged encounter, and the soup,
		// noodle and topping ids come from the picked cards.
		Assert.Contains("enc_rid:20000001;rb_ins_id:1001;soup_id:102;noodle_id:202;topping_ids:403", Stage.Params("boss/attack.api"));
		Assert.True(BossManager.Instance.IsAttacked);
		Assert.Equal("2", BossManager.Instance.AttackRamenSoupCategory);
		Assert.Equal(5300, lStatus.Gold);
		Assert.Equal(140, lStatus.Exp);
		Assert.Equal(1, lStatus.Stamina);
		Assert.Equal(0, lStatus.ItemList.GetItemCount("3", "102"));
		Assert.Equal(4, lStatus.ItemList.GetItemCount("2", "202"));
		Assert.Equal(1, lStatus.ItemList.GetItemCount("4", "403"));
		// The served ramen is kept as soup, noodle and topping ids, joined by commas, under
		// BossRamen.
		Assert.Equal("102,202,403", lStatus.ClientData.GetString("BossRamen", string.Empty));
	}

	[Fact]
	public void AToppingIsRefusedWhenEveryToppingSpotIsTaken()
	{
		Stage.LoadShop();
		RamenEditorRoot lEditor = Editor<RamenEditorRoot>("RamenEditor");
		RamenPacket lPacket = new RamenPacket(string.Empty);
		lPacket.SetValue("ramen_slot_no", 2);
		lPacket.SetValue("ramen_new", true);
		lEditor.DoShowScene(lPacket);
		lEditor.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.TAB_TOPPING);
		int lSpots = StatusAccessor.Status.MyStatus.ToppingSlotCount;
		// Fills every spot with topping 402, one placement per pass.
		for (int i = 0; i < lSpots; i++)
		{
			lEditor.sozaiCardSelected(Card(lEditor, "402"));
			lEditor.toppingSlotCardTapped();
		}
		RamenEditorPlacementDataSet lBowl = lEditor.ramenBuilder.placementdataset;
		Assert.Equal(lSpots, lBowl.getUsedCount());

		// One more topping after the bowl is full leaves the used count unchanged and keeps 401
		// out of the topping string.
		lEditor.sozaiCardSelected(Card(lEditor, "401"));
		lEditor.toppingSlotCardTapped();
		Assert.Equal(lSpots, lBowl.getUsedCount());
		Assert.DoesNotContain("401,", lBowl.makeToppingString());
		// Calling the bowl directly shows how the refusal is reported: false, with SLOT_IS_FULL
		// left in ErrorMessage.
		Assert.False(lBowl.addToppingSozai(99, StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>("401")));
		Assert.Equal(RamenEditorPlacementDataSet.ERR.SLOT_IS_FULL, lBowl.ErrorMessage);
	}

	// The editor's scene content as far as its start, the lists and the bowl read it. The bowl's
	// pictures can't be had, and the sprite loader would throw on its missing indicator prefab, so
	// it is taken away: the bowl then loads nothing.
	static T Editor<T>(string iScene) where T : RamenEditorRootBase
	{
		Object.Destroy(GameObject.Find("/Loader/SpriteLoader"));
		// Object.Destroy takes effect only at the end of the frame, so a step is needed before the
		// editor is made, or it would still find the loader.
		Player.Step();
		GameObject lScene = new GameObject(iScene);
		T lEditor = lScene.AddComponent<T>();
		lEditor.sozaiGrid = Stage.Child(lScene, "Grid");
		lEditor.sozaiGrid.AddComponent<UIGrid>();
		lEditor.sozaiCardPrefab = new GameObject("SozaiCard");
		RamenEditorSozaiCard lCard = lEditor.sozaiCardPrefab.AddComponent<RamenEditorSozaiCard>();
		lCard.labelOfItemname = Stage.Child(lCard.gameObject, "Name").AddComponent<UILabel>();
		lCard.labelOfUmasa = Stage.Child(lCard.gameObject, "Umasa").AddComponent<UILabel>();
		lCard.labelOfHaveCount = Stage.Child(lCard.gameObject, "HaveCount").AddComponent<UILabel>();
		lCard.baseHaveCount = Stage.Child(lCard.gameObject, "BaseHaveCount");
		lCard.baseHaveCount.AddComponent<UISprite>();
		lCard.attachTarget = Stage.Child(lCard.gameObject, "Attach");
		lCard.thumbnailbase = Stage.Child(lCard.gameObject, "Thumbnail");
		lCard.effectiveIcon = Stage.Child(lCard.gameObject, "Effective");
		// Empty arrays, not null, for the card, labour item and label lists that this content does
		// not show.
		lEditor.toppingCards = new RamenEditorToppingCard[0];
		lEditor.laborItems = new RamenEditorMotenashiLaborItem[0];
		lEditor.labelParams = new UILabel[0];
		lEditor.cursorObject = Stage.Child(lScene, "Cursor");
		lEditor.selectedSozaiBase = Stage.Child(lScene, "Selected");
		RamenBuilderRoot lBowl = Stage.Child(lScene, "Bowl").AddComponent<RamenBuilderRoot>();
		lBowl.soupPanel = Stage.Child(lBowl.gameObject, "Soup");
		lBowl.noodlePanel = Stage.Child(lBowl.gameObject, "Noodle");
		lBowl.toppingPanel = Stage.Child(lBowl.gameObject, "Toppings");
		lBowl.duplicatingToppingObject = new GameObject("Topping");
		lBowl.duplicatingToppingObject.AddComponent<RamenRendererToppingObject>();
		lEditor.ramenBuilder = lBowl;
		Stage.Child(lScene, "ToppingObjects").AddComponent<RamenEditorToppingObjectGroup>();
		lEditor.dragTargetGroup = Stage.Child(lScene, "Stars").AddComponent<RamenEditorDragTargetGroup>();
		// Ten star drag targets, numbered 1 to 10 as their place numbers.
		for (int i = 1; i <= 10; i++)
		{
			Stage.Child(lEditor.dragTargetGroup.gameObject, "Star" + i).AddComponent<RamenEditorDragTargetStar>().placeNumber = i;
		}
		return lEditor;
	}

	// The skeleton of the listed card of item iItemId, as the card's drag starter hands it on.
	static RamenEditorSozaiCardSkelton Card(RamenEditorRootBase iEditor, string iItemId)
	{
		// First throws if no listed card has that id, so a test fails at once when a card isn't
		// listed under the current tab.
		return iEditor.sozaiGrid.GetComponentsInChildren<RamenEditorSozaiCard>()
			.Select(c => c.skeltonref).First(s => s.itemID == iItemId);
	}
}
