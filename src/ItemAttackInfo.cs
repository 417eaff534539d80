/// <summary>
/// One user who served a special guest (ボスをもてなした人): name, times and satisfaction given.
/// </summary>
public class ItemAttackInfo
{
	public ItemAttackInfo(APIBossBossInsInfo.AttackUser iUser)
	{
		AttackRID = iUser.RId;
		AttackName = iUser.Name;
		AttackCount = iUser.AttackCount;
		TotalManzoku = iUser.TotalMnzk;
	}

	public string AttackRID { get; private set; }
	public string AttackName { get; private set; }
	public int AttackCount { get; private set; }
	public int TotalManzoku { get; private set; }
}
