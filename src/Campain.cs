/*
 * Campaign-code scene. The player types a code through InputDialog, and the decide button is
 * enabled only while that code is non-empty. Pressing it sends the code with
 * APIPlatformSaGetCampaignPresent and blocks input until APIEventHandler answers. On success, a
 * present dialog is filled from the API class's static result fields; on two known error codes, a
 * message is shown.
 */
using UnityEngine;

public class Campain : SceneController,APIBase.IAPIBaseEventHandler
{
	UIButton decideButton;
	string campainCode;

	protected override string GetSoundName() 		// オーバーライドして使用。変化させたい音名を返すようにして下さい。
	{
		return "bgm06_system";
	}

	// Use this for initialization
	void Start () {
		decideButton = SGUtils.FindRecursive (gameObject,"Btn_Decide").GetComponent<UIButton>();
		// An empty start keeps the decide button disabled until a code is entered.
		campainCode = string.Empty;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public override void OnShowScene(RamenPacket packet)
	{
		initialize();
	}
	
	public override void OnPushScene(RamenPacket packet)
	{
		GetRootGameObject().SetActive(false);
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
		ClearStatus();
	}
	
	public override void OnPopScene(RamenPacket packet)
	{
	}
	
	public override void ClearStatus()
	{
	}
	
	void initialize()
	{
		SGUtils.FindRecursive (gameObject, "InputField").GetComponent<SGButtonScale> ().pressed = Vector3.one;
		Transform labelTransform = SGUtils.FindRecursive (gameObject,"Label_Input").transform;
		UILabel label = labelTransform.GetComponent<UILabel>();
		label.text = string.Empty;
		// The label is cleared here, but campainCode keeps its value, so the button state follows
		// whatever code was last entered.
		redrawDecideButton ();
		Transition.Hide(0L);
	}

	/**
 * APIBase.IAPIBaseEventHandlerの実装
 */
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d ("Campain.APIEventHandler(", iSuccess, iSender, ")");
		Disabler.Hide();
		if (iSuccess) {
			// The present data is read from static fields of the API class, filled by the call
			// that just succeeded.
			if (iSender is APIPlatformSaGetCampaignPresent) {
				NetLog.Log.d("正しいキャンペーンコードが入力された");

				GameObject dialog = Instantiater.Create ("DialogGetCampainPresent");
				DialogManager.Instance.Show (null, dialog, null, 0, false);

				string categoryID = APIPlatformSaGetCampaignPresent.TypeId;
				string itemID = APIPlatformSaGetCampaignPresent.ItemId;
				int count = APIPlatformSaGetCampaignPresent.Num;
				string message = APIPlatformSaGetCampaignPresent.Message;
				dialog.GetComponent<DialogGetCampainPresent> ().initialize (categoryID, itemID, count, message);
			}
		} else {
			if(iSender is APIPlatformSaGetCampaignPresent) {
				// Other error codes show no message; only the Disabler is hidden.
				switch (iSender.ResultCode) {
				case ServerError.ERROR_ALREADY_INPUT_CCODE :
					MessageDialog.ShowMessage("そのキャンペーンコードは\n既に入力済です。");
					break;
				case ServerError.ERROR_INVALID_CCODE :
					MessageDialog.ShowMessage("無効なキャンペーンコードです。");
					break;
				}
			}
		}
	}

	void redrawDecideButton()
	{
		decideButton.isEnabled = (campainCode != string.Empty);
	}
	
	void OnClickInputField()
	{
		// The overlay is hidden only in the input callback.
		Disabler.Show(false, true);

		Transform labelTransform = SGUtils.FindRecursive (gameObject,"Label_Input").transform;
		UILabel inputField = labelTransform.GetComponent<UILabel>(); 
		InputDialog.Show("キャンペーンコードを入力して下さい", inputField.text, delegate(string value) {
			campainCode = value;
			inputField.text = campainCode;
			redrawDecideButton();
			Disabler.Hide();
		}, 20);
	}

	void OnClickDecideButton()
	{
		NetLog.Log.d("キャンペーンコード：", campainCode);

		// Input stays blocked until APIEventHandler hides the Disabler.
		Disabler.Show(true, true);
		APIPlatformSaGetCampaignPresent.Exec (this, campainCode);
	}

	void OnClickCloseButton()
	{
		RemoveSelf(null);
	}
}
