/*
 * Builds one training mission row under a parent object. Initialize finds its child widgets by
 * path and fills title, info, reward image, reward value, count and name from the mission and
 * master data. It places the row by index, then shows either a progress counter or up to three
 * condition rows built with TrainingMissionCondUnit. The first condition's target count decides
 * which of the two displays is used.
 */
using UnityEngine;

public class TrainingMissionUnit : MonoBehaviour
{
	// ---------------------------------------------
	// 変数

	private UILabel trainingMissionTitle;
	private UILabel trainingMissionInfo;

	// 条件
	private TrainingMissionCondUnit[] condUnits = null;

	// 進捗
	private UILabel condStatus = null;

	// 報酬
	private GameObject attachThumbnail;
	private UILabel condCount = null;
	private UILabel condUmasa = null;

	// クリアマーク
	private GameObject clearMark;

	// 褒章報酬表示名
	private UILabel rewardName = null;

	// ---------------------------------------------
	// UnityScript系

	void Start()
	{

	}

	void Update()
	{
	}

	public void Initialize(ItemTrainingMission iItemTrainingMission, GameObject iTarget, int iPosIndex)
	{
		NetLog.Log.d("TrainingMissionUnit.Const");

		ItemCond tItemCond0 = iItemTrainingMission.Conds[0];
		// A null first condition returns before any widget is found or the row is moved, leaving
		// the prefab as it was.
		if (tItemCond0 == null)
		{
			return;
		}

		// UI部品
		trainingMissionTitle = gameObject.transform.FindChild("Label_TrainingMissionTitle").GetComponent<UILabel>();
		trainingMissionInfo = gameObject.transform.FindChild("Label_TrainingMissionInfo").GetComponent<UILabel>();

		// The prefab has exactly three condition rows, so at most three conditions can be shown.
		condUnits = new TrainingMissionCondUnit[3];
		condUnits[0] = gameObject.transform.FindChild("CondUnit0").GetComponent<TrainingMissionCondUnit>();
		condUnits[1] = gameObject.transform.FindChild("CondUnit1").GetComponent<TrainingMissionCondUnit>();
		condUnits[2] = gameObject.transform.FindChild("CondUnit2").GetComponent<TrainingMissionCondUnit>();

		condStatus = gameObject.transform.FindChild("Label_Status").GetComponent<UILabel>();

		attachThumbnail = gameObject.transform.FindChild("Thumb_Layer1/Attach_Thumbnail").gameObject;
		condCount = gameObject.transform.FindChild("Thumb_Layer2/Label_Count").GetComponent<UILabel>();
		condUmasa = gameObject.transform.FindChild("Thumb_Layer2/Label_Umasa").GetComponent<UILabel>();

		clearMark = gameObject.transform.FindChild("ClearMark").gameObject;

		// 褒章報酬の表示名
		rewardName = gameObject.transform.FindChild("Label_TrainingMissionRewardName").GetComponent<UILabel>();

		// マスターデータ

		trainingMissionTitle.text = iItemTrainingMission.TrainingMissionName;
		trainingMissionInfo.text = SGRegEx.HTMLtoUILabelTextWithColor(iItemTrainingMission.Info);

		//ポジション再投稿
		gameObject.transform.parent = iTarget.transform;
		// Rows stack downward 400 units apart: index 0 sits at y 0 and index 2 at y -800, each
		// with z -0.1.
		gameObject.transform.localPosition = new Vector3(0, 400 * -iPosIndex, -0.1f);
		gameObject.transform.localScale = Vector3.one;

		// クエストクリアしていれば
		clearMark.SetActive(iItemTrainingMission.IsClear);

		// 報酬取得
		string tResName = StatusAccessor.Status.Master.GetItemIconUrl(iItemTrainingMission.BonusItemCategoryID, iItemTrainingMission.BonusItemID, string.Empty);
		int tUmasa = StatusAccessor.Status.Master.GetUmasa(iItemTrainingMission.BonusItemCategoryID, iItemTrainingMission.BonusItemID, -1);

		// 褒章の画像
		SGUtils.DestoroyChildrenAndLoadTexture(attachThumbnail, tResName);

		// うまさ数
		condUmasa.text = tUmasa.ToString();

		// 個数
		condCount.text = "x" + iItemTrainingMission.BonusItemNum.ToString();

		// 褒章の表示名
		rewardName.text = StatusAccessor.Status.Master.GetItemName(iItemTrainingMission.BonusItemCategoryID, iItemTrainingMission.BonusItemID, string.Empty);

		// ---------------------------------------------
		// 条件

		if (iItemTrainingMission.IsCondIsAnd == true)
		{
			condUnits[0].gameObject.SetActive(true);
			condUnits[1].gameObject.SetActive(true);
			condUnits[2].gameObject.SetActive(true);
		}
		else
		{
			condUnits[0].gameObject.SetActive(false);
			condUnits[1].gameObject.SetActive(false);
			condUnits[2].gameObject.SetActive(false);
		}


		// 条件達成数描画
		if (int.Parse(tItemCond0.CondTargetCounter) > 1)
		{
			// 条件達成数は２以上
			condStatus.gameObject.SetActive(true);

			int tX = tItemCond0.CondCounter;
			if (tX > int.Parse(tItemCond0.CondTargetCounter))
			{
				tX = int.Parse(tItemCond0.CondTargetCounter);
			}
			condStatus.text = "達成度 " + tX + " / " + tItemCond0.CondTargetCounter;
		}
		else
		{
			condStatus.gameObject.SetActive(false);

			// 条件1つを描画する
			for (int i = 0; i < condUnits.Length; i++)
			{
				// Each row shows the matching condition's info and clear state, and rows past
				// Conds.Count are hidden; two conditions show rows 0 and 1 and hide row 2.
				if (iItemTrainingMission.Conds.Count > i)
				{

					ItemCond tItemCond = (ItemCond)iItemTrainingMission.Conds[i];
					condUnits[i].gameObject.SetActive(true);
					condUnits[i].Initialize(tItemCond.CondInfo, tItemCond.IsClear);
				}
				else
				{
					condUnits[i].gameObject.SetActive(false);
				}
			}

		}
	}
}
