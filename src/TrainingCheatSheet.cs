/*
 * Shows the training cheat sheet. When a prefecture is being challenged and not all of its
 * missions are cleared, it shows a horizontally dragged panel with one page per mission. Otherwise
 * it shows a placeholder image and message. Start calls Initilalize, which either loads the
 * placeholder texture or requests the prefecture status and builds one unit per mission in
 * OnGotUserSyugyoPrefStatus. In both paths a callback then hides the loading indicator and slides
 * the panel in with TweenPosition. Update toggles the page arrows from the panel position and ends
 * the reload cooldown. The page on screen is written to the shared training status on destroy and
 * restored when the same selected prefecture is opened again.
 */
using UnityEngine;
using System;

public class TrainingCheatSheet : MonoBehaviour
{
    /// <summary>
    /// This is counted in frames, not seconds. Update adds one per frame, so reload is re-enabled
    /// on the 301st frame after a tap, which is about five seconds at 60 frames per second.
    /// </summary>
    private const float RELOAD_COUNT = 5 * 60;
    public delegate void OnCloseDelegate();
    [SerializeField]
    public GameObject mDragPanel;
    [SerializeField]
    public GameObject mPanel;
    [SerializeField]
    public GameObject mCheatSheetUnitPrefab;
    [SerializeField]
    public GameObject mGrid;
    [SerializeField]
    public GameObject mLeftArrow;
    [SerializeField]
    public GameObject mRightArrow;
    [SerializeField]
    public GameObject mAttachment;
    [SerializeField]
    public GameObject mArrowObject;
    [SerializeField]
    public UILabel mNotChallengeLabel;
    [SerializeField]
    public GameObject mNotChallengeButton;
    [SerializeField]
    public GameObject mNotExistButton;
    [SerializeField]
    public GameObject mNotChallenge;
    [SerializeField]
    public GameObject mReloadButton;
    /// <summary>
    /// These are drag-panel x thresholds for the arrows and are set only after missions load; until
    /// then both are zero.
    /// </summary>
    private float mMaxPositionX;
    private float mMinPositionX;
    public GameObject mNotChallengeObj;

    /// <summary>
    /// Set by the first instance to run Awake; later instances leave it unchanged.
    /// </summary>
    private static TrainingCheatSheet mInstance;
    /// <summary>
    /// Filled by index, one entry per mission, so it must have at least as many slots as the
    /// prefecture has missions; reload reuses the same entries.
    /// </summary>
    public GameObject[] mCheatSheetUnitArray;

    private OnCloseDelegate mOnCloseDelegate;

    /// <summary>
    /// mIsReload and mReloadTimer hold the reload cooldown, which TapReload starts and Update ends.
    /// </summary>
    private bool mIsReload = false;
    private float mReloadTimer = 0;

    private void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    private void Start()
    {
        Initilalize(StatusAccessor.Status.TrainingStatus.GetChallengePrefecture());
    }

    public static TrainingCheatSheet Instance
    {
        get
        {
            if (mInstance != null)
            {
                return mInstance;
            }
            return null; 
        }
    }

    private void Update()
    {
        // The left arrow appears once the panel has moved left past the first page: with cellWidth
        // 600, mMinPositionX is -599, so x = -600 shows it and x = 0 hides it.
        Vector3 vPos = mDragPanel.transform.localPosition;
        if (vPos.x < mMinPositionX)
        {
            if (mLeftArrow.activeSelf == false)
            {
                mLeftArrow.SetActive(true);
            }
        }
        else
        {
            if (mLeftArrow.activeSelf == true)
            {
                mLeftArrow.SetActive(false);
            }
        }

        // The right arrow hides on the last page: with 600-wide cells and four missions,
        // mMaxPositionX is -1799, so at x = -1800 it hides and at x = -1200 it shows.
        if (mDragPanel.transform.localPosition.x < mMaxPositionX)
        {
            if (mRightArrow.activeSelf == true)
            {
                mRightArrow.SetActive(false);
            }
        }
        else
        {
            if (mRightArrow.activeSelf == false)
            {
                mRightArrow.SetActive(true);
            }
        }

        if (mIsReload)
        {
            mReloadTimer++;
            if (mReloadTimer > RELOAD_COUNT)
            {
                mReloadButton.GetComponent<SGButton>().isEnabled = true;
                mIsReload = false;
            }
        }
    }

