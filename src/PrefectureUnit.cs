/*
 * One clickable prefecture cell inside an AreaUnit grid. initialize finds child objects by path
 * and shows a beginners lock when TrainingManager reports the prefecture as not unlocked. It then
 * places the cell by its index in a three-column grid, loads a button image chosen by clear state,
 * wires click and drag handling and calls Redraw. Redraw updates the clear label, stamp, frame
 * sprite and the mark for the prefecture currently being trained. A click on a locked cell shows a
 * message naming the area's beginners prefecture; otherwise the prefecture id goes to
 * TrainingManager.
 */
using UnityEngine;

public class PrefectureUnit : MonoBehaviour
{
    // 修行都道府県
    private ItemPrefecture itemPrefecture;

    // クリアマーク
    private GameObject clearMark;
    private GameObject countBase;
    private GameObject nowMark;
    private UILabel clearCountLabel;

    // ボタン
    private GameObject prefectureBase;
    private GameObject attachPrefectureButton;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="iItemPrefecture"></param>
    public void initialize(ItemPrefecture iItemPrefecture, GameObject iTarget, int iPosIndex)
    {
        // 初期化
        itemPrefecture = iItemPrefecture;
        
        // オブジェクト取得
        attachPrefectureButton = gameObject.transform.FindChild("Panel_Bottom/Attach_PrefectureButton").gameObject;
        prefectureBase = gameObject.transform.FindChild("PrefectureBase").gameObject;

        clearMark = gameObject.transform.FindChild("Panel_Upper/ClearMark").gameObject;
        countBase = gameObject.transform.FindChild("Panel_Upper/CountBase").gameObject;
        nowMark = gameObject.transform.FindChild("Panel_Upper/NowMark").gameObject;
        clearCountLabel = gameObject.transform.FindChild("Panel_Upper/Label_ClearCount").GetComponent<UILabel>();
        // The lock object is active when the prefecture is not unlocked. OnClickPrefectureButton
        // reads this object's active state later rather than asking TrainingManager again.
        gameObject.transform.FindChild("Panel_Upper/LockByBeginners").gameObject.SetActive(
            !TrainingManager.Instance.GetIsUnlockByBeginnersPrefecture(iItemPrefecture));

        // 配置
        int x = iPosIndex % 3;
        // Index 4 gives column 1 and row 1, so the position is (219, -219). Rows go downward
        // through the negative y, and z -0.1 puts the cell slightly in front.
        int y = iPosIndex / 3;
        this.gameObject.transform.parent = iTarget.transform;
        this.gameObject.transform.localPosition = new Vector3(AreaUnit.PREFECTURE_OFFSET_X * x, AreaUnit.PREFECTURE_OFFSET_Y * -y, -0.1f);
        this.gameObject.transform.localScale = Vector3.one;

        // リソース読み込み
        prefectureBase.SetActive(false);

        // セグメントでボタン枠を変更する
        string segment;
        // A complete clear takes precedence over a plain clear, giving suffix 2, then 1, else 0,
        // for example "b_<id>_2.png".
        if (iItemPrefecture.IsCompClear)
        {
            segment = "2";
        }
        else if (iItemPrefecture.IsClear)
        {
            segment = "1";
        }
        else
        {
            segment = "0";
        }

        SGUtils.DestoroyChildrenAndLoadTexture(
            attachPrefectureButton,
            URLs.TrainingURL + "prefecturebutton/b_" + itemPrefecture.Id + "_" + segment + ".png",
            OnLoadPrefectureButton);

        // ボタンイベント付加
        gameObject.GetComponent<SGButton>().target = gameObject;
        // UIDragPanelContents lets a drag that starts on the cell scroll the enclosing panel.
        gameObject.AddComponent<UIDragPanelContents>();

        // 表示
        gameObject.SetActive(true);

        // 再描画
        Redraw();
    }

    private void OnLoadPrefectureButton(bool success, UnityEngine.Object obj)
    {
        // Runs when the button image load finishes; only a successful load touches prefectureBase.
        if (success)
        {
            prefectureBase.SetActive(false);
        }
    }

    /// <summary>
    /// 再描画
    /// </summary>
    public void Redraw()
    {
        // クリアラベル
        redrawClearCount();

        // 修行中マーク
        nowMark.SetActive(StatusAccessor.Status.TrainingStatus.IsChallenge && StatusAccessor.Status.TrainingStatus.ChallengePrefectureID == itemPrefecture.Id);
    }

    #region OnClick

    /// <summary>
    /// 都道府県ボタンのクリックイベント
    /// </summary>
    public void OnClickPrefectureButton()
    {
        NetLog.Log.d("PrefectureUnit.OnClickPrefectureButton:", itemPrefecture.Id);

        // The lock state comes from the child's own activeSelf, which initialize sets once.
        if (transform.FindChild("Panel_Upper/LockByBeginners").gameObject.activeSelf)
        {
            string beginnersPrefID = StatusAccessor.Status.TrainingStatus.GetAreaByID(itemPrefecture.AreaID).BeginnersPrefId;
            // When BeginnersPrefId is "0" no message is shown and the click goes through as if the
            // cell were unlocked.
            if (beginnersPrefID != "0")
            {
                ItemPrefecture beginnersPrefecture = StatusAccessor.Status.TrainingStatus.GetPrefectureByID(beginnersPrefID);
                MessageDialog.ShowMessage("まずは" + beginnersPrefecture.PrefectureName + "\nからクリアしよう！");
            }
            else
            {
                TrainingManager.Instance.OnClickPrefectureButton(itemPrefecture.Id);
            }
        }
        else
        {
            TrainingManager.Instance.OnClickPrefectureButton(itemPrefecture.Id);
        }
    }

    #endregion

    #region Private

    /// <summary>
    /// クリア数の再描画
    /// </summary>
    private void redrawClearCount()
    {
        // The label shows ClearCount over the number of missions, for example "クリア3/5".
        clearCountLabel.text = "クリア" + itemPrefecture.ClearCount + "/" + itemPrefecture.TrainingMissions.Count;

        string spriteName = string.Empty;
        // The frame suffix follows clear state: 3 for a complete clear, 4 for a clear and 5
        // otherwise. The stamp is visible only in the first two cases.
        if (itemPrefecture.IsCompClear)
        {
            spriteName = "3";
            clearMark.SetActive(true);
            clearMark.GetComponent<UISprite>().spriteName = "syugo01_0_stamp_oomori0";
        }
        else if (itemPrefecture.IsClear)
        {
            spriteName = "4";
            clearMark.SetActive(true);
            clearMark.GetComponent<UISprite>().spriteName = "syugo01_0_stamp_namimori0";
        }
        else
        {
            spriteName = "5";
            clearMark.SetActive(false);
        }

        countBase.GetComponent<UISprite>().spriteName = "syugo01_0_waku" + spriteName;
    }

    #endregion
}
