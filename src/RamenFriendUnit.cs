/*
 * Drives one row of the ラーとも list. The adapter assigns itemFriend, and the row's button handlers
 * open confirm dialogs whose callbacks call friend APIs with this row as handler. The cancel and
 * reject handlers set dialogType before opening their dialog. APIEventHandler later uses it to
 * choose the message and to decide whether FriendReqCount drops. After a successful accept, delete
 * or request, APIEventHandler updates MyStatus.FriendList and redraws the list and badges through
 * the RamenFriendsDialog instance.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class RamenFriendUnit : MonoBehaviour,APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// Same values as the constants in DialogConfirmRamenFriend.
	/// </summary>
	public const int TYPE_DISCARD = 0;
	public const int TYPE_CONFIRM = 1;
	/// <summary>
	/// Set by RamenFriendsAdapter.GetView every time the row is bound. A pooled row is rebound, so
	/// the handlers act on whichever entry was assigned last.
	/// </summary>
	public UserItemFriend itemFriend;

	/// <summary>
	/// Screen position from Input.mousePosition at press-down, compared with the position on
	/// release.
	/// </summary>
	public Vector3 startPosition = Vector3.zero;
	/// <summary>
	/// Set only by PushRequestCancel and PushDemandCancel. PushRemove leaves it untouched, so with
	/// the default 0 the delete falls into TYPE_DISCARD, where status 0 selects the unfriend
	/// message.
	/// </summary>
	public int dialogType;

	void Start()
	{
	}

	void Update()
	{
		//  プレハブをスクロール速度に合わせてドラッグ出来る為、ｚ座標が狂う場合があるので修正
		Vector3 check = gameObject.transform.localPosition;
		if (check.z != 0)
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0);
		}
	}

	private void OnPress(bool b)
	{
		Debug.Log("OnPress " + b);
		if (b)
		{
			//押したスタート座標取得
			startPosition = Input.mousePosition;
		}
		else if (!b)
		{
			//スタートとエンドポジションが8前後と言う恐ろしい数値(スタートの座標と終わりの座標が大きく異なっていたら押していない為)（現状押した位置が移動しスクロールしている判定シビア出検知するが問題なし）
			if (startPosition.y - 8 < Input.mousePosition.y)
			{
				// With the check above, a press at y = 200 passes only for a release with y
				// strictly between 192 and 208; x is checked the same way.
				if (startPosition.y + 8 > Input.mousePosition.y)
				{
					if (startPosition.x - 8 < Input.mousePosition.x)
					{	
						if (startPosition.x + 8 > Input.mousePosition.x)
						{							
						}
					}
				}
			}
		}
	}

	/// <summary>フレンド(自分を)選択時 プルをロード</summary>
	private IEnumerator pushCoroutine()
	{
		// Shows the transition and lets two frames pass before PopAll, which carries the row's RID
		// under friend_rid.
		Transition.Show();
		yield return 0;
		yield return 0;
		Loader.Instance.PopAll(new RamenPacket("friend_rid", this.itemFriend.RID));
		yield return null;
	}

	/// <summary>ショップへ飛ぶ</summary>
	private void PushShop()
	{
		DialogManager.Instance.Clear();
		// The reply goes to Main's component, not to this row, so this row's APIEventHandler never
		// sees it.
		APIOperationGetFriendShopDirect.Exec(Loader.Instance.Main.GetComponent<Main>(), this.itemFriend.RID, "1", "");
	}

	/// <summary>ラーとも削除ボタン押下</summary>
	private void PushRemove()
	{
		//ダイアログのプレハブを取得
		GameObject dialogDeleteFriend = DialogManager.Instance.CreateDialog("DialogRemoveFriend");
		//DialogRemoveFriendクラスを取得 & データを設定
		dialogDeleteFriend.GetComponent<DialogRemoveFriend>().SetData(this.itemFriend.NickName, this.itemFriend.RID, DeleteFriend);
		//ダイアログを表示
		DialogManager.Instance.Show(null, dialogDeleteFriend);
	}


	/// <summary>ラーとも申請を確認するボタン押下</summary>
	private void PushRequest()
	{

		//ダイアログのプレハブを取得
		GameObject dialog = (GameObject)Instantiate(Resources.Load("DialogConfirmRamenFriend"));
		// The dialog is shown before initializeDialog runs; its fields and buttons are filled
		// right after.
		DialogManager.Instance.Show(null, dialog);

		DialogConfirmRamenFriend script = dialog.GetComponent<DialogConfirmRamenFriend>();

		int DialogRequestType;

		// Tab 1 lists outgoing requests (status T), so its dialog offers discard. Any other tab
		// gets the accept/reject form.
		if (RamenFriendsDialog.GetInstance().tabScript.TabIndex == 1)
		{
			DialogRequestType = DialogConfirmRamenFriend.TYPE_DISCARD;
		}
		else
		{
			DialogRequestType = DialogConfirmRamenFriend.TYPE_CONFIRM;
		}

		script.initializeDialog(DialogRequestType, this.itemFriend.NickName, this.itemFriend.RID);

	}

	/// <summary>ラーとも申請をキャンセルするボタン押下</summary>
	private void PushRequestCancel()
	{
		// 申請をキャンセルダイアログ表示
		dialogType = TYPE_CONFIRM;

		//ダイアログのプレハブを取得
		GameObject dialogRamenDemand = DialogManager.Instance.CreateDialog("DialogDemandReject");
		//DialogRamenDemandRefuseクラスを取得
		dialogRamenDemand.GetComponent<DialogDemandReject>().SetData(this.itemFriend.NickName, this.itemFriend.RID, DeleteFriend);

		// The TYPE_CONFIRM set above makes a successful delete show the refused message and lower
		// FriendReqCount.
		if (dialogRamenDemand != null)
		{
			//ダイアログを表示
			DialogManager.Instance.Show(null, dialogRamenDemand);
		}
	}

	/// <summary>申請を承諾ボタン押下</summary>
	private void PushDemandPermit()
	{
		//申請を承認ボタン押下時
		GameObject dialogRamenDemand = DialogManager.Instance.CreateDialog("DialogDemandPermit");
		// Accept uses an inline callback that shows the Disabler and sends APIFriend2AcceptFriend
		// with this row as handler.
		dialogRamenDemand.GetComponent<DialogDemandPermit>().SetData(this.itemFriend.NickName, this.itemFriend.RID, () =>
		 {
			 Disabler.Show(true, true);
			 APIFriend2AcceptFriend.Exec(this, this.itemFriend.RID);
		 });

		if (dialogRamenDemand != null)
		{
			DialogManager.Instance.Show(null, dialogRamenDemand);
		}
	}

	/// <summary>申請をキャンセルボタン押下</summary>
	private void PushDemandCancel()
	{
		//メッセージ種別を設定
		dialogType = TYPE_DISCARD;

		//ダイアログのプレハブを取得
		GameObject dialogRamenDemand = DialogManager.Instance.CreateDialog("DialogDemandCancel");
		//DialogRamenDemandCancelクラスを取得
		dialogRamenDemand.GetComponent<DialogDemandCancel>().SetData(this.itemFriend.NickName, this.itemFriend.RID, DeleteFriend);

		// The TYPE_DISCARD set above leads, on success, to the unfriend or withdrawn-request
		// message depending on RequestStatus, and FriendReqCount is left unchanged.
		if (dialogRamenDemand != null)
		{
			//ダイアログを表示
			DialogManager.Instance.Show(null, dialogRamenDemand);
		}
	}

	/// <summary>申請ボタン押下</summary>
	private void PushDemand()
	{
		// The limit counts every FriendList entry whatever its RequestStatus. For example, 48
		// accepted plus 2 pending against a limit of 50 blocks a new request.
		int friendCount = StatusAccessor.Status.MyStatus.FriendList.Count;
		int friendLimit = APIFriend2GetFriends.MaxFriends;
		if (friendCount >= friendLimit)
		{
			MessageDialog.ShowMessage("これ以上申請できないよ！");
		}
		else
		{
			//ダイアログのプレハブを取得
			GameObject dialogRamenDemand = DialogManager.Instance.CreateDialog("DialogDemand");
			//DialogRamenDemandメソッドをリスナーに登録する
			dialogRamenDemand.GetComponent<DialogDemand>().SetData(this.itemFriend.NickName, this.itemFriend.RID, this.OnDialogYesClick);
			// The dialog is shown under a parent found by its full scene path.
			DialogManager.Instance.Show(GameObject.Find("RamenFriendsSearch/UI Root (2D)/Camera/Anchor/Panel/Main"), dialogRamenDemand);
		}
	}

	/// <summary>ダイアログのYesボタン押下</summary>
	private void OnDialogYesClick()
	{
		// ラーとも申請もらう情報送る
		APIFriend2RequestFriend.Exec(this, this.itemFriend.RID);
	}

	// API関係メソッド
	///--------------------------------------
	/// DeleteFriend
	/// <summary>ラーとも削除実行</summary>
	///--------------------------------------
	public void DeleteFriend()
	{
		// The Disabler is hidden again at the start of APIEventHandler.
		Disabler.Show(true, true);
		APIFriend2DeleteFriend.Exec(this, this.itemFriend.RID);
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
		// Cleared on every reply before the success check.
		Disabler.Hide();

		if (!iSuccess)
		{
			// On any failure the whole RamenFriendsDialog is hidden.
			DialogManager.Instance.Hide(RamenFriendsDialog.instance);
			return;
		}

		//MyStatusクラス
		MyStatus myStatus = StatusAccessor.Status.MyStatus;

		// 申請承認実行後
		if (iSender is APIFriend2AcceptFriend)
		{
			//ダイアログのプレハブを取得
			GameObject dialogBecameFriend = DialogManager.Instance.CreateDialog("DialogBecameFriend");
			//DialogRamenDemandメソッドをリスナーに登録する
			dialogBecameFriend.GetComponent<DialogBecameFriend>().SetData(this.itemFriend.NickName, this.itemFriend.RID, iSender.ResultCode);
			DialogManager.Instance.Show(null, dialogBecameFriend);

			// 申請中から認状態へ変更
			if (itemFriend != null)
			{
				// Moves the entry to status A, which tab 0's filter does not match (it takes
				// status 0).
				this.itemFriend.RequestStatus = UserItemFriend.RequestStatusType.A;
			}
			RamenFriendsDialog.GetInstance().tabScript.Reload();
			// バッジの表示・非表示
			RamenFriendsDialog.GetInstance().drawBadge(1);
			RamenFriendsDialog.GetInstance().drawBadge(2);

			// フレンド申請者数を更新
			StatusAccessor.Status.MyStatus.FriendReqCount -= 1;
		}
		else if (iSender is APIFriend2DeleteFriend)
		{
			// Stays empty when dialogType is neither constant.
			var messageString = "";

			//メッセージ設定
			switch (dialogType)
			{
				case TYPE_DISCARD:
					// ラーとも申請受理待ち時は別メッセージ
					if (this.itemFriend.RequestStatus == 0)
					{
						messageString = this.itemFriend.NickName + "さんとラーともを解除したよ";
					}
					else
					{
						messageString = this.itemFriend.NickName + "さんへの\nラーとも申請を取り消したよ。";
					}
					break;
				case TYPE_CONFIRM:
					messageString = this.itemFriend.NickName + "さんからの\nラーとも申請を断ったよ。";
					break;
			}

			MessageDialog.ShowMessage(messageString);

			// フレンドリストから削除
			myStatus.FriendList.DeleteFriend(this.itemFriend.RID);
			// 再描画

			RamenFriendsDialog.GetInstance().tabScript.Reload();
			// バッジの表示・非表示
			RamenFriendsDialog.GetInstance().drawBadge(1);
			RamenFriendsDialog.GetInstance().drawBadge(2);

			// フレンド申請者数を更新
			if (dialogType == TYPE_CONFIRM)
			{
				// Only refusing an incoming request lowers the pending count.
				StatusAccessor.Status.MyStatus.FriendReqCount -= 1;
			}
		}
		//ラーとも申請
		else if (iSender is APIFriend2RequestFriend)
		{
			// A sent request gets a confirmation dialog with result code 0.
			GameObject dialogRequestFriend = DialogManager.Instance.CreateDialog("DialogDemandSent");

			DialogDemandSent script = dialogRequestFriend.GetComponent<DialogDemandSent>();
			script.SetData(itemFriend.NickName, itemFriend.RID ,0);

			DialogManager.Instance.Show(null, dialogRequestFriend);

			// A new status-T entry is added locally, so the user counts toward the limit checked
			// in PushDemand and shows under tab 1 on the next redraw.
			UserItemFriend ItemFriend = new UserItemFriend(this.itemFriend.RID, this.itemFriend.NickName, UserItemFriend.RequestStatusType.T, this.itemFriend.Level, this.itemFriend.LastAccess);
			StatusAccessor.Status.MyStatus.FriendList.Add(ItemFriend);

			//リストを消す
			RamenFriendsDialog.GetInstance().adapter.RemoveItem(this.itemFriend.RID);
			// Only the adapter is rebuilt, not the whole tab, so the current list keeps its other
			// rows while this RID drops out.
			RamenFriendsDialog.GetInstance().adapter.ReloadItems();
			// Only badge 1 changes, because only a status-T entry was added.
			RamenFriendsDialog.GetInstance().drawBadge(1);
		}
	}
}
