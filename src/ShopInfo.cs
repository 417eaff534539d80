/*
 * Shows the player's shop profile screen. It fills labels from the shared player status, builds
 * the master avatar inside a window, and acts as a hub that pushes sub-scenes such as locker,
 * labor menu and ranking. When a pushed scene returns, OnPopScene inspects the returned packet and
 * closes this scene, passing the packet on, if it carries change or friend keys. The packet field
 * is recreated by Init and ClearStatus, and OnClose hands it back with the three change flags. The
 * avatar is built through a callback: OnReady configures it and hides the loading transition.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopInfo : SceneController
{
	public Avatar				master;
	public GameObject			avatarWindow;							// ウインドウ

	/// <summary>
	/// Change flags reported to the caller on close. OnPopScene can set the shop and avatar flags,
	/// and all three are reset after OnClose sends them.
	/// </summary>
	private	bool				isChangeLabors				= false;
	private bool				isChangeShop				= false;
	private bool				isChangeAvatar				= false;
	/// <summary>
	/// Outgoing packet returned by OnClose. Init and ClearStatus replace it with a fresh instance,
	/// so values from an earlier visit are not carried into the next one.
	/// </summary>
	private RamenPacket			packet						= null;

	public UILabel				period;
	public UILabel				shopName;
	public UILabel				userName;
	public UILabel				shopLevel;
	public UILabel				exp;
	public UILabel				friendCode;

	public GameObject			friendButton;

    /// <summary>
    /// Found on the first RedrawOreiBadge call and kept, so the recursive search runs only once.
    /// </summary>
    Badge oreiBadge;
	int debugButtonClickedCount = 0;

	protected override string GetSoundName() {return "bgm06_system";}

	private void Start()
	{
	}

	public void OnBannerClick() {
		OpenBrowser.Open("http://sp.example/help/beginner/faq37.html");
	}

	// シーンが表示される
	public override void OnShowScene(RamenPacket packet)
	{
		// Once the invite code is used, the button stays visible but cannot be pressed. Whether it
		// is visible at all is decided next by the server flag, which hides it when the flag is
		// absent.
		if (StatusAccessor.Status.MyStatus.IsInviteCodeUsed)
		{
			friendButton.GetComponent<SGButton>().isEnabled = false;
		}

        //友達紹介機能のフラグを受け取って、友達紹介機能解放!!
        this.friendButton.gameObject.SetActive(
                StatusAccessor.Status.ServerStatus.GetBool("fs_invite_code", false)
        );

		Init();

        RedrawOreiBadge(StatusAccessor.Status.MyStatus.ThanksGachaCount);
	}

	// シーンが隠れる
	public override void OnHideScene(RamenPacket packet)
	{
		ClearStatus();
	}

	// シーンの状態をクリアする
	public override void ClearStatus()
	{
		RemoveAvatar();
		packet					= new RamenPacket();
	}

	// SceneControllerのメソッドをオーバーライド
	public override void OnPushScene(RamenPacket packet) 
	{
		GetRootGameObject().SetActive(false);
	}
	public override void OnPopScene(RamenPacket packet) 
	{
		GetRootGameObject().SetActive(true);

		// Checked again on each return, not only on show, so a status change made while another
		// scene was on top disables the button.
		if (StatusAccessor.Status.MyStatus.IsInviteCodeUsed)
		{
			friendButton.GetComponent<SGButton>().isEnabled = false;
		}

		// Each key below that is present closes this scene and forwards the same packet. For labor
		// only the key's presence counts, and its value is forced to true before forwarding. Shop
		// and avatar close the scene only when their value is true.
		if (packet.ContainsKey("is_change_labor"))
		{
			packet.SetValue("is_change_labor", true);
			RemoveSelf(packet);
		}

		if (packet.ContainsKey("is_change_shop"))
		{
			isChangeShop				= packet.GetBoolValue("is_change_shop", false);

			if (isChangeShop)
			{
				RemoveSelf(packet);
			}
		}

		if (packet.ContainsKey("is_change_avatar"))
		{
			isChangeAvatar				= packet.GetBoolValue("is_change_avatar", false);

			if (isChangeAvatar)
			{
				RemoveSelf(packet);
			}
		}

		// A friend id in the packet also closes this scene, passing the packet upward unchanged.
		if (packet.ContainsKey("friend_muid"))
		{
			RemoveSelf(packet);
		}

		// The presence of this key alone disables the friend button, whatever its value.
		if (packet.ContainsKey("is_invite_code"))
		{
			friendButton.GetComponent<SGButton>().isEnabled = false;
		}

		// The badge count is refreshed on return as well as on show.
		RedrawOreiBadge(StatusAccessor.Status.MyStatus.ThanksGachaCount);
	}

	// ステータスを設定して、画面を表示する
	private void Init()
	{
		packet					= new RamenPacket();
		period.text				= StatusAccessor.Status.MyStatus.ClassOfYear.ToString();
		shopName.text			= StatusAccessor.Status.MyStatus.ShopStatus.ShopName;
		userName.text			= StatusAccessor.Status.MyStatus.NickName;
		shopLevel.text			= StatusAccessor.Status.MyStatus.Level.ToString();
		exp.text				= StatusAccessor.Status.MyStatus.ShopStatus.Exp.ToString();
		friendCode.text			= StatusAccessor.Status.MyStatus.FriendCode;
		// The friend code is grouped with commas at positions 3 and 7 of the growing string. For
		// example, 123456789 becomes 123,456789 and then 123,456,789. The code needs at least six
		// characters or Insert throws.
		friendCode.text			= friendCode.text.Insert(3, ",");
		friendCode.text			= friendCode.text.Insert(7, ",");

		// Avatar creation runs last, and its callback OnReady hides the transition.
		CreateAvatar();
	}

	// アバターを作る
	void CreateAvatar()
	{
		// One part id per listed slot key, in the order AvatarBuilder receives them.
		List<string>	avatarList		= new List<string>
										{
											StatusAccessor.Status.MyStatus.GetAvatarParts("10"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("11"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("12"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("13"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("14"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("15"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("16"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("17"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("80"),
											StatusAccessor.Status.MyStatus.GetAvatarParts("90")
										};

		// The returned avatar is kept for RemoveAvatar. OnReady is the completion callback given
		// to the builder.
		master						= AvatarBuilder.GetMasterAvatar(avatarWindow.GetComponent<Root>(), avatarList, OnReady);
	}

	// アバターが出来たら呼ばれる
	public void OnReady(Avatar iAvatar, bool iSuccess)
	{
		if (iSuccess)
		{
			// Sets a standing pose facing front at 1.7 times scale and routes every sprite frame
			// through OnEnterFrame. StopAll on the clip is called only after this setup.
			iAvatar.SetActDir("STAND", "F");
			iAvatar.SetFace("R");
			iAvatar.Scale			=1.7f;
			iAvatar.AvatarClip.OnEnterFrame = OnEnterFrame;

			iAvatar.StopAll(iAvatar.AvatarClip);
		}
		// The loading transition is hidden whether or not the build succeeds.
		Transition.Hide();
	}

	// スプライトのフレームが切り替わるごとによばれる
	void OnEnterFrame(Sprite sprite)
	{
		if (sprite != null)
		{
			// A fresh counter starting at 0 is passed by reference on each frame change.
			int priority		= 0;
			sprite.Flip();
			sprite.SetPriority(ref priority);
		}
	}

	// アバターを閉じる
	void RemoveAvatar()
	{
		// The guard covers a close before the avatar was ever built, or after its clip is gone.
		if (master != null && master.AvatarClip != null)
		{
			master.AvatarClip.Remove(true, true);
		}
	}

	// 閉じるをタップ
	public void OnClose(object value)
	{
		// value is expected to be a GameObject. Otherwise the as cast gives null and go.name
		// throws before anything is sent.
		GameObject go			= value as GameObject;
		Debug.Log(go.name);

		// The flags are written before RemoveSelf and cleared after it, so the next visit starts
		// with no pending changes.
		packet.SetValue("is_change_labor", isChangeLabors);
		packet.SetValue("is_change_shop", isChangeShop);
		packet.SetValue("is_change_avatar", isChangeAvatar);

		RemoveSelf(packet);

		isChangeLabors			= false;
		isChangeShop			= false;
		isChangeAvatar			= false;
	}

	// 友達一覧
	public void OnFriendInvite()
	{
		// Each navigation handler pushes its scene with an empty packet. OnPushScene then hides
		// this scene's root until OnPopScene shows it again.
		Loader.Instance.PushScene("FriendInvite", new RamenPacket());
	}

	// ロッカーを開く
	public void
	OnLocker()
	{
		Loader.Instance.PushScene("Locker", new RamenPacket());
	}

	// 働かせる
	public void OnLabor()
	{
		Loader.Instance.PushScene("LaborMenu", new RamenPacket());
	}

	// 屋台を変える
	public void OnChangeShops(object value)
	{
		Loader.Instance.PushScene("ShopChange", new RamenPacket());
	}

	// 持ち物
	public void OnInventory(object value)
	{
		Loader.Instance.PushScene("RamenInventory", new RamenPacket());
	}

	// ラーメン図鑑を表示
	public void OnZukan(object value)
	{
		Loader.Instance.PushScene("RamenZukan", new RamenPacket());
	}

	// ランキング
	public void OnRanking(object value) 
	{
		Loader.Instance.PushScene("Ranking", new RamenPacket());
	}

	// 合成鍋
	public void OnClickCombine(object value)
	{
		Loader.Instance.PushScene("SynthPot", new RamenPacket());
	}

	// オレ
	public void OnClickThanksGacha(object value)
	{
		Loader.Instance.PushScene("ThanksGacha", new RamenPacket());
	}

    public void RedrawOreiBadge(int iNum)
    {
        if(oreiBadge == null) {
            // The badge is looked up by name anywhere under this object.
            oreiBadge = SGUtils.FindRecursive( this.gameObject, "OreiBadge" ).GetComponent<Badge>();
        }
        oreiBadge.Show(iNum);
    }
}
