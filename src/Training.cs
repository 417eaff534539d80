/*
 * Scene controller for the nationwide training map. OnShowScene asks TrainingManager for the
 * user's training status; on success, initialize checks that training exists and that the player
 * meets the server's syugyo_min_level. It then stacks one AreaUnit per opened area downward, loads
 * the title, info and footer images and sizes the scroll collider to the total height. When no
 * training exists, or the status request fails with ERROR_SEQ_NOT_FOUND, a message is shown
 * (except from the Title scene) and the scene closes through OnClickCloseButton. Buttons open
 * other views only while no dialog shows and TrainingManager is not busy; pushing a scene sets
 * busy, and OnPopScene clears it and redraws the areas.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 全国修行
/// </summary>
public class Training : SceneController,
    APIBase.IAPIBaseEventHandler
{
    // 修行地方
    public GameObject AreaUnit;

    // 固定アタッチ
    private GameObject attachTitleIcon;
    private GameObject attachAreas;
    private GameObject attachFooter;
    private GameObject attachTrainingInfo;


    // 修行地方リスト
    private List<AreaUnit> areaUnits = new List<AreaUnit>();

    // 修行数
    private UILabel trainingNumberLabel;

    // 地方ユニットの合計高さ
    private float areasHeight;

    /// <summary>
    /// scrollObjects carries the BoxCollider resized to the whole scrollable content, whose height
    /// grows with areasHeight, the running total of stacked area blocks.
    /// </summary>
    private GameObject scrollObjects;

    void Start()
    {
        // Children are found recursively by name once here. initialize and the load callbacks rely
        // on these references being set.
        attachTitleIcon = SGUtils.FindRecursive(gameObject, "Attach_TitleIcon");
        attachAreas = SGUtils.FindRecursive(gameObject, "AttachAreas");
        attachFooter = SGUtils.FindRecursive(gameObject, "AttachFooter");
        attachTrainingInfo = SGUtils.FindRecursive(gameObject, "AttachTrainingInfo");
        scrollObjects = SGUtils.FindRecursive(gameObject, "ScrollObjects");

        trainingNumberLabel = SGUtils.FindRecursive(gameObject, "Label_TrainingNumber").GetComponent<UILabel>();
    }

    void Update()
    {
    }

    /// <summary>
    /// BGM名を取得する
    /// </summary>
    /// <returns></returns>
    protected override string GetSoundName()
    {
        return "bgm01_base_rough";
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="packet"></param>
    public override void OnShowScene(RamenPacket packet)
    {
        NetLog.Log.d("Training.OnShowScene");

        TrainingManager.Instance.ResetIsBusy();

        TrainingManager.Instance.GetUserSyugyoStatus(OnGotUserSyugyoStatus);

        // The busy flag is cleared right after the status request is issued, without waiting for
        // its callback.
        TrainingManager.Instance.isBusy = false;
    }

    /// <summary>
    /// 開始
    /// </summary>
    /// <param name="packet"></param>
    public override void OnPushScene(RamenPacket packet)
    {
        // Pushing another scene on top hides this scene's root object.
        GetRootGameObject().SetActive(false);
    }

    public override void OnHideScene(RamenPacket packet)
    {
    }

    /// <summary>
    /// 地図を再表示
    /// </summary>
    /// <param name="packet"></param>
    public override void OnPopScene(RamenPacket packet)
    {
        NetLog.Log.d("Training.OnPopScene");

        // Returning from a pushed scene clears the busy flag set by the button that pushed it. The
        // areas are then redrawn in place without fetching the status again.
        TrainingManager.Instance.isBusy = false;
        TrainingManager.Instance.ResetIsBusy();

        redrawAreaUnits();
    }

    public override void ClearStatus()
    {
    }

    #region Private

    /// <summary>
    /// 育成都道府県情報取得 API通信の実行
    /// </summary>
    private void getTrainingMaster()
    {
        NetLog.Log.d("Training.GetTrainingMaster(test)"); 
        TrainingManager.Instance.GetSyugyoMaster(OnGotSyugyoMaster);
    }

    public void OnGotSyugyoMaster(bool iSuccess)
    {
        // On success this chains to the user status request, whose callback builds the screen. On
        // failure it hides the transition and takes the no-training path, which closes the scene.
        if (iSuccess)
        {
            NetLog.Log.d("Training.OnGotSyugyoMaster");
            TrainingManager.Instance.GetUserSyugyoStatus(OnGotUserSyugyoStatus);
        }
        else
        {
            NetLog.Log.d("!!!! Training Error !!!!! 修行マスタの取得が失敗");
            Transition.Hide();
            showNotExistTrainingError();
        }
    }

    /// <summary>
    /// ユーザー情報取得 API通信の実行
    /// </summary>
    /// <param name="iSuccess"></param>
    /// <param name="iResultCode"></param>
    public void OnGotUserSyugyoStatus(bool iSuccess, int iResultCode)
    {
        NetLog.Log.d("Training.OnGotUserSyugyoStatus");

        if (iSuccess)
        {
            initialize();
        }
        else
        {
            NetLog.Log.d("!!!! Training Error !!!!! UserSyugyoStatusの取得が失敗");
            Transition.Hide();

            // Only ERROR_SEQ_NOT_FOUND leads to the message and closing; any other failure just
            // hides the transition and leaves the scene open.
            if (iResultCode == ServerError.ERROR_SEQ_NOT_FOUND)
            {
                showNotExistTrainingError();
            }
        }
    }

    /// <summary>
    /// 修行画面の再設定
    /// </summary>
    private void initialize()
    {
        // 修行マスタが存在しない場合
        if (!StatusAccessor.Status.TrainingStatus.GetIsExistTraining())
        {
            NetLog.Log.d("!!!! Training Error !!!!! 現在開催中の修行が無い SeqID:", StatusAccessor.Status.TrainingStatus.SeqID, " AreaCount:", StatusAccessor.Status.TrainingStatus.Areas.Count);
            showNotExistTrainingError();
            return;
        }

        // レベル制限
        int syugyo_min_level = StatusAccessor.Status.ServerStatus.GetInt("syugyo_min_level", 100);
        if (StatusAccessor.Status.MyStatus.Level < syugyo_min_level)
        {
            MessageDialog.ShowMessage("\n\n\n全国修行が出来るのはレベルが " + syugyo_min_level + " になってからです");
            OnClickCloseButton();
            return;
        }

        // コンポーネント等初期化
        areaUnits = new List<AreaUnit>();
        // The list and the stacking offset restart from empty, so the first area is placed at y 0.
        areasHeight = 0f;

        // 地方リスト生成
        int len = StatusAccessor.Status.TrainingStatus.Areas.Count;
        // Areas are walked from last to first, so the last opened area sits at the top. Only areas
        // whose GetIsOpened is true get a block.
        for (int ii = len - 1; 0 <= ii; ii--)
        {
            ItemArea itemArea = StatusAccessor.Status.TrainingStatus.Areas[ii];
            if (itemArea.GetIsOpened())
            {
                addAreaView(itemArea);
            }
        }

        // 大会数の更新
        trainingNumberLabel.text = StatusAccessor.Status.TrainingStatus.SeqID;

        // タイトル画像を読み込む
        SGUtils.DestoroyChildrenAndLoadTexture(
            attachTitleIcon,
            URLs.TrainingURL + "training_icon/training_title_icon.png");

        // 画像ロード
        SGUtils.DestoroyChildrenAndLoadTexture(
                   attachTrainingInfo,
                   URLs.TrainingURL + "traininginfo.png",
                   OnLoadTitle);

        // コライダーサイズの再計算
        float height = 800f + areasHeight;
        // The collider is 800 plus the stacked height, centered so its top stays at y 400. For
        // example, areasHeight 2000 gives height 2800 and center -1000, spanning 400 down to
        // -2400.
        scrollObjects.GetComponent<BoxCollider>().size = new Vector3(960f, height, 0f);
        scrollObjects.GetComponent<BoxCollider>().center = new Vector3(0f, -height * 0.5f + 400f, 0f);
        // The footer is placed directly below the last area block.
        attachFooter.transform.localPosition = new Vector3(0f, attachAreas.transform.localPosition.y - areasHeight, 0f);

        // フッターを読み込む
        SGUtils.DestoroyChildrenAndLoadTexture(
            attachFooter,
            URLs.TrainingURL + "traing_footer.png",
            onLoadedFooter);

        // The transition is hidden only after the layout is built.
        Transition.Hide();
    }

    private void showNotExistTrainingError(bool iIsShowError = true)
    {
        NetLog.Log.d("showNotExistTrainingError", iIsShowError);

        if (iIsShowError)
        {
            NetLog.Log.d("scene", Loader.Instance.CurrentScene.name, "Title");

            // The message is skipped when the current scene is named "Title", but the close below
            // still runs.
            if (Loader.Instance.CurrentScene.name != "Title")
            {
                MessageDialog.ShowMessage("\n\n\n現在開催中の修行はありません。");
            }
        }

        OnClickCloseButton();
    }

    /// <summary>
    /// 修行地方の再描画
    /// </summary>
    private void redrawAreaUnits()
    {
        for (int ii = 0; ii < areaUnits.Count; ii++)
        {
            AreaUnit milestone = areaUnits[ii];
            milestone.Redraw();
        }
    }

    #region APIBase.IAPIBaseEventHandler メンバ

    /// <summary>
    /// API通信通知
    /// </summary>
    /// <param name="iSender"></param>
    /// <param name="iSuccess"></param>
    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        NetLog.Log.d("DialogNinnikuGacha.APIEventHandler(", iSuccess, iSender, ")");
    }

    #endregion

    #endregion

    #region OnClick

    /// <summary>
    /// トレーニング終了ボタンのクリックイベント
    /// </summary>
    public void OnClickCloseButton()
    {
        // The scene is removed only if CloseTraining returns true.
        if (TrainingManager.Instance.CloseTraining())
        {
            RamenPacket packet = new RamenPacket(string.Empty, null);
            this.RemoveSelf(packet);
        }
    }

    /// <summary>
    /// 遊び方ボタンのクリックイベント
    /// </summary>
    public void OnClickHowToButton()
    {
        // Opening is blocked while any dialog is showing or TrainingManager is busy.
        if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
        {
            GameObject prefab = Instantiater.Create("DialogTrainingHowto");
            DialogManager.Instance.Show(null, prefab);
        }
    }

    /// <summary>
    /// 報酬画面を開くボタンのクリックイベント
    /// </summary>
    public void OnClickCheckRewardButton()
    {
        if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
        {
            // 報酬確認ダイアログを表示
            TrainingManager.Instance.ShowTrainingReward(string.Empty);
        }
    }

    /// <summary>
    /// ランキング（SP）を開くボタンのクリックイベント
    /// </summary>
    public void OnClickRankingButton()
    {
        if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
        {
            RamenPacket packet = new RamenPacket(string.Empty, null);
            // isBusy is set before pushing so other buttons are ignored until OnPopScene clears
            // it.
            TrainingManager.Instance.isBusy = true;

            Loader.Instance.PushScene("RankingSp", packet);
        }
    }

    public void OnClickGachaButton()
    {
        if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
        {
            RamenPacket packet = new RamenPacket(string.Empty, null);
            TrainingManager.Instance.isBusy = true;

            Loader.Instance.PushScene("RamenGacha", packet);
        }
    }

    public void OnClickMedalsButton()
    {
        if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
        {
            DialogMedals.Show();
        }
    }

    #endregion

    /// <summary>
    /// 地方ユニットの追加
    /// </summary>
    /// <param name="iItemArea"></param>
    private void addAreaView(ItemArea iItemArea)
    {
        // アクターインスタンス生成
        GameObject gameObject = Instantiate(AreaUnit, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        AreaUnit unit = gameObject.GetComponent<AreaUnit>();
        // initialize gets the current total as its y offset and returns its own height plus gap,
        // so the next area starts below it. For example, a first return of 1035 places the second
        // area at -1035.
        areasHeight += unit.initialize(iItemArea, attachAreas, areasHeight);
        areaUnits.Add(unit);
    }

    /// <summary>
    /// 画像ローディング後の処理
    /// </summary>
    /// <param name="iSuccess">実行結果</param>
    /// <param name="iObj">ローディング後の生成GameObject</param>
    public void OnLoadTitle(bool iSuccess, UnityEngine.Object iObj)
    {
        if (iSuccess)
        {
            // The info image becomes a button that calls OnClickHowToButton on this scene, and it
            // also forwards drags to the scroll panel.
            SGButton btn = (iObj as GameObject).AddComponent<SGButton>();
            btn.target = gameObject;
            btn.functionName = "OnClickHowToButton";
            (iObj as GameObject).AddComponent<UIDragPanelContents>();
        }
    }

    // 読み込み後
    public void onLoadedFooter(bool iSuccess, UnityEngine.Object iObject)
    {
        // Null or non-GameObject results are ignored.
        if (!(iObject is GameObject))
        {
            return;
        }

        GameObject obj = iObject as GameObject;
        if (obj != null)
        {
            // UI Widget
            UITexture tex = obj.GetComponent<UITexture>();
            tex.pivot = UIWidget.Pivot.Top;
            obj.transform.localPosition = Vector3.zero;

            // Once the footer has loaded, the collider set in initialize is grown by the footer's
            // scale height while its top stays at y 400.
            float height = 800f + areasHeight + obj.transform.localScale.y;
            scrollObjects.GetComponent<BoxCollider>().size = new Vector3(960f, height, 0f);
            scrollObjects.GetComponent<BoxCollider>().center = new Vector3(0f, -height * 0.5f + 400f, 0f);
        }
    }
    
}
