/*
 * Fills one cheat sheet page from a training mission. When the page is tapped, it saves the
 * current page and opens the training detail scene for the prefecture returned by the status
 * request.
 */
using UnityEngine;

public class TrainingCheatSheetUnit : MonoBehaviour
{

    [SerializeField]
    public UILabel mTitleLabel;
    [SerializeField]
    public UILabel mInfoLabel;
    [SerializeField]
    public UILabel mCondLabel;
    [SerializeField]
    public GameObject[] mCondUnit;
    [SerializeField]
    public UILabel mItemLabel;
    [SerializeField]
    public UILabel mItemCountLabel;
    [SerializeField]
    public GameObject mClearMark;
    [SerializeField]
    public SGButton mTrainingButton;


    public void Initalize(ItemTrainingMission iItemTrainingMission)
    {
        // The first condition decides how progress is displayed, so every mission needs at least
        // one condition.
        ItemCond item = iItemTrainingMission.Conds[0];

        // 修行タイトル
        mTitleLabel.text = iItemTrainingMission.TrainingMissionName;

        // 修行情報
        mInfoLabel.text = SGRegEx.HTMLtoUILabelTextWithColor(iItemTrainingMission.Info);

        // 修行クリア状態のマーク
        mClearMark.SetActive(iItemTrainingMission.IsClear);

        // 報酬アイテムの文字
        string itemnamestr = StatusAccessor.Status.Master.GetItemName(iItemTrainingMission.BonusItemCategoryID, iItemTrainingMission.BonusItemID, string.Empty);
        mItemLabel.text = itemnamestr;

        // 報酬アイテムの個数
        mItemCountLabel.text = "x " + iItemTrainingMission.BonusItemNum;

        // A target above 1 shows a numeric progress label and hides the condition units; a target
        // of 1 or less lists each condition's text instead.
        if (int.Parse(item.CondTargetCounter) > 1)
        {
            // 達成条件の記載方法が数字の場合
            if (item.CondCounter > int.Parse(item.CondTargetCounter))
            {
                // The clamp is written back into the mission data itself: a counter of 7 with a
                // target of 5 is stored and shown as 5 / 5.
                item.CondCounter = int.Parse(item.CondTargetCounter);
            }
            mCondLabel.text = "達成度 " + item.CondCounter + " / " + item.CondTargetCounter;
            for (int i = 0; i < mCondUnit.Length; i++)
            {
                mCondUnit[i].SetActive(false);
            }
        }
        else
        {
            // 達成条件の記載方法が文字の場合
            mCondLabel.gameObject.SetActive(false);
            // Condition slots beyond the mission's conditions are hidden: with three slots and two
            // conditions, the third slot is hidden.
            for (int i = 0; i < mCondUnit.Length; i++)
            {
                if (iItemTrainingMission.Conds.Count > i)
                {
                    ItemCond cond = iItemTrainingMission.Conds[i];
                    mCondUnit[i].GetComponent<TrainingMissionCondUnit>().Initialize(cond.CondInfo, cond.IsClear);
                }
                else
                {
                    mCondUnit[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Saves the current page before requesting status, so a later open of the same prefecture
    /// returns to this page. From the ramen editor it first waits for the user to confirm leaving.
    /// </summary>
    public void TapCheatSheet()
    {
        if (DialogManager.Instance.IsShow == true)
            return;

        if (Loader.Instance.CurrentScene.name == "RamenEditor" && RamenEditorRoot.instance != null)
        {
            RamenEditorRoot.instance.OpenQuitConfirmDialog(false, (c, hash) =>
            {
                if (hash["result"] as string == "YES")
                {
                    TrainingCheatSheet.Instance.SavePageNum();
                    TrainingManager.Instance.GetUserSyugyoStatus(LoadTrainingDetailSecene);
                }
            });
        }
        else
        {
            TrainingCheatSheet.Instance.SavePageNum();
            TrainingManager.Instance.GetUserSyugyoStatus(LoadTrainingDetailSecene);
        }
    }

    /// <summary>
    /// On failure nothing happens and the scene stays. On success the selected prefecture is taken
    /// from the status response before the detail scene is pushed.
    /// </summary>
    private void LoadTrainingDetailSecene(bool iSuccess, int iResultCode)
    {
        if (iSuccess == true)
        {
            StatusAccessor.Status.TrainingStatus.SelectedPrefectureID = APITrainingGetUserSyugyoStatus.PrefId;
            RamenPacket packet = new RamenPacket(string.Empty, null);
            Loader.Instance.PopAndPush("TrainingDetail", packet);
        }
    }
}