    public void Initilalize(ItemPrefecture itemPrefecture)
    {
        // The indicator stays visible until LoadEndTexture or OnGotUserSyugyoPrefStatus hides it,
        // and TapClose refuses to close while it is shown.
        TrainingCheatSheetIndicator.Instance.SetActive(true);
        // There are three cases: no training held, challenging, and not challenging. A challenge
        // with every mission cleared gets the not-challenging screen. Only an uncleared challenge
        // fetches mission data; the other cases show a placeholder texture with reload disabled.
        if ( StatusAccessor.Status.TrainingStatus.GetIsExistTraining() == false)
        {
            mNotChallengeObj.SetActive(true);
            SGUtils.DestoroyChildrenAndLoadTexture(mAttachment, URLs.TrainingURL + "training_notexist.png", LoadEndTexture, true, false);
            mArrowObject.SetActive(false);
            mNotChallengeButton.SetActive(false);
            mNotChallengeLabel.text = "現在はラーメン修行は開催してないよ！";
            mReloadButton.GetComponent<SGButton>().isEnabled = false;
        }
        else if (StatusAccessor.Status.TrainingStatus.IsChallenge)
        {
            // 修行中
            if (itemPrefecture.IsCompClear)
            {
                // 取りきった場合
                mNotChallengeObj.SetActive(true);
                SGUtils.DestoroyChildrenAndLoadTexture(mAttachment, URLs.TrainingURL + "training_notchallenge.png", LoadEndTexture, true, false);
                mArrowObject.SetActive(false);
                mNotExistButton.SetActive(false);
                mNotChallengeLabel.text = "まだラーメン修行に挑戦してないよ！";
                mReloadButton.GetComponent<SGButton>().isEnabled = false;
            }
            else
            {
                // Input stays blocked until OnGotUserSyugyoPrefStatus is called back.
                Disabler.Show(true, true);
                // The prefecture status must arrive before the callback reads the mission list
                // from the shared status.
                TrainingManager.Instance.GetUserSyugyoPrefStatus(OnGotUserSyugyoPrefStatus, StatusAccessor.Status.TrainingStatus.ChallengePrefectureID);
            }
        }
        else
        {
            mNotChallengeObj.SetActive(true);
            SGUtils.DestoroyChildrenAndLoadTexture(mAttachment, URLs.TrainingURL + "training_notchallenge.png", LoadEndTexture, true, false);
            mArrowObject.SetActive(false);
            mNotExistButton.SetActive(false);
            mNotChallengeLabel.text = "まだラーメン修行に挑戦してないよ！";
            mReloadButton.GetComponent<SGButton>().isEnabled = false;
        }

    }

