/*
 * Drives the account transfer scene, which has a top panel and two sub-panels opened by PushIssue
 * and PushInput. Input dialogs store each entry in a string field and its label, and enable the
 * issue or start button only when both paired fields are non-empty. Setting a password is
 * validated locally first and then sent with APIPlatformSaSetMovePass, whose reply shows the
 * expiry and saves the returned ID. Starting a transfer first fetches a challenge token; its reply
 * sends APIDispatchMoveUser with the entered ID and password, and success shows
 * DialogTransferSuccess.
 */
using UnityEngine;
using System.Text.RegularExpressions;


public class Transfer : SceneController, APIBase.IAPIBaseEventHandler
{
	/// parts
	public GameObject mTopInfoUp;
	public GameObject mTopInfoDown;
	public GameObject mInputInfoUp;
	public GameObject mInputInfoDown;
	public GameObject mIssueInfoUp;
	public GameObject mIssueInfoDown;


	public GameObject mTopObj;
	public GameObject mInputObj;
	public GameObject mIssueObj;

	// 入力パスワード用
	public UILabel mPasswordLabel;
	public UILabel mConfirmPasswordLabel;
	public UILabel mIssueIdLabel;
	public UILabel mIssuePasswordLabel;

	// 発行ＩＤ用
	public UILabel mIssueLabel;

	public GameObject mIssueButton;
	public GameObject mIssueStartButton;

	public GameObject mFilter;

