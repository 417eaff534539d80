/*
 * Dialog that shows the training how-to picture. Start loads the picture and a title icon, and
 * when the picture arrives onLoaded sizes the parent's collider to it and pins it at the top.
 * Close hides the dialog, and the jump button hides it and opens the reward dialog with no region
 * given.
 */
using UnityEngine;

public class DialogTrainingHowTo : MonoBehaviour
{
    void Start()
    {
        initializeDialog();
    }

    void Update()
    {
    }

    #region OnClick

    /// <summary>
    /// ダイアログを閉じるボタンのクリックイベント
    /// </summary>
    public void OnClickCloseButton()
    {
        DialogManager.Instance.Hide(this);
    }

    /// <summary>
    /// 報酬画面へ飛ぶボタンのクリックイベント
    /// </summary>
    public void OnClickJumpButton()
    {
        DialogManager.Instance.Hide(this);

        // 報酬確認ダイアログを表示
        TrainingManager.Instance.ShowTrainingReward(string.Empty);
    }

    #endregion

    #region ダイアログの初期化

    /// <summary>
    /// ダイアログの初期化
    /// </summary>
    private void initializeDialog()
    {
        // オブジェクト取得
        GameObject attachTraingHowTo = SGUtils.FindRecursive(gameObject, "Attach_DialogTrainingHowTo");
        GameObject attachTitleIcon = SGUtils.FindRecursive(gameObject, "Attach_DialogTitleIcon");

        // 画像を読み込む
        SGUtils.DestoroyChildrenAndLoadTexture(
            attachTraingHowTo,
            URLs.ResURL + "imagedata/training/traininghowto.png",
            onLoaded);

        SGUtils.DestoroyChildrenAndLoadTexture(
            attachTitleIcon,
            URLs.TrainingURL + "training_icon/trainingdetail_title_icon.png");
    }

    // 読み込み後
    public void onLoaded(bool iSuccess, UnityEngine.Object iObject)
    {
        // Any result that is not a GameObject, including null, is ignored; iSuccess itself is
        // never checked.
        if (!(iObject is GameObject))
        {
            return;
        }

        GameObject obj = iObject as GameObject;
        if (obj != null)
        {
            // 当たり判定
            obj.transform.parent.GetComponent<BoxCollider>().size = obj.transform.localScale;
            // The collider takes the image's size, and its center is moved down by half the height
            // to match the top pivot set below. The clickable area then hangs down from the parent
            // origin; for example a height of 1200 gives a center y of -600.
            obj.transform.parent.GetComponent<BoxCollider>().center = new Vector3(0f, -obj.transform.localScale.y * 0.5f, 0f);

            // UI Widget
            UITexture tex = obj.GetComponent<UITexture>();
            tex.pivot = UIWidget.Pivot.Top;
            obj.transform.localPosition = Vector3.zero;
        }
    }

    #endregion
}