    private void OnGotUserSyugyoPrefStatus(bool iSuccess)
    {
        if (iSuccess == true)
        {
            ItemPrefecture item = StatusAccessor.Status.TrainingStatus.GetChallengePrefecture();
            mNotChallenge.SetActive(false);

            // 前回開いたことのある修行リストであれば前回ページへ移動する
            if (StatusAccessor.Status.TrainingStatus.LastShownCheetsheatPrefectureID == StatusAccessor.Status.TrainingStatus.SelectedPrefectureID &&
                StatusAccessor.Status.TrainingStatus.LastShownCheetsheatPageNumber >= 0)
            {
                // Restores the saved page. Page 2 with cellWidth 600 puts the panel at x = -1200
                // and moves the clip window to 1200, so the clipped view follows the content to
                // that page.
                Vector3 vPos = mDragPanel.transform.localPosition;
                vPos.x = StatusAccessor.Status.TrainingStatus.LastShownCheetsheatPageNumber * mGrid.GetComponent<UIGrid>().cellWidth * -1;
                mDragPanel.transform.localPosition = vPos;

                Vector4 vRange = mDragPanel.GetComponent<UIPanel>().clipRange;
                vRange.x = StatusAccessor.Status.TrainingStatus.LastShownCheetsheatPageNumber * mGrid.GetComponent<UIGrid>().cellWidth;
                mDragPanel.GetComponent<UIPanel>().clipRange = vRange;
            }

            // For n missions the panel can go down to -(n-1) cells. The +1 makes an exact page
            // position count as past the boundary, because at x = -(n-1)*cellWidth the test x <
            // max holds.
            mMaxPositionX = -(mGrid.GetComponent<UIGrid>().cellWidth * (item.TrainingMissions.Count - 1)) + 1;
            mMinPositionX = -(mGrid.GetComponent<UIGrid>().cellWidth) + 1;
            for (int i = 0; i < item.TrainingMissions.Count; i++)
            {
                // Units start at the origin, and setting repositionNow afterwards lets UIGrid lay
                // them out by cellWidth.
                mCheatSheetUnitArray[i] = Instantiate(mCheatSheetUnitPrefab) as GameObject;
                mCheatSheetUnitArray[i].transform.parent = mGrid.transform;
                mCheatSheetUnitArray[i].transform.localPosition = Vector3.zero;
                mCheatSheetUnitArray[i].transform.localScale = Vector3.one;
                mCheatSheetUnitArray[i].GetComponent<TrainingCheatSheetUnit>().Initalize(item.TrainingMissions[i]);
            }
            mGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        // Runs whether or not the request succeeded, so a failed fetch still releases input, hides
        // the indicator and slides the panel in with an empty list.
        Disabler.Hide();
        TrainingCheatSheetIndicator.Instance.SetActive(false);
        GetComponent<TweenPosition>().Play(true);
    }

    /// <summary>
    /// Refreshes the existing units in place instead of creating new ones. A failed request leaves
    /// the old contents, and the cooldown still runs.
    /// </summary>
    private void OngotSyugyoPrefStatusReload(bool iSuccess)
    {
        if (iSuccess == true)
        {
            ItemPrefecture item = StatusAccessor.Status.TrainingStatus.GetChallengePrefecture();

            for (int i = 0; i < item.TrainingMissions.Count; i++)
            {
                mCheatSheetUnitArray[i].GetComponent<TrainingCheatSheetUnit>().Initalize(item.TrainingMissions[i]);
            }

        }
    }

    /// <summary>
    /// Closing is ignored while the loading indicator is active, so the sheet is not destroyed
    /// before its load callback runs.
    /// </summary>
    private void TapClose()
    {
        if (TrainingCheatSheetIndicator.Instance.gameObject.activeSelf == false)
            Destroy(this.gameObject);
    }

    /// <summary>
    /// Does nothing while a dialog is shown. From the ramen editor the user must confirm leaving
    /// first; elsewhere it switches straight to the Training scene and destroys this sheet.
    /// </summary>
    private void TapChallenge()
    {
        if (DialogManager.Instance.IsShow == true)
            return;

        if(Loader.Instance.CurrentScene.name == "RamenEditor" && RamenEditorRoot.instance != null)
        {
            RamenEditorRoot.instance.OpenQuitConfirmDialog(false, (c, hash) =>
            {
                if (hash["result"] as string == "YES")
                {
                    RamenPacket packet = new RamenPacket(string.Empty, null);
                    Loader.Instance.PopAndPush("Training", packet);
                    Destroy(gameObject);
                }
            });
        }
        else
        {
            RamenPacket packet = new RamenPacket(string.Empty, null);
            Loader.Instance.PopAndPush("Training", packet);
            Destroy(this.gameObject);
        }
    }

    private void TapReload()
    {
        // The button is disabled and the frame count starts even when no request is sent, so the
        // button always waits out the full cooldown.
        mReloadButton.GetComponent<SGButton>().isEnabled = false;

        mIsReload = true;
        mReloadTimer = 0;
        if (StatusAccessor.Status.TrainingStatus.IsChallenge == true)
        {
            if (StatusAccessor.Status.TrainingStatus.ChallengePrefectureID != string.Empty)
            {
                TrainingManager.Instance.GetUserSyugyoPrefStatus(OngotSyugyoPrefStatusReload, StatusAccessor.Status.TrainingStatus.ChallengePrefectureID);
            }
        }
    }

    /// <summary>
    /// Saves the page before invoking the close callback, and clears the callback so it fires at
    /// most once.
    /// </summary>
    private void OnDestroy()
    {
        SavePageNum();
        if (mOnCloseDelegate != null)
        {
            mOnCloseDelegate();
            mOnCloseDelegate = null;
        }
    }

    public OnCloseDelegate OnClose
    {
        get { return mOnCloseDelegate; }
        set { mOnCloseDelegate = value; }
    }

    public void SavePageNum()
    {
        // Truncates toward zero before negating: x = -1250 with cellWidth 600 gives -2.08, which
        // casts to -2 and is saved as page 2.
        int iPageNum = (int)(mDragPanel.transform.localPosition.x / mGrid.GetComponent<UIGrid>().cellWidth) * -1;
        StatusAccessor.Status.TrainingStatus.LastShownCheetsheatPageNumber = iPageNum;
        StatusAccessor.Status.TrainingStatus.LastShownCheetsheatPrefectureID = StatusAccessor.Status.TrainingStatus.SelectedPrefectureID;
    }

    /// <summary>
    /// Callback for the placeholder textures. It ignores both its arguments and always hides the
    /// indicator and slides the panel in.
    /// </summary>
    public void LoadEndTexture(bool iSuccess, UnityEngine.Object iObject)
    {
        TrainingCheatSheetIndicator.Instance.SetActive(false);
        GetComponent<TweenPosition>().Play(true);
    }

    public void Clear()
    {
        if(gameObject != null)
        {
            Destroy(gameObject);
        }
    }
}
