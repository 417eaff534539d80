/// <summary>
/// The tower editor: the player's ramen for the team tower. Its toppings go on the bowl and a lot
/// of bowls is made; the tower's build items raise the working points.
/// </summary>
public class RamenEditorTowerNormalRoot : RamenEditorRootBase
{
	public static RamenEditorTowerNormalRoot instance;

	// 建設アイテムを選んだ時の倍率表示
	public RamenEdtorTowerNormalPanelMultiplier towerNormalPanelMultiplier;

	void Awake()
	{
		instance = this;
	}

	protected override string sceneName { get { return Loader.SceneTowerMakeRamenNormal; } }

	protected override bool isSellingEditor { get { return true; } }

	/// <summary>
	/// The main menu stays off while the tower ramen is made; the scene's hide turns it on again.
	/// </summary>
	protected override void prepare(SlotItemRamen data)
	{
		base.prepare(data);
		Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
	}

	protected override bool isSpecialItem(string itemID)
	{
		return pdataset.isBuildItemTower(itemID);
	}

	protected override float totalMultiplier()
	{
		return pdataset.totalTowerNormalMiltiplier;
	}

	public void checkBuildSoupCategorySelectedWithOneTap(string itemID)
	{
		dispBuildItemMultiplier(itemID);
	}

	public void checkBuildNoodleCategorySelectedWithOneTap(string itemID)
	{
		dispBuildItemMultiplier(itemID);
	}

	public void checkBuildToppingCategorySelectedWithOneTap(string itemID)
	{
		dispBuildItemMultiplier(itemID);
	}

	private void dispBuildItemMultiplier(string itemID)
	{
		if (pdataset.isBuildItemTower(itemID)) {
			towerNormalPanelMultiplier.dispNumber(pdataset.getBuildItemMultiplyerTower(itemID),
				towerNormalPanelMultiplier.transform.parent.InverseTransformPoint(selectedSozaiBase.transform.position));
		}
	}

	protected override void sendRamen()
	{
		APITowerRamenEntry.Exec(this, pdataset.SoupSozaiData.ItemId, pdataset.NoodleSozaiData.ItemId,
			pdataset.ZaikoCount, pdataset.makeToppingString());
	}

	/// <summary>
	/// The lot leaves the stock; the tower slot learns through the scene's hide that the ramen was
	/// made, and the tower through "key_tower_atk_encount" that a boss came out.
	/// </summary>
	protected override void onSent(APIBase iSender, bool iSuccess)
	{
		if (!iSuccess) {
			return;
		}
		pdataset.comsumeItemFromMylist();

		completeMakeRamen = true;
		RamenPacket packet = new RamenPacket(string.Empty);
		if (APITowerRamenEntry.IsEncount) {
			packet.SetValue("key_tower_atk_encount", true);
		}
		leave(packet);
	}
}
