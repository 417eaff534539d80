using UnityEngine;

/// <summary>
/// The tower's view once the team is matched and no claimer is in: the event period and the
/// player's work points. Its buttons call RamenTower (make ramen, members, ranking, rewards); the
/// build-item button opens the list of items that raise work points, laid out here.
/// </summary>
public class RamenTowerMatching : MonoBehaviour
{
	public UILabel infoLabel;
	public UILabel workingPtLabel;
	public GameObject attachBuildItems;
	public GameObject viewItemUnitBonus;

	private const float VIEW_ITEM_OFFSETX = 170;
	private const float VIEW_ITEM_OFFSETY = 200;
	private const int VIEW_ITEM_COUNT_X = 4;

	public void Initialize()
	{
		infoLabel.text = "開催期間" + SGUtils.GetDateStrMonthDayHourMinutesByMilliSeconds(APITowerGetStatus.BeginLong) + "～" +
			SGUtils.GetDateStrMonthDayHourMinutesByMilliSeconds(APITowerGetStatus.EndLong);

		workingPtLabel.text = "0";
		for (int i = 0; i < APITowerGetStatus.MemberNum; i++)
		{
			if (APITowerGetStatus.Members[i].RId == StatusAccessor.Status.MyStatus.RID)
			{
				workingPtLabel.text = APITowerGetStatus.Members[i].WorkingPt.ToString();
				break;
			}
		}
	}

	// 建設アイテム
	public void OnBuildItem()
	{
		RamenTower.Instance.ShowBuildItem();

		SGUtils.DestroyChildren(attachBuildItems);
		for (int i = 0; i < APITowerGetStatus.BuildItemNum; i++)
		{
			APITowerGetStatus.BuildItem buildItem = APITowerGetStatus.BuildItems[i];
			GameObject item = Object.Instantiate(viewItemUnitBonus) as GameObject;
			item.transform.parent = attachBuildItems.transform;
			// Four to a row, left to right, then down, as the guest's favourites are laid out.
			int localX = i % VIEW_ITEM_COUNT_X;
			int localY = i / VIEW_ITEM_COUNT_X;
			item.transform.localPosition = new Vector3(localX * VIEW_ITEM_OFFSETX, -localY * VIEW_ITEM_OFFSETY, 0);
			item.transform.localScale = Vector3.one;
			// Staff (type 6) are shown as workers, everything else as food.
			item.GetComponent<ViewItemUnitBonus>().initialize(buildItem.TypeID != "6", buildItem.TypeID, buildItem.ItemID, buildItem.MUL, true);
		}

		// The gacha list goes on below the last row.
		int lineNum = (APITowerGetStatus.BuildItemNum + VIEW_ITEM_COUNT_X - 1) / VIEW_ITEM_COUNT_X;
		RamenTower.Instance.SetGachaPos(attachBuildItems.transform.localPosition.y - lineNum * VIEW_ITEM_OFFSETY);
	}

	public void CloseBuildItem()
	{
		SGUtils.DestroyChildren(attachBuildItems);
	}
}
