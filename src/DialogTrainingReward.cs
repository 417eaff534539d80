/*
 * Dialog that shows the reward picture for one training area. initializeDialog picks the area id,
 * using the latest area when given an empty string, and loads reward_<id>.png. onLoaded then fits
 * the parent's collider to the image and pins it at the top, the same way the how-to dialog does.
 */
using UnityEngine;

public class DialogTrainingReward : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    #region OnClick

    /// <summary>
    /// ダイアログを閉じるボタンのクリックイベント
    /// </summary>
    private void OnClickCloseButton()
    {
        DialogManager.Instance.Hide(this);
    }

    #endregion

    #region ダイアログの初期化

    /// <summary>
    /// ダイアログの初期化
    /// </summary>
    /// <param name="iAreaID"></param>
    public void initializeDialog(string iAreaID = "")
    {
        // オブジェクト取得
        GameObject attach = SGUtils.FindRecursive(gameObject, "Attach_DialogTrainingReward");

        // If GetLatestArea returns null, iAreaID stays empty and the requested file becomes
        // "reward_.png".
        if (iAreaID == string.Empty)
        {
            ItemArea itemArea = StatusAccessor.Status.TrainingStatus.GetLatestArea();
            if (itemArea != null)
            {
                iAreaID = itemArea.Id;
            }
        }

        // 画像を読み込む
        SGUtils.DestoroyChildrenAndLoadTexture(
            attach,
            URLs.ResURL + "imagedata/training/reward/reward_" + iAreaID + ".png",
            onLoaded);
    }

    // 読み込み後
    public void onLoaded(bool iSuccess, UnityEngine.Object iObject)
    {
        // Null or non-GameObject results are ignored.
        if (!(iObject is GameObject))
        {
            return;
        }

        GameObject obj = iObject as GameObject;
        if (obj != null)
        {
            // 当たり判定
            obj.transform.parent.GetComponent<BoxCollider>().size = obj.transform.localScale;
            // Center y is minus half the height, so the collider spans from the parent origin
            // downward; for example a height of 900 gives y -450.
            obj.transform.parent.GetComponent<BoxCollider>().center = new Vector3(0f, -obj.transform.localScale.y * 0.5f, 0f);

            // UI Widget
            UITexture tex = obj.GetComponent<UITexture>();
            tex.pivot = UIWidget.Pivot.Top;
            obj.transform.localPosition = Vector3.zero;
        }
    }

    #endregion
}
