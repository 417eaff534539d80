using UnityEngine;

/// <summary>
/// A member's place in the team: team leader or warrior, as RamenTower.GetMemberNum ranks them.
/// Hidden for an id that is not in the team.
/// </summary>
public class RamenTowerMember : MonoBehaviour
{
	public UILabel label;

	public void Initialize(string iRId)
	{
		int num = RamenTower.GetMemberNum(iRId);
		gameObject.SetActive(num != 0);
		if (num == 1)
		{
			label.text = "チーム長";
		}
		else if (num == 2)
		{
			label.text = "戦士";
		}
	}
}
