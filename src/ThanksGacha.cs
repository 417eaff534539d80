/*
 * Runs the thanks gacha screen, where gachas are paid for with thanks points. Showing the scene
 * resets state, writes the info and point labels, blocks input with Disabler and requests the
 * gacha list. APIEventHandler builds one ViewItemThanksGacha per returned gacha, and each view's
 * play button calls back into onClickGachaButton. That method checks points and sends a draw
 * request. The draw response opens the animation dialog, deducts points and reports the result to
 * Mission; the dialog buttons then swap in the completion dialog or close it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/**
 * お礼ガチャシーン制御.
 */
public class ThanksGacha : SceneController, IGlobalDialogMessageReceive, APIBase.IAPIBaseEventHandler
{
    /** ガチャアイテムView */
    public GameObject ViewItemThanksGacha;
    
    private GameObject dialog;
    /// <summary>
    /// isWait is set when a draw request is sent. APIEventHandler clears it whether or not the call
    /// succeeded, and while it is set, clicks and closing are ignored.
    /// </summary>
    private bool isWait;
    
    /// <summary>
    /// The id is stored at draw time because the response handler reports the played gacha to
    /// Mission by it.
    /// </summary>
    private String playedGachaID;

    // Use this for initialization
    void Start ()
    {
    
    } // Start()

    // Update is called once per frame
    void Update ()
    {
    
    } // Update()
    

    
    protected override string GetSoundName ()
    {
        return "bgm05_shop_roughmix";
    }
    
    /**
     * シーンを表示する前に呼ばれます.
     * 主に初期化処理を入れておきます.
     */
    public override void OnShowScene (RamenPacket packet)
    {

        this.initialize ();
    }
    
    /**
     * シーンをスタック Push する前に呼ばれます.
     * 主に他のシーンを隠したい場合に使用します.
     */
    public override void OnPushScene (RamenPacket packet)
    {
        // Hides this scene's root while another scene is pushed above it.
        this.GetRootGameObject ().SetActive (false);
    
    }
    
    /**
     * シーンを隠す前に呼ばれます.
     * 主にそのシーンの外部変化処理を強制的に止める時に使用します.
     */
    public override void OnHideScene (RamenPacket packet)
    {

    }
    
    /**
     * シーンをスタック Pop する前に呼ばれます.
     */
    public override void OnPopScene (RamenPacket packet)
    {

    }
    
    /////////// event ///////////
    
    /**
     * ステータス初期化です.
     */
    public override void ClearStatus ()
    {
    }

    private void OnClickCloseButton ()
    {
        lock (this) {
            // Closing is ignored while any dialog is showing or a draw request is pending.
            if (DialogManager.Instance.IsShow == true || this.isWait == true) {
                return;
            }
            
            this.RemoveSelf ();
        }
    }
    
    private void initialize ()
    {

        NetLog.Log.d (new object[] { "ThanksGacha.initialize" });

        this.isWait = false;
        
        GameObject objLabelGachaInfo = SGUtils.FindRecursive (gameObject, "LabelGachaInfo");
        if (objLabelGachaInfo != null) {
            objLabelGachaInfo.GetComponent<UILabel> ().text = "お礼ガチャでしか手に入らない食材もあるよ！\nお礼ポイントは誰プレのお礼でもらえるよ！";
        }

        this.drawThanksPoint ();
        
        // Disabler stays up until APIEventHandler hides it when the list response arrives.
        Disabler.Show (true, false);

        // The 4 passed here is the same value passed to getProperPrice and to the draw request.
        // The list view is built only when the response reaches APIEventHandler.
        APIGacha2GetGachaList.Exec (this, 4, "0");
        
        List<ItemGacha2> gachaItemList = StatusAccessor.Status.Master.GachaList2;

        Transition.Hide (0);
        
    } // initialize()

