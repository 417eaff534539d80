using UnityEngine;

/// <summary>
/// The tower boss editor: one bowl for the tower's boss, served with the staff of the tower deck.
/// The tower's effect items raise the satisfaction.
/// </summary>
public class RamenEditorTowerBossRoot : RamenEditorRootBase
{
	public static RamenEditorTowerBossRoot instance;

	void Awake()
	{
		instance = this;
	}

	protected override string sceneName { get { return Loader.SceneTowerMakeRamenBoss; } }

	protected override string lastRamenKey { get { return "TowerBossRamen"; } }

	protected override void prepare(SlotItemRamen data)
	{
		base.prepare(data);
		pdataset.setEffectiveitemTower(APITowerGetStatus.EffectItems);
		dispLaborItems(StatusAccessor.Status.MyStatus.TowerLaborWorkSlot, true);
	}

	protected override bool isSpecialItem(string itemID)
	{
		return pdataset.isEffectiveItemTower(itemID);
	}

	protected override float specialItemMultiplier(string itemID)
	{
		return pdataset.getEffectiveItemMultiplyerTower(itemID);
	}

	protected override float totalMultiplier()
	{
		return pdataset.totalTowerBossMiltiplier;
	}

	protected override void sendRamen()
	{
		APITowerAttack.Exec(this, APITowerGetStatus.BossInsId,
			pdataset.SoupSozaiData.ItemId, pdataset.NoodleSozaiData.ItemId, pdataset.makeToppingStringForAttack());
	}

	protected override void onSent(APIBase iSender, bool iSuccess)
	{
		attacked(iSender, iSuccess);
	}

	/// <summary>
	/// Long presses of this editor's cards come here (LongTapDetect) and go on to the card's drag
	/// starter, which opens the item's detail.
	/// </summary>
	public void OnLongTapped(GameObject tapped)
	{
		RamenEditorDragStarter starter = tapped.GetComponent<RamenEditorDragStarter>();
		if (starter != null) {
			starter.OnLongTapped();
		}
	}
}
