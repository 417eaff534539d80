/*
 * Builds one region block of the training map and reports its height so the caller can stack the
 * next block below it. Training instantiates the block and calls initialize, which parents it at a
 * running vertical offset, looks up fixed children by name and loads the region picture.
 * initialize then creates one PrefectureUnit per prefecture in a three-column grid, sizes the
 * background to the row count and calls Redraw. Redraw can be called again later to refresh the
 * event mark, info labels, clear counts and every child prefecture from the current ItemArea. The
 * reward button's click comes back here and asks TrainingManager to show this region's rewards.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 修行地方ユニット
/// </summary>
public class AreaUnit : MonoBehaviour
{
    /// <summary>
    /// 選ぶところ間のオフセット
    /// </summary>
	public static float AREA_OFFSET = 16f;
    /// <summary>
    /// These offsets are also read by PrefectureUnit to place each cell, and Y sizes the region
    /// background per row here, so changing them moves cells and background together.
    /// </summary>
    public static float PREFECTURE_OFFSET_X = 219f;
    public static float PREFECTURE_OFFSET_Y = 219f;

    // 都道府県ユニット
    public GameObject PrefectureUnit;

    // 修行地方
    private ItemArea itemArea;

    // エリア
    private GameObject areaBase;
    private GameObject areaBaseMark;
    private GameObject attachArea;

    // 都道府県
    private GameObject attachPrefecture;

    // クリアマーク
    private GameObject clearMarkN;
    private GameObject clearMarkL;

    // クリア数ラベル
    private UILabel labelClearCountN;
    private UILabel labelClearCountL;

    // 各種ラベル
    private UILabel labelInfo0;
    private UILabel labelInfo1;
    private UILabel labelInfo2;

    // 地方内都道府県リスト
    private List<PrefectureUnit> prefectureUnits;

    // 報酬確認ボタン
    SGButton rewardButton;

	void Start()
	{
	}
    
    void Update()
    {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="iItemArea"></param>
    public float initialize(ItemArea iItemArea, GameObject iTarget, float iAreasHeight)
    {
        NetLog.Log.d("********** AreaUnit.initialize ID:", iItemArea.Id, " Name:", iItemArea.AreaName);

        // 修行地方
        itemArea = iItemArea;

        // 配置
        this.gameObject.transform.parent = iTarget.transform;
        // iAreasHeight is the total height of the blocks already stacked, so each new block sits
        // further down on the negative y axis.
        this.gameObject.transform.localPosition = new Vector3(0f, -iAreasHeight, 0f);
        this.gameObject.transform.localScale = Vector3.one;

        // 初期化
        prefectureUnits = new List<PrefectureUnit>();

        // オブジェクト取得
        areaBase = gameObject.transform.FindChild("AreaBase").gameObject;
        areaBaseMark = gameObject.transform.FindChild("AreaBaseMark").gameObject;
        attachArea = gameObject.transform.FindChild("Attach_Area").gameObject;
        clearMarkN = gameObject.transform.FindChild("ClearMarkN").gameObject;
        clearMarkL = gameObject.transform.FindChild("ClearMarkL").gameObject;
        labelClearCountN = gameObject.transform.FindChild("Label_ClearCountN").GetComponent<UILabel>();
        labelClearCountL = gameObject.transform.FindChild("Label_ClearCountL").GetComponent<UILabel>();
        rewardButton = gameObject.transform.FindChild("Btn_Reward").gameObject.GetComponent<SGButton>();
        labelInfo0 = gameObject.transform.FindChild("Label_Info0").GetComponent<UILabel>();
        labelInfo1 = gameObject.transform.FindChild("Label_Info1").GetComponent<UILabel>();
        labelInfo2 = gameObject.transform.FindChild("Label_Info2").GetComponent<UILabel>();
        attachPrefecture = gameObject.transform.FindChild("Attach_Prefecture").gameObject;

        // The reward button's UIButtonMessage is pointed at this object so its click message is
        // handled by OnClickRewardButton here.
        UIButtonMessage buttonEvent = rewardButton.gameObject.GetComponent<UIButtonMessage>();
        buttonEvent.target = gameObject;

        // 大きな地方の画像を読み込む
        SGUtils.DestoroyChildrenAndLoadTexture(
            attachArea,
            URLs.TrainingURL + "area/a_" + iItemArea.Id + ".png");

        // 都道府県を生成
        int prefectures = itemArea.Prefectures.Count;
        // posIndex is passed on as the cell index, which PrefectureUnit turns into column posIndex
        // % 3 and row posIndex / 3.
        for (int posIndex = 0; posIndex < prefectures; posIndex++)
        {
            ItemPrefecture itemPrefecture = itemArea.Prefectures[posIndex];
            addPrefecture(posIndex, itemPrefecture);
        }

        // 地方画像のサイズを調整
        int lineMax = (prefectures - 1) / 3 + 1;
        float baseX = 700f;
        // Height is a fixed 362 plus one PREFECTURE_OFFSET_Y per row, so 3 rows give 362 + 657 =
        // 1019. The mark overlay gets the same scale as the background so it covers it exactly.
        float baseY = 362f + lineMax * PREFECTURE_OFFSET_Y;
        areaBase.transform.localScale = new Vector3(baseX, baseY, 0f);
        areaBaseMark.transform.localScale = new Vector3(baseX, baseY, 0f);

        // 更新
        Redraw();

        // The result is the background height plus the AREA_OFFSET gap, for example 1019 + 16 =
        // 1035, which the caller adds to its running total.
        return areaBase.transform.localScale.y + AREA_OFFSET;
    }

    /// <summary>
    /// 再描画
    /// </summary>
    public void Redraw()
    {
        // 地方マーク
        bool isEventing = itemArea.GetIsEventing();
        // The region mark is visible only while GetIsEventing reports the region's event as
        // running.
        areaBaseMark.SetActive(isEventing);

        // 情報
        redrawInfo();

        // クリア数
        setClearCount();

        // 都道府県ユニット
        for (int ii = 0; ii < prefectureUnits.Count; ii++)
        {
            // Each child unit refreshes its own clear label, stamp and current-challenge mark.
            PrefectureUnit milestone = prefectureUnits[ii];
            milestone.Redraw();
        }
    }

    #region OnClick

    /// <summary>
    /// 報酬確認ボタンのクリックイベント
    /// </summary>
    public void OnClickRewardButton()
    {
        // Passes this region's Id so the reward dialog shows this region rather than a default
        // one.
        TrainingManager.Instance.ShowTrainingReward(itemArea.Id);
    }

    #endregion

    #region Private

    /// <summary>
    /// Text drawing is delegated to TrainingManager, which fills all three info labels from the
    /// ItemArea.
    /// </summary>
    private void redrawInfo()
    {
        // 攻略情報テキストの更新
        TrainingManager.Instance.DrawInfoText(itemArea, labelInfo0, labelInfo1, labelInfo2);
    }

    /// <summary>
    /// クリアカウント
    /// </summary>
    private void setClearCount()
    {
        // The labels show prefecture-level counts, PrefectureClearCount and
        // PrefectureCompClearCount, over the number of prefectures (for example 2/5). The logged
        // ClearCount fields are separate values and do not appear on the labels.
        NetLog.Log.d("********** AreaUnit.setClearCount ......", itemArea.ClearCount, itemArea.CompClearCount, itemArea.IsClear, itemArea.IsCompClear);

        // ラベル
        labelClearCountN.text = "並盛クリア " + itemArea.PrefectureClearCount + "/" + itemArea.Prefectures.Count;
        labelClearCountL.text = "大盛クリア " + itemArea.PrefectureCompClearCount + "/" + itemArea.Prefectures.Count;

        // クリアマーク
        redrawClearMark(itemArea.IsClear, itemArea.IsCompClear);
    }

    /// <summary>
    /// 都道府県クリアマークの再描画
    /// </summary>
    /// <param name="isClear"></param>
    private void redrawClearMark(bool isClear, bool iIsLarge)
    {
        // Each stamp file is chosen by a 0 or 1 suffix, so each mark loads either its cleared or
        // its not-cleared image. Both images are loaded again on every Redraw.
        string isClearNumber = isClear ? "1" : "0";
        string pathClearMarkN = URLs.TrainingURL + "training_icon/training_stampN" + isClearNumber + ".png";
        SGUtils.DestoroyChildrenAndLoadTexture(clearMarkN, pathClearMarkN);

        string isLargeNumber = iIsLarge ? "1" : "0";
        string pathClearMarkL = URLs.TrainingURL + "training_icon/training_stampL" + isLargeNumber + ".png";
        SGUtils.DestoroyChildrenAndLoadTexture(clearMarkL, pathClearMarkL);
    }

    /// <summary>
    /// 都道府県の追加
    /// </summary>
    /// <param name="iItemPrefecture"></param>
    private void addPrefecture(int iPosIndex, ItemPrefecture iItemPrefecture)
    {
        // Each prefecture is a fresh copy of the PrefectureUnit prefab field. The local variable
        // hides the component's own gameObject property within this method.
        GameObject gameObject = Instantiate(PrefectureUnit, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        PrefectureUnit unit = gameObject.GetComponent<PrefectureUnit>();
        // The name joins the region Id and the cell index, for example region 3 cell 4 gives
        // "PrefectureUnit3_4".
        gameObject.name = "PrefectureUnit" + itemArea.Id + "_" + iPosIndex;
        unit.initialize(iItemPrefecture, attachPrefecture, iPosIndex);
        // Kept in creation order so Redraw can refresh every prefecture.
        prefectureUnits.Add(unit);
    }

    #endregion
}
