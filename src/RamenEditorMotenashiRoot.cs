/// <summary>
/// The hospitality editor: one bowl for the special guest, served with the staff of the special
/// deck. The guest's favourite items raise the satisfaction.
/// </summary>
public class RamenEditorMotenashiRoot : RamenEditorRootBase
{
	public static RamenEditorMotenashiRoot instance;

	void Awake()
	{
		instance = this;
	}

	protected override string sceneName { get { return Loader.SceneRamenEditMotenashi; } }

	protected override string lastRamenKey { get { return "BossRamen"; } }

	protected override void prepare(SlotItemRamen data)
	{
		base.prepare(data);
		pdataset.prepareForMotenashi();
		dispLaborItems(StatusAccessor.Status.MyStatus.SpLaborWorkSlot, false);
	}

	protected override bool isSpecialItem(string itemID)
	{
		return pdataset.isEffectiveItem(itemID);
	}

	protected override float specialItemMultiplier(string itemID)
	{
		return pdataset.getEffectiveItemMultiplyer(itemID);
	}

	protected override float totalMultiplier()
	{
		return pdataset.totalMotenashiMiltiplier;
	}

	protected override void sendRamen()
	{
		ItemBossIns target = StatusAccessor.Status.BossStatus.TargetBossIns;
		APIBossAttack.Exec(this, target.EncRId, target.RBInsId,
			pdataset.SoupSozaiData.ItemId, pdataset.NoodleSozaiData.ItemId, pdataset.makeToppingStringForAttack());
	}

	protected override void onSent(APIBase iSender, bool iSuccess)
	{
		attacked(iSender, iSuccess);
	}
}
