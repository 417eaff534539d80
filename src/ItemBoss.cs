/// <summary>
/// A special guest (ボス) of the boss list with its phases, and the user's points for it.
/// </summary>
public class ItemBoss
{
	APIBossBossList.BossPhase[] phases_;

	public ItemBoss(APIBossBossList.BossItem iItem)
	{
		BossRBID = iItem.RBId;
		EventName = iItem.EventName;
		CloseDate = iItem.CloseDate;
		phases_ = iItem.Phases;
	}

	// ボスのマスタ ID
	public string BossRBID { get; private set; }
	public string EventName { get; private set; }
	public long CloseDate { get; private set; }

	// ガチャポイント、マンプクポイント (APIBossBossInsList, APIBossRecvPrize)
	public int GachaPoint { get; set; }
	public int ManpukuPoint { get; set; }

	/// <summary>
	/// The phase's data; the default value when the boss has no such phase.
	/// </summary>
	public APIBossBossList.BossPhase GetPhase(int iPhase)
	{
		for (int i = 0; i < phases_.Length; i++) {
			if (phases_[i].Phase == iPhase) {
				return phases_[i];
			}
		}
		return default(APIBossBossList.BossPhase);
	}

	public string GetBossName(int iPhase)
	{
		return GetPhase(iPhase).Name;
	}

	public int GetAttribute(int iPhase)
	{
		return GetPhase(iPhase).Attribute;
	}

	// 好物(ラーメンの素材で効果のあるもの)
	public APIBossBossList.EffectItem[] GetEffectItems(int iPhase)
	{
		return GetPhase(iPhase).FavoriteFoods;
	}

	public APIBossBossList.EffectItem[] GetFavoriteLabors(int iPhase)
	{
		return GetPhase(iPhase).FavoriteLabors;
	}

	/// <summary>
	/// Takes the points left after the prize of APIBossRecvPrize.
	/// </summary>
	public void ReceivedPrize()
	{
		GachaPoint = APIBossRecvPrize.CurGachaP;
		ManpukuPoint = APIBossRecvPrize.CurManzkPt;
	}
}