	/// <summary>
	/// Entered values, held apart from the labels that display them; Init clears both.
	/// </summary>
	private string mPasswordStr = string.Empty;
	private string mConfirmPasswordStr = string.Empty;
	private string mIssuePasswordStr = string.Empty;
	private string mIssueIdStr = string.Empty;

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APIPlatformSaSetMovePass)
		{
			// On success the issued ID is put in the label and saved to PlayerPrefs under MoveId,
			// and the filter is lowered; a failed reply changes nothing here.
			if (iSuccess != false)
			{
				string message = "[FF0000]パスワードの有効期限は\n" + SGUtils.GetDateStrYearMonthDayHourMinuteByMilliSeconds(APIPlatformSaSetMovePass.PassExpire) + "までです。\n\n[000000]パスワードの有効期限が切れた場合や、\nパスワードを忘れてしまった場合は\n再度入力することで\n新しいパスワードを設定できます。\n(古いパスワードは破棄されます)\n\n引き継ぎ成功後\nこのパスワードは無効となります。";
				MessageDialog.ShowMessage(message);

				mFilter.SetActive(false);

				mIssueLabel.text = APIPlatformSaSetMovePass.MoveId;

				PlayerPrefs.SetString("MoveId", APIPlatformSaSetMovePass.MoveId);
				PlayerPrefs.Save();
			}
		}
		else if (iSender is APIDispatchMoveUser)
		{
			if (iSuccess != false)
			{
				DialogTransferSuccess.Show();

				// v2チュートリアル用のPlayerPrefsをクリアする
				PlayerPrefs.DeleteKey(URLs.GetServerPrefix() + "V2TutorialInitialized");
				PlayerPrefs.DeleteKey(URLs.GetServerPrefix() + "V2TutorialSavePoint");
				PlayerPrefs.Save();


			}
		}
		else if (iSender is GetChallengeToken)
		{
			if (iSuccess != false)
			{
				// The second step of a transfer: the challenge from GetChallengeToken and a
				// response derived from CreatePlatformUser.MUKey are sent along with the ID and
				// password entered earlier.
				APIDispatchMoveUser.Exec(this, GetChallengeToken.Challenge, GetChallengeToken.GetResponse(CreatePlatformUser.MUKey), mIssueIdStr, mIssuePasswordStr);
			}
		}

	}


	public override void OnShowScene(RamenPacket packet)
	{
		mIssueButton.GetComponent<UIButton>().isEnabled = false;
		mIssueStartButton.GetComponent<UIButton>().isEnabled = false;

		TextureLoader.LoadTexture(mTopInfoUp, URLs.ResURL + "imagedata/info/transfer0_0.png");
		TextureLoader.LoadTexture(mTopInfoDown, URLs.ResURL + "imagedata/info/transfer0_1.png");

		TextureLoader.LoadTexture(mIssueInfoUp, URLs.ResURL + "imagedata/info/transfer1_0.png");
		TextureLoader.LoadTexture(mIssueInfoDown, URLs.ResURL + "imagedata/info/transfer1_1.png");

		TextureLoader.LoadTexture(mInputInfoUp, URLs.ResURL + "imagedata/info/transfer2_0.png");
		TextureLoader.LoadTexture(mInputInfoDown, URLs.ResURL + "imagedata/info/transfer2_1.png");

		Transition.Hide();

		// Restores the last issued ID; PlayerPrefs.GetString returns an empty string when the key
		// is absent, which the code below treats as not yet issued.
		mIssueLabel.text = PlayerPrefs.GetString("MoveId");

		// Entered in transfer mode, the title is unloaded and the input panel opens at once.
		if (Loader.Instance.isTransfer == true)
		{
			Loader.Instance.UnloadTitle();
			PushInput();
		}

	}


	public override void OnPushScene(RamenPacket packet)
	{

	}

	public override void OnHideScene(RamenPacket packet)
	{

	}

	public override void OnPopScene(RamenPacket packet)
	{

	}

	public override void ClearStatus()
	{
	}

	protected override string GetSoundName()
	{
		return "bgm06_system";
	}

	public void Init()
	{
		mPasswordStr = string.Empty;
		mConfirmPasswordStr = string.Empty;
		mIssuePasswordStr = string.Empty;
		mIssueIdStr = string.Empty;

		mPasswordLabel.text = string.Empty;
		mConfirmPasswordLabel.text = string.Empty;
		mIssueIdLabel.text = string.Empty;
		mIssuePasswordLabel.text = string.Empty;

		// The filter is raised again; PushIssue lowers it when an ID exists, and so does a
		// successful set-password reply.
		mFilter.SetActive(true);

		mIssueButton.GetComponent<UIButton>().isEnabled = false;
		mIssueStartButton.GetComponent<UIButton>().isEnabled = false;
	}

	private void PushHelp()
	{
		OpenBrowser.Open("http://sp.game.example/help/index.html");
	}

	private void PushInput()
	{
		if (mTopObj.activeSelf == true)
		{
			mTopObj.SetActive(false);
		}

		mInputObj.SetActive(true);
	}

	private void PushIssue()
	{
		if (mTopObj.activeSelf == true)
		{
			mTopObj.SetActive(false);
		}

		mIssueObj.SetActive(true);

		if (mIssueLabel.text != string.Empty)
		{
			mFilter.SetActive(false);
		}
	}

	private void CloseButton()
	{
		// In transfer mode, closing flags the loader to clear and return to the title and hides
		// the transition. Otherwise it leaves the scene from the top panel, or from a sub-panel
		// resets all fields and goes back to the top panel.
		if (Loader.Instance.isTransfer == true)
		{
			Loader.Instance.PleaseClear = true;
			Loader.Instance.backTitle = true;
			Transition.Hide(0);
		}
		else
		{
			if (mTopObj.activeSelf == true)
			{
				RemoveSelf(null);
			}
			else
			{
				Init();

				mTopObj.SetActive(true);

				if (mInputObj.activeSelf == true)
				{
					mInputObj.SetActive(false);
				}
				else if (mIssueObj.activeSelf == true)
				{
					mIssueObj.SetActive(false);
				}
			}
		}

	}

	private void PushPasswordWindow()
	{
		InputDialog.Show("パスワードを入力してください",
			string.Empty,
						 delegate(string inputStr)
		{
			// Empty input or input over 20 characters is dropped and the earlier value kept; the
			// stricter format rule is checked later in OnSetPassword.
			if (inputStr == string.Empty || inputStr.Length > 20)
			{
				return;
			}
			mPasswordStr = inputStr;

			mPasswordLabel.text = mPasswordStr;

			// The issue button is enabled only once both the password and its confirmation hold a
			// value.
			if (mPasswordStr.Length > 0
				&& mConfirmPasswordStr.Length > 0)
			{
				mIssueButton.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				mIssueButton.GetComponent<UIButton>().isEnabled = false;
			}
		},14);
	}

	private void PushConfirmPasswordWindow()
	{
		InputDialog.Show("パスワードを入力してください",
			string.Empty,
						 delegate(string inputStr)
		{
			if (inputStr == string.Empty || inputStr.Length > 20)
			{
				return;
			}
			mConfirmPasswordStr = inputStr;

			mConfirmPasswordLabel.text = mConfirmPasswordStr;

			if (mPasswordStr.Length > 0
				&& mConfirmPasswordStr.Length > 0)
			{
				mIssueButton.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				mIssueButton.GetComponent<UIButton>().isEnabled = false;
			}
		},14);
	}

	private void PushIssueButton()
	{
		// A non-empty label means an ID was already issued, so the prompt asks to reset the
		// password instead.
		if (mIssueLabel.text != string.Empty)
		{
			QueryDialog.Show("パスワードを再設定しますか", OnSetPassword);
		}
		else
		{
			QueryDialog.Show("パスワードを設定しますか？", OnSetPassword);
		}
	}


	private void OnSetPassword(bool iPositive)
	{
		if (iPositive == true)
		{
			bool ngFlg = false;
			bool notConfirmFlg = false;

			// A mismatch with the confirmation is reported first and returns. Only a matching pair
			// is then checked against the format rule: half-width letters and digits, 6 to 12
			// characters. For example, "abc12" fails on length and "abc_123" fails on characters.
			if (mPasswordStr.CompareTo(mConfirmPasswordStr) != 0)
			{
				notConfirmFlg = true;
			}

			if (!Regex.Match(mPasswordStr, "^[a-zA-Z0-9]+$").Success)
			{
				ngFlg = true;
			}

			if (mPasswordStr.Length < 6 || mPasswordStr.Length > 12)
			{
				ngFlg = true;
			}

			if (notConfirmFlg == true)
			{
				string mes = "再入力したパスワードが違います。";
				MessageDialog.ShowMessage(mes);
				return;
			}

			if (ngFlg == true)
			{
				string message = "設定できるパスワードは\n半角英数字6～12文字です。\n\nご確認の上\n再度ご入力ください。";
				MessageDialog.ShowMessage(message);
			}
			else
			{
				// When an ID already exists, a warning dialog is shown and the request is sent
				// from that dialog's callback; otherwise it is sent at once.
				if (mIssueLabel.text != string.Empty)
				{
					string message = "パスワードを忘れてしまった場合は\n再度入力することで新しいパスワードを\n設定できます。\n(古いパスワードは破棄されます)\n\n引き継ぎIDの再発行はできませんので、ご注意ください。";
					MessageDialog.ShowMessage(message, (aSender, aData) =>
					{
						APIPlatformSaSetMovePass.Exec(this, mPasswordStr, mConfirmPasswordStr);
					});
				}
				else
				{
					APIPlatformSaSetMovePass.Exec(this, mPasswordStr, mConfirmPasswordStr);
				}
			}
		}
	}

	private void PushIssueIdWindow()
	{
		InputDialog.Show("引き継ぎIDを入力してください",
			string.Empty,
						 delegate(string inputStr)
		{
			// The same 20-character limit applies here, and the start button needs both the ID and
			// the password.
			if (inputStr == string.Empty || inputStr.Length > 20)
			{
				return;
			}
			mIssueIdStr = inputStr;

			mIssueIdLabel.text = mIssueIdStr;

			if (mIssueIdStr.Length > 0
				&& mIssuePasswordStr.Length > 0)
			{
				mIssueStartButton.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				mIssueStartButton.GetComponent<UIButton>().isEnabled = false;
			}
		},14);
	}

	private void PushIssuePasswordWindow()
	{
		InputDialog.Show("パスワードを入力してください",
			string.Empty,
						 delegate(string inputStr)
		{
			if (inputStr == string.Empty || inputStr.Length > 20)
			{
				return;
			}
			mIssuePasswordStr = inputStr;

			mIssuePasswordLabel.text = mIssuePasswordStr;

			if (mIssueIdStr.Length > 0 && mIssuePasswordStr.Length > 0)
			{
				mIssueStartButton.GetComponent<UIButton>().isEnabled = true;
			}
			else
			{
				mIssueStartButton.GetComponent<UIButton>().isEnabled = false;
			}
		},14);
	}

	private void PushTransferStart()
	{
		QueryDialog.Show("入力した引き継ぎIDとパスワードでゲームを開始しますか？", OnTransfer);
	}

	private void OnTransfer(bool iPositive)
	{
		if (iPositive == true)
		{
			// Only the challenge token is requested here; the transfer itself is sent from
			// APIEventHandler when the token reply arrives.
			GetChallengeToken.Exec(this);
		}
	}

	private void PushCopyButton()
	{
		MiscBinder.CopyToClipboard(mIssueLabel.text);
	}

	public override void PressBack()
	{
		// The back key behaves the same as the close button.
		CloseButton();
	}
}
