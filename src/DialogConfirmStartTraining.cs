/*
 * Confirmation dialog for starting, abandoning or switching the prefecture being trained. The
 * caller passes one of the three TYPE_ constants and an OnDecide callback to initializeDialog.
 * initializeDialog loads a title image numbered by the type and fills the message and tips from
 * the selected prefecture and TrainingManager's prefecture word. It then shows either the abort or
 * the decide button. Either of those buttons hides the dialog and calls the callback with the same
 * type, while the close button only hides it.
 */
using UnityEngine;

public class DialogConfirmStartTraining : MonoBehaviour
{
    /// <summary>
    /// These values double as the title image suffix, giving training_startchallengetitle0.png to
    /// 2.png, so they must match the images on the server.
    /// </summary>
    public const int TYPE_CONFIRM_START = 0;
    public const int TYPE_CONFIRM_ABORT = 1;
    public const int TYPE_CONFIRM_CHANGE = 2;

    private int dialogType;

    private OnDecide onDecide;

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

    /// <summary>
    /// 中止ボタンのクリックイベント
    /// </summary>
    private void OnClickAbortButton()
    {
        DialogManager.Instance.Hide(this);
        // Hide runs first, then the callback gets the stored type so one handler can serve all
        // three dialog kinds. onDecide is only assigned in initializeDialog, so that call must
        // come before any button press.
        onDecide(dialogType);
    }

    /// <summary>
    /// 決定ボタンのクリックイベント
    /// </summary>
    private void OnClickDecideButton()
    {
        DialogManager.Instance.Hide(this);
        onDecide(dialogType);
    }

    #endregion

    public void initializeDialog(int iDialogType, OnDecide iOnDecide)
    {
        this.dialogType = iDialogType;
        this.onDecide = iOnDecide;

        GameObject attachTitle = gameObject.transform.FindChild("Attach_Title").gameObject;
        string titlePath = URLs.TrainingURL + "training_icon/training_startchallengetitle" + iDialogType + ".png";
        SGUtils.DestoroyChildrenAndLoadTexture(attachTitle, titlePath);

        // オブジェクト取得
        UILabel labelMessage = gameObject.transform.FindChild("Label_Message").GetComponent<UILabel>();
        UILabel labelTips = gameObject.transform.FindChild("Label_Tips").GetComponent<UILabel>();

        // 修行都道府県取得
        string prefectureUnit = TrainingManager.Instance.GetPrefectureUnit();
        // The selected prefecture supplies ClearNum and CompClearNum for the tips in the start
        // case.
        ItemPrefecture itemPrefecture = StatusAccessor.Status.TrainingStatus.GetPrefectureByID(StatusAccessor.Status.TrainingStatus.SelectedPrefectureID);

        // A type outside the three constants matches no case and leaves both labels with their
        // prefab text.
        switch (iDialogType)
        {
            case TYPE_CONFIRM_START:
                labelMessage.text = "この" + prefectureUnit + "で修行するのか？\nよーし 頑張れよ！";
                labelTips.text = itemPrefecture.ClearNum + "ミッションで並盛クリア！\n" + itemPrefecture.CompClearNum + "ミッションで大盛クリア！";
                break;

            case TYPE_CONFIRM_ABORT:
                labelMessage.text = "この" + prefectureUnit + "の修行をやめるのか？";
                labelTips.text = "修行する" + prefectureUnit + "を変更すると\nクリア途中の" + prefectureUnit + "の修行は\n破棄されます。";
                break;

            case TYPE_CONFIRM_CHANGE:
                // The change message names the prefecture currently being trained
                // (ChallengePrefectureID), not the newly selected one.
                string prefectureName = StatusAccessor.Status.TrainingStatus.GetPrefectureByID(StatusAccessor.Status.TrainingStatus.ChallengePrefectureID).PrefectureName;
                labelMessage.text = prefectureName + "で修行中だが\nこの" + prefectureUnit + "で修行するのか？";
                labelTips.text = "修行する" + prefectureUnit + "を変更すると\nクリア途中の" + prefectureUnit + "の修行は\n破棄されます。";
                break;
        }

        // ボタン
        gameObject.transform.FindChild("btn_abort").gameObject.SetActive(iDialogType == TYPE_CONFIRM_ABORT);
        // Exactly one button is shown: abort for TYPE_CONFIRM_ABORT, decide for start and change.
        gameObject.transform.FindChild("btn_decide").gameObject.SetActive(!(iDialogType == TYPE_CONFIRM_ABORT));

        // 魚の印
        gameObject.transform.FindChild("Mark0").gameObject.SetActive(!(iDialogType == TYPE_CONFIRM_START));
        // Mark1 appears only for the start dialog and Mark0 for the other two.
        gameObject.transform.FindChild("Mark1").gameObject.SetActive((iDialogType == TYPE_CONFIRM_START));
    }

    /// <summary>
    /// Receives the type the dialog was opened with, so the handler can tell which confirmation was
    /// accepted.
    /// </summary>
    public delegate void OnDecide(int iDialogType);
}
