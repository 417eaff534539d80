using UnityEngine;

/// <summary>
/// The tower's view while a claimer (the tower's special guest) is in: who it is and how
/// satisfied it is. It makes the claimer the target guest, so that its serve button
/// (RamenTower.OnAtk) opens BossDetail on it.
/// </summary>
public class RamenTowerAkt : MonoBehaviour
{
	public GameObject attachThumb;
	public UILabel bossName;
	public UILabel bossLevel;
	public UISprite bossAttribute;
	public UILabel manpuku;
	public GameObject manzokuBar;

	private float manzokuBarW = -1f;

	public void Initialize()
	{
		// Built as BossDetail builds it from a tower status reply: phase 1, not own, no escape
		// time, not won and no prize.
		ItemBossIns itemBossIns = new ItemBossIns(new APIBossBossInsList.EncountItem
		{
			IsOwn = false,
			RBCRId = APITowerGetStatus.TowerBossId,
			RBInsId = APITowerGetStatus.BossInsId,
			RBName = APITowerGetStatus.BossName,
			Phase = 1,
			Attribute = APITowerGetStatus.Attribute,
			RBLevel = APITowerGetStatus.BossLevel,
			Mnzk = APITowerGetStatus.Manzk,
			MaxMnzk = APITowerGetStatus.MaxManzk,
			EncountDate = APITowerGetStatus.EncountLong,
			EscapeDate = -1,
			IsWin = false,
			IsEnt = false,
			IsRecvPrize = false
		});
		StatusAccessor.Status.BossStatus.TargetBossIns = itemBossIns;

		SGUtils.DestoroyChildrenAndLoadTexture(attachThumb, URLs.GetBossIconURL(itemBossIns.RBCRId + "_" + itemBossIns.Phase));
		bossName.text = itemBossIns.RBName;
		bossLevel.text = itemBossIns.RBLevel.ToString();
		bossAttribute.spriteName = "kyo_attribute_s" + itemBossIns.Attribute;
		manpuku.text = itemBossIns.Mnzk.ToString() + " / " + itemBossIns.MaxMnzk.ToString();

		// The bar's own width is taken once, so showing the view again does not shrink it twice.
		if (manzokuBarW < 0f)
		{
			manzokuBarW = manzokuBar.transform.localScale.x;
		}
		manzokuBar.SetActive(itemBossIns.GetManzokuPer() > 0);
		if (itemBossIns.GetManzokuPer() > 0)
		{
			manzokuBar.transform.localScale = new Vector3(manzokuBarW * itemBossIns.GetManzokuPer(), manzokuBar.transform.localScale.y, manzokuBar.transform.localScale.z);
		}
	}
}
