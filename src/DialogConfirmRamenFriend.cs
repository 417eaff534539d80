/*
 * Shows a two-mode confirm dialog for a pending ラーとも request and routes the user's choice to
 * follow-up dialogs and API calls. initializeDialog has to run first. It stores the type, RID and
 * nickname that every later handler and the API callback read, and it sets which buttons are
 * visible. The OK, NG and Cancel handlers hide this dialog and open DialogDemandPermit,
 * DialogDemandReject or DialogDemandCancel, passing AcceptFriend or DeleteFriend as the callback.
 * Those callbacks send APIFriend2AcceptFriend or APIFriend2DeleteFriend with this component as
 * handler. APIEventHandler then updates the local friend list, the tab view, both badges and
 * FriendReqCount.
 */
using UnityEngine;

///--------------------------------------
/// 確認ダイアログ（汎用）
///  TYPE_CONFIRM : ラーとも申請の承認確認
///  TYPE_DISCARD : ラーとも申請の破棄確認
///--------------------------------------
public class DialogConfirmRamenFriend : MonoBehaviour,APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// Values passed as iDialogType. RamenFriendUnit.PushRequest picks TYPE_DISCARD when the
	/// current tab index is 1 and TYPE_CONFIRM otherwise.
	/// </summary>
	public const int TYPE_DISCARD = 0;
	public const int TYPE_CONFIRM = 1;

	/// <summary>
	/// Checked by OnClickCloseButton: while it is true, a close click is ignored. Start resets it
	/// to false.
	/// </summary>
	private bool isWait;

	/// <summary>
	/// Kept so APIEventHandler can pick the result message after a delete and decide whether
	/// FriendReqCount is lowered.
	/// </summary>
	private int dialogType;
	private string selectedRID;
	private string selectedNickName;


	void Start()
	{
		isWait = false;
	}

	void Update()
	{
	}


	/// <summary>ラーとも名、ＲＩＤ設定 </summary>
	public void initializeDialog(int iDialogType,string iNickName,string iRID)
	{
		dialogType = iDialogType;
		selectedRID = iRID;
		selectedNickName = iNickName;

		// Each child is looked up by name and dereferenced at once, so the prefab is expected to
		// contain all six children.
		GameObject CancelButton = transform.FindChild("Btn_Cancel").gameObject;
		GameObject OkButton = transform.FindChild("Btn_OK").gameObject;
		GameObject NgButton = transform.FindChild("Btn_NG").gameObject;
		GameObject AttachThumb = transform.FindChild("AttachThumb").gameObject;
		UILabel NickNameLabel = transform.FindChild("Label_NickName").gameObject.GetComponent<UILabel>();
		UILabel MessageLabel = transform.FindChild("Label_Message").gameObject.GetComponent<UILabel>();

		NickNameLabel.text = iNickName;

		// A type other than the two constants leaves button visibility and the message label as
		// the prefab had them; only the nickname label is set.
		switch(iDialogType)
		{
		case TYPE_DISCARD:
			CancelButton.SetActive(true);
			OkButton.SetActive(false);
			NgButton.SetActive(false);
			MessageLabel.text = iNickName + "さんへラーとも申請中だよ";
			break;
		case TYPE_CONFIRM:
			CancelButton.SetActive(false);
			OkButton.SetActive(true);
			NgButton.SetActive(true);
			MessageLabel.text = iNickName + "さんからラーとも申請が来ているよ";
			break;
		}

		// Loads the thumbnail for the stored RID under the AttachThumb child.
		UserThumbnail.Instance.Show(iRID, AttachThumb);

	}

	/// <summary> 閉じる </summary>
	private void OnClickCloseButton()
	{
		if(isWait)
		{
			return;
		}

		DialogManager.Instance.Hide(this);
	}

	/// <summary> ショップへ </summary>
	private void OnClickGotoShop()
	{
		DialogManager.Instance.Hide(this);
		// The RID is handed on under the key friend_rid to the scene popped by Loader.
		Loader.Instance.PopScene(new RamenPacket("friend_rid", this.selectedRID));
	}

	/// <summary>申請を承諾ボタン押下</summary>
	private void OnClickOKButton()
	{
		//申請を承認する確認ダイアログ
		DialogManager.Instance.Hide(this);
		// The follow-up dialog gets AcceptFriend as its callback. The API reply therefore comes
		// back to this component's APIEventHandler even though this dialog was hidden just before.
		GameObject DialogRamenDemand = DialogManager.Instance.CreateDialog("DialogDemandPermit");
		DialogRamenDemand.GetComponent<DialogDemandPermit>().SetData(selectedNickName, selectedRID, AcceptFriend);
		DialogManager.Instance.Show(null, DialogRamenDemand);
	}

	/// <summary>申請を拒否する確認ダイアログ押下</summary>
	private void OnClickNGButton()
	{
		//申請を拒否する確認ダイアログ
		DialogManager.Instance.Hide(this);
		GameObject DialogRamenDemand = DialogManager.Instance.CreateDialog("DialogDemandReject");
		// Reject and cancel both end in DeleteFriend. The message shown afterwards depends only on
		// dialogType, not on which button led there.
		DialogRamenDemand.GetComponent<DialogDemandReject>().SetData(selectedNickName, selectedRID, DeleteFriend);
		DialogManager.Instance.Show(null, DialogRamenDemand);
	}

	/// <summary>申請をキャンセルするボタン押下</summary>
	private void OnClickCancelButton()
	{
		// 申請をキャンセルする確認ダイアログ
		DialogManager.Instance.Hide(this);
		GameObject DialogRamenDemand = DialogManager.Instance.CreateDialog("DialogDemandCancel");
		DialogRamenDemand.GetComponent<DialogDemandCancel>().SetData(selectedNickName, selectedRID, DeleteFriend);
		DialogManager.Instance.Show(null, DialogRamenDemand);
	}

	/// <summary>ラーとも削除実行</summary>
	public void DeleteFriend()
	{
		// The Disabler goes up before the request; APIEventHandler hides it on success and on
		// failure alike.
		Disabler.Show(true,true);
		APIFriend2DeleteFriend.Exec(this, selectedRID);
	}

	/// <summary>ラーとも申請承認実行実行</summary>
	public void AcceptFriend()
	{
		Disabler.Show(true,true);
		APIFriend2AcceptFriend.Exec(this, selectedRID);       
	}


	///--------------------------------------
	/// APIEventHandler
	/// <summary>
	/// API通信完了コールバック
	/// </summary>
	/// <param name="iSender">API</param>
	/// <param name="iSuccess">成功：true 失敗：false</param>
	///--------------------------------------
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		// Hiding comes before the success check so the Disabler is cleared even when the call
		// failed. On failure nothing else changes.
		Disabler.Hide();

		if (!iSuccess)
		{
			return;
		}

		//MyStatusクラス
		MyStatus myStatus = StatusAccessor.Status.MyStatus;

		//FriendListを取得
		UserItemFriend itemFriend = myStatus.FriendList.GetFriend(selectedRID);

		if (iSender is APIFriend2AcceptFriend)
		{
			// ラーとも申請が承認されました!! ( ra_tomo-#03 )
			GameObject DialogBecameFriend = DialogManager.Instance.CreateDialog("DialogBecameFriend");
			DialogBecameFriend.GetComponent<DialogBecameFriend>().SetData(selectedNickName,selectedRID, iSender.ResultCode);
			DialogManager.Instance.Show(DialogBecameFriend, null, 0);

			// 申請中から認状態へ変更
			if (itemFriend != null)
			{
				// Status A is what the tab script's filters no longer match for tabs 1 and 2, so
				// the entry leaves the request tabs on Reload.
				itemFriend.RequestStatus = UserItemFriend.RequestStatusType.A;
			}
			// タブを再描画(APIが通信中になるのを防ぐ為)
			RamenFriendsDialog.GetInstance().tabScript.Reload();
			// バッジの表示・非表示
			RamenFriendsDialog.GetInstance().drawBadge(1);
			// Both badges are recounted from the updated friend list via getFriendCount.
			RamenFriendsDialog.GetInstance().drawBadge(2);

			// フレンド申請者数を更新
			StatusAccessor.Status.MyStatus.FriendReqCount -= 1;
		}
		else if (iSender is APIFriend2DeleteFriend)
		{
			// Stays empty when dialogType is neither constant, and then an empty message is shown.
			string messageString = string.Empty;

			//メッセージ設定
			switch (dialogType)
			{
			case TYPE_DISCARD:
				messageString = selectedNickName + "さんへの\nラーとも申請を取り消したよ。";
				break;
			case TYPE_CONFIRM:
				messageString = selectedNickName + "さんからの\nラーとも申請を断ったよ。";
				break;
			}

			MessageDialog.ShowMessage(messageString);

			// フレンドリストから削除
			myStatus.FriendList.DeleteFriend(selectedRID);
			// Reload redraws the current tab from the list, which no longer holds this RID.
			RamenFriendsDialog.GetInstance().tabScript.Reload();
			// バッジの表示・非表示
			RamenFriendsDialog.GetInstance().drawBadge(1);
			RamenFriendsDialog.GetInstance().drawBadge(2);

			// フレンド申請者数を更新
			if (dialogType == TYPE_CONFIRM)
			{
				// Lowered only for TYPE_CONFIRM, the refused-incoming-request case. Cancelling
				// one's own outgoing request leaves the count unchanged.
				StatusAccessor.Status.MyStatus.FriendReqCount -= 1;
			}
		}
	}
}