    public void APIEventHandler (APIBase iSender, bool iSuccess)
    {

        NetLog.Log.d (new object[] { "DialogNinnikuGacha.APIEventHandler(", iSuccess, iSender, ")" });
        
        // Disabler.Hide runs for every response, success or failure, undoing the Disabler shown
        // before each request.
        Disabler.Hide ();
        
        if (iSuccess) {
            if (iSender is APIGacha2GetGachaList) {
                //アイテムを取得できたのでガチャリストを再構築

                GameObject objAttach = SGUtils.FindRecursive (gameObject, "Attach_Gacha");

                // Old entries are removed first, so a repeated list response does not duplicate
                // them.
                SGUtils.DestroyChildren (objAttach);

                for (int i = 0; i < APIGacha2GetGachaList.GachaNum; i++) {

                    GameObject viewItemGacha = Instantiate (this.ViewItemThanksGacha,
                        new Vector3 (0f, 0f, 0f),
            Quaternion.identity) as GameObject;

                    ItemGacha2 itemGacha = new ItemGacha2 (APIGacha2GetGachaList.GachaItems [i]);

                    // The index i sets each view's vertical position under objAttach.
                    viewItemGacha.GetComponent<ViewItemThanksGacha> ().initialize (
                        itemGacha,
                        i,objAttach,
                        new ViewItemThanksGacha.OnClickedGachaButton (this.onClickGachaButton));

                }

            } else if (iSender is APIGacha2DrawGacha) {

                this.dialog = Instantiate (Resources.Load ("GlobalDialogGachaAnimation")) as GameObject;
                
                DialogManager.Instance.Show (null, this.dialog);
                
                // The dialog reports its buttons back to GlobalDialogButtonClicked.
                this.dialog.GetComponent<GlobalDialogBase> ().messageReceiver = this;
                
                // Points are deducted locally by server status's bottle_gacha_price.
                // drawThanksPoint then refreshes the label and ThanksGachaCount from the new
                // total.
                StatusAccessor.Status.MyStatus.ThanksPoint -= StatusAccessor.Status.ServerStatus.GetInt ("bottle_gacha_price", 0);
                
                this.drawThanksPoint ();
                
                StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
                
                // Only the first drawn item is reported to Mission, and type ids other than 1, 2
                // and 4 are not reported.
                if (APIGacha2DrawGacha.GachaItems.Length > 0) {
                    APIGacha2DrawGacha.GachaItem gachaItem = APIGacha2DrawGacha.GachaItems[0];
                    switch (gachaItem.TypeId) {
                    case "1": // スープ
                        Mission.Instance.GotSoupRecipe (gachaItem.ItemId, gachaItem.IsFirst);
                        break;
                    case "4": // トッピング
                        Mission.Instance.GotTopping (gachaItem.ItemId, gachaItem.IsFirst);
                        break;
                    case "2": // 麺
                        Mission.Instance.GotNoodle (gachaItem.ItemId, gachaItem.IsFirst);
                        break;
                    default:
                        break;
                    }
                }
      
                Mission.Instance.PlayedGacha (this.playedGachaID, 1);
                  
                MainUI.UpdateBadges ();
            }
        }
        // isWait is cleared on failure too, so the player can draw or close again.
        this.isWait = false;
        
        return;
    }

    private void onClickGachaButton (ItemGacha2 iItemGacha)
    {
        lock (this) {
            if (DialogManager.Instance.IsShow == true || this.isWait == true) {
                return;
            }
            
            // Example: with 80 points and a proper price of 100, the message is shown and no
            // request is sent.
            if (StatusAccessor.Status.MyStatus.ThanksPoint < iItemGacha.getProperPrice(4)) {
                MessageDialog.ShowMessage (
                            "お礼ポイントが足りません。\n\n" +
                            "「誰かにプレゼント」で\n" +
                            "他のユーザーにプレゼントを送ってお礼ポイントをためよう！");
            } else {
                // isWait and Disabler block further input until the response clears them.
                isWait = true;
                this.playedGachaID = Convert.ToString (iItemGacha.Id);
                Disabler.Show (true, true);
                APIGacha2DrawGacha.Exec (this, iItemGacha.Id, 4);
            }
            
        }
        return;
        
    }

    private void drawThanksPoint ()
    {
        GameObject objLabelPointInfo = SGUtils.FindRecursive (gameObject, "LabelPointInfo");
        if (objLabelPointInfo != null) {
            objLabelPointInfo.GetComponent<UILabel> ().text = "あなたの合計お礼ポイント：" + StatusAccessor.Status.MyStatus.ThanksPoint;

            // This is integer division: 250 points with a price of 100 gives a count of 2. The
            // count is updated only when the label exists.
            StatusAccessor.Status.MyStatus.ThanksGachaCount
                = StatusAccessor.Status.MyStatus.ThanksPoint / StatusAccessor.Status.ServerStatus.GetInt ("bottle_gacha_price", 0);
        }
    }

    public void GlobalDialogButtonClicked (GameObject senderObject, GlobalDialogButton.ButtonType type)
    {
        Debug.Log ("GlobalDialogButtonClicked:" + type);
        
        switch (type) {
        case GlobalDialogButton.ButtonType.SKIP_ANIMATION:
            // Skipping replaces the animation dialog with the completion dialog for the first
            // drawn item. this.dialog then refers to the new dialog, so CLOSE hides that one.
            DialogManager.Instance.Hide (this.dialog.GetComponent<BaseDialog> ());
            
            if (APIGacha2DrawGacha.GachaItems.Length > 0) {
                
                //ガチャアニメダイアログを削除したのでガチャコンプリートダイアログを表示
                this.dialog = Instantiate (Resources.Load ("GachaCompleteDialog")) as GameObject;
                
                DialogManager.Instance.Show (null, this.dialog);
                
                this.dialog.GetComponent<GlobalDialogBase> ().messageReceiver = this;
                this.dialog.GetComponent<GlobalDialogGachaComplete> ().getGacha2GachaItem = APIGacha2DrawGacha.GachaItems[0];
                this.dialog.GetComponent<GlobalDialogGachaComplete> ().baseMode = GlobalDialogGachaComplete.BASE_MODE.NORMAL;
            }
            
            break;
        case GlobalDialogButton.ButtonType.CLOSE:
            DialogManager.Instance.Hide (this.dialog.GetComponent<BaseDialog> ());
            break;
        default:
            break;
        }
    }
} // class ThanksGacha
