/// <summary>
/// Sees every tower status reply (TrainingObserver hands it on) and keeps on Main when the
/// player's own tower ramen sells out, so that Main lights the tower badge once it has.
/// </summary>
public class TowerObserver
{
	public static void APIEventHandler(APIBase iSender)
	{
		Main main = Loader.Instance.Main.GetComponent<Main>();
		for (int i = 0; i < APITowerGetStatus.MemberNum; i++)
		{
			APITowerGetStatus.Member member = APITowerGetStatus.Members[i];
			if (member.RId == StatusAccessor.Status.MyStatus.RID)
			{
				main.ramenTowerSellingRamenTime = member.RamenSoldout;
				main.ramenTowerSoupId = member.SoupId;
				break;
			}
		}
	}
}
