/*
 * Runs the scene where the player enters someone else's friend ID. OnFriendId collects the text
 * and enables the decide button only at nine characters. OnDecide checks the text and sends it
 * with the device uid. APIEventHandler marks the code as used and leaves through PopAll when the
 * server accepts the code or reports it was already entered on this device; other errors only show
 * a message.
 */
using System;
using UnityEngine;


/// <summary>
/// ラー友ID入力
/// </summary>
public class FriendInvite : SceneController
						  , APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// 友IDを入力させる際に使用するラベル
	/// </summary>
	public UILabel friendIdLabel;

	/// <summary>
	/// 決定ボタン
	/// </summary>
	public SGButton decideButton;

	/// <summary>
	/// 入力された友ID
	/// </summary>
	private string inputId;

	/// <summary>
	/// Returned through RemoveSelf or PopAll; ClearStatus replaces it with an empty packet on hide.
	/// </summary>
	private RamenPacket packet = new RamenPacket();

	#region SceneController
	protected override string GetSoundName()
	{
		return "bgm01_base_rough";
	}
	#endregion
	
	public override void OnShowScene (RamenPacket packet)
	{
		// Stays disabled until the input dialog returns exactly nine characters.
		decideButton.isEnabled = false;
		Transition.Hide(0);

		SGUtils.FindRecursive(gameObject, "LabelInviteCode").GetComponent<UILabel>().text = StatusAccessor.Status.ServerStatus.GetString("invite_code_text");
	}
	
	public override void OnHideScene (RamenPacket packet)
	{
		ClearStatus();
	}
	
	public override void ClearStatus()
	{
		friendIdLabel.text = String.Empty;
		packet = new RamenPacket();
	}
	
	// APIイベントハンドラ
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{	
		if(iSender is APIPlatformSaGetInvitePresent)
		{
			if(iSuccess == true)
			{
				StatusAccessor.Status.MyStatus.IsInviteCodeUsed = true;
				MessageDialog.ShowMessage("友達IDの入力に成功しました！");
                // Flags the successful entry in the packet handed back by PopAll.
                packet.SetValue("is_invite_code", true);
				Loader.Instance.PopAll(packet);
			}
			else
			{
				// 既に友達IDを入力している端末だった場合
				if(iSender.ResultCode == ServerError.ERROR_ALREADY_INVITED)
				{
					// Treated as used, so the scene leaves with an empty packet and no success
					// flag.
					StatusAccessor.Status.MyStatus.IsInviteCodeUsed = true;
					MessageDialog.ShowMessage("この端末では既に友達IDが入力されています。\n" +
										  "※友達IDの入力は1つの端末につき1回のみです。");
					Loader.Instance.PopAll(new RamenPacket());
				}
				else
				{
					MessageDialog.ShowMessage("入力したIDが正しくありません");
				}
			}
		}
	}

	public void OnClose(object value)
	{
		RemoveSelf(packet);
	}
	
	public void OnDecide(object value)
	{
		// Relies on OnFriendId having set inputId. Your own code is rejected first. One character
		// or less clears the input and disables the button. Any other length except nine clears it
		// with an error.
		if (inputId == StatusAccessor.Status.MyStatus.FriendCode)
		{
			MessageDialog.ShowMessage("自分の友達IDは入力できません");
		}
		else if (inputId.Length <= 1)
		{
			decideButton.isEnabled = false;
			inputId = string.Empty;
		}
		else if (inputId.Length != 9)
		{
			inputId = string.Empty;
			MessageDialog.ShowMessage("正しい友達IDを入力してください");
		}
		else if (inputId == StatusAccessor.Status.MyStatus.FriendCode)
		{
			inputId = string.Empty;
			MessageDialog.ShowMessage("入力したIDが正しくありません");
		}
		else
		{
			APIPlatformSaGetInvitePresent.Exec(this, inputId, MiscBinder.GetUid());
		}
	}

	/// <summary>
	/// 入力ボタンの押下時
	/// </summary>
	public void OnFriendId()
	{
		InputDialog.Show("友達IDを入力してください", string.Empty, value => {
			this.inputId = value;
			this.friendIdLabel.text = this.inputId; 

			// Only nine-character input enables the decide button.
			if (inputId.Length == 9)
			{
				this.decideButton.isEnabled = true;
			}
			else
			{
				this.decideButton.isEnabled = false;
			}
		}
		, 14);
	}
}
