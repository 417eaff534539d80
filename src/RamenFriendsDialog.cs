/*
 * Hosts the ラーとも screen, and the other pieces reach it through the static instance set in Show.
 * Show builds a fresh list panel, hides the chat button and requests the friend list; the reply
 * replaces MyStatus.FriendList and redraws a tab and both badges. The newcomer search, started
 * from tab 3 or the reload button, fills the adapter with users not already in FriendList, newest
 * last access first. Update counts reloadCount down once per frame and keeps the reload button
 * disabled until it reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

///--------------------------------------------------------------------------------
/// RamenFriendsDialog
///
/// ラーとも
///--------------------------------------------------------------------------------
public class RamenFriendsDialog : BaseDialog, APIBase.IAPIBaseEventHandler
{
	// 再ロード時間
	public const int RELOAD_TIME = 320;
	// このクラスのインスタンス
	public static RamenFriendsDialog instance;

	/// <summary>
	/// Holds newcomer results only; they are filtered and sorted here before being copied into the
	/// adapter.
	/// </summary>
	private List<UserItemFriend> userItemFriendList = new List<UserItemFriend>();
	/// <summary>
	/// Read when the friend list arrives: true redraws the current tab, false switches to tab 0. It
	/// is reset to false after every successful list reply.
	/// </summary>
	private bool isFriendApplication = false;
	public RamenFriendsAdapter adapter;
	public RamenFriendTabScript tabScript;
	public Transform mainPanelTransform;
	public GameObject panelObject;
	public GameObject panelPrefab;
	public UIDragPanelContents dragPanel;
	public Badge badge1;
	public Badge badge2;
	public SGButton buttonChat;
	public SGButton reloadButton;
	public UILabel friendCount;
	/// <summary>
	/// Frames left before the reload button is enabled again. OnClickReload sets it to RELOAD_TIME,
	/// 320.
	/// </summary>
	public int reloadCount = 0;

	///--------------------------------------
	/// APIEventHandler
	/// <summary>
	/// API通信完了コールバック
	/// </summary>
	/// <param name="iSender">API</param>
	/// <param name="iSuccess">成功：true 失敗：false</param>
	///--------------------------------------
	void APIBase.IAPIBaseEventHandler.APIEventHandler(APIBase iSender, bool iSuccess)
	{
		// Transition is hidden even on failure. The Disabler is hidden only for the newcomer
		// request.
		Transition.Hide();

		// On failure only the newcomer search hides the Disabler. A failed friend list request
		// leaves the previous FriendList untouched, because Clear runs only on success.
		if (!iSuccess)
		{
			if (iSender is APIPlatformSaSearchByNewcomer)
			{
				Disabler.Hide();
			}
			return;
		}

		// フレンド申請者一覧を取得
		if (iSender is APIFriend2GetFriends)
		{

			// FriendListに申請中、承認済みの情報を入れる
			FriendList friendList = StatusAccessor.Status.MyStatus.FriendList;
			// Cleared and rebuilt from the server data, so entries added locally, such as by
			// RamenFriendUnit after a request, are replaced.
			friendList.Clear();
			for (int i = 0; i < APIFriend2GetFriends.FriendDatas.Length; i++)
			{
				//UserItemをセットする
				friendList.Add(new UserItemFriend(APIFriend2GetFriends.FriendDatas[i]));
			}
			// ラーとも情報画面にいた場合はラーとも申請タブを再描画する
			if (this.isFriendApplication)
			{
				tabScript.TabClicked(tabScript.TabIndex);
			}
			else
			{
				tabScript.TabClicked(0);
			}
			this.isFriendApplication = false;
			drawBadge(1);
			drawBadge(2);
			// Runs after the list and badges reflect the new data.
			Mission.Instance.Check();
		}
		// 新規ラーメン登録者一覧を取得
		else if (iSender is APIPlatformSaSearchByNewcomer)
		{

			// Hidden here on success; the failure path hides it above.
			Disabler.Hide();

			// クリア
			adapter.ClearItems();
			userItemFriendList.Clear();

			for (int i = 0; i < APIPlatformSaSearchByNewcomer.UserDatas.Length; i++)
			{
				// Starts true and is cleared when the user's UserRId matches any RID in
				// FriendList, whatever its status. Accepted and pending users are therefore left
				// out.
				bool joinFriends = true;

				// フレンド
				FriendList friendList = StatusAccessor.Status.MyStatus.FriendList;
				if (friendList != null)
				{
					// フレンドリストでチェック
					for (int j = 0; j < friendList.Count; j++)
					{
						if (friendList[j].RID == APIPlatformSaSearchByNewcomer.UserDatas[i].UserRId)
						{
							joinFriends = false;
						}
					}
				}
				if (joinFriends)
				{
					// アイテムデータをセットする
					userItemFriendList.Add(new UserItemFriend(APIPlatformSaSearchByNewcomer.UserDatas[i]));
				}
			}

			// Sorts newest first on LastAccess/1000. For example, a = 3000 and b = 5000 give 3 and
			// 5, and the result 2 puts b first. Values in the same thousand compare equal.
			userItemFriendList.Sort(
				(UserItemFriend aItem, UserItemFriend bItem) =>
				{
					long aTime = aItem.LastAccess / 1000;
					long bTime = bItem.LastAccess / 1000;

					return (int)(bTime - aTime);
				}
			);

			for (int i = 0; i < userItemFriendList.Count; i++)
			{
				adapter.AddItem(userItemFriendList[i]);
			}

			// The adapter is rebuilt only after the whole filtered list has been added.
			adapter.ReloadItems();
		}
    }

    void Start()
	{
    }

	void Update()
	{
		//updateの更新が高いと通信エラーが出る為
		if (reloadCount > 0)
		{
			// The button is disabled while the countdown runs and enabled again at zero. Each
			// assignment happens only when the state actually changes.
			if (reloadButton.isEnabled)
			{
				reloadButton.isEnabled = false;
			}
			reloadCount--;
		}
		else
		{
			if (!reloadButton.isEnabled)
			{
				reloadButton.isEnabled = true;
			}
		}
	}

	/// <summary> ダイアログが開かれた時の処理 </summary>
	public override void Show(GameObject parent)
	{
		base.Show(parent);
		// Set after base.Show; GetInstance returns this dialog from then on, which the adapter,
		// tab script and rows rely on.
		instance = this;
		// Gives the tab script its panel owner before any tab is drawn.
		tabScript.main = this;

		//バッジ
		this.badge1 = this.gameObject.FindRecursive("Badge1").GetComponent<Badge>();
		this.badge2 = this.gameObject.FindRecursive("Badge2").GetComponent<Badge>();
		this.buttonChat = this.gameObject.FindRecursive("ButtonChat").GetComponent<SGButton>();

		// フレンド一覧のパネル作成
		this.CreatePanel();

		// The chat button stays hidden whenever the dialog opens.
		this.buttonChat.gameObject.SetActive(false);

		// The first tab is drawn only when this reply reaches APIEventHandler.
		APIFriend2GetFriends.Exec(this);
	}

	/// <summary>「戻る」ボタン押下</summary>
	public void OnClose()
	{
		// The tab script is looked up by object name rather than through the field.
		RamenFriendTabScript tabScript = null;
		GameObject tabObject = GameObject.Find("Tabs");
		if (tabObject != null)
		{
			tabScript = tabObject.GetComponent<RamenFriendTabScript>();
		}

		// Only the colours go back to tab 0; TabIndex keeps its last value.
		if (tabScript != null)
		{
			// ラーメンお友達情報　マイタブボタンを選択
			tabScript.ChangeActiveTab(0);
		}

		// 検索スクロールダイアログ取得
		GameObject RamenFSearch = GameObject.Find("PanelRamenFriends");
		// The adapter is cleared only while an object named PanelRamenFriends exists in the scene.
		if (RamenFSearch != null)
		{
			this.adapter.ClearItems();
		}
		DialogManager.Instance.Hide(this);
	}

	/// <summary> ダイアログを生成する </summary>
	public void CreatePanel()
	{
		// The previous panel and its adapter are destroyed, so adapter refers to the new panel's
		// component after this call and callers refill it.
		if (this.panelObject != null)
		{
			Destroy(this.panelObject);
		}

		this.panelObject = (GameObject)Instantiate(this.panelPrefab);

		this.panelObject.transform.parent = this.mainPanelTransform;

		this.panelObject.transform.localScale = Vector3.one;

		this.panelObject.transform.localPosition = new Vector3(0, 46, -1);

		this.dragPanel.draggablePanel = this.panelObject.GetComponent<UIDraggablePanel>();

		// スクロール付いてるダイアログを設定する
		this.adapter = panelObject.GetComponent<RamenFriendsAdapter>();
		this.adapter.main = this;
		// Rebuilds the new adapter's view before any items are added.
		this.adapter.ReloadItems();
	}

	public static RamenFriendsDialog GetInstance()
	{
		return instance;
	}

	private void OnClickFreePresent()
	{
		// Switches to the RamenFreePresent scene with an empty packet and then hides this dialog.
		Loader.Instance.PopAndPush("RamenFreePresent", new RamenPacket(string.Empty, null));
		DialogManager.Instance.Hide(this);
	}

	/// <summary> 検索ボタンクリック </summary>
	private void OnClickSearch()
	{
		// 検索画面
		RamenFriendSearchDialog.Show();
	}

	/// <summary> 再読み込みクリック </summary>
	private void OnClickReload()
	{
		Disabler.Show(true, true);
		this.reloadCount = RELOAD_TIME;
		// Starts the 320-frame cooldown before sending; APIEventHandler hides the Disabler on
		// either outcome.
		APIPlatformSaSearchByNewcomer.Exec(this);
	}

	/// <summary> ロビでチャット開く  </summary>
	private void OnLobiChatClick()
	{
		// Opens the chat page only when the server flag fs_lobi_main is true; the default is
		// false.
		if (StatusAccessor.Status.ServerStatus.GetBool("fs_lobi_main", false))
		{
			NetLog.Log.d("OnLobiChatClick");
			OpenBrowser.Open("https://web.lobi.co/game/ramentamashii?backScheme=ramentamashii://");
			
		}
	}

	/// <summary> ロビでチャットゾーンのコールバック  </summary>
	private void NakamapUpdateUserNameCallbackEx(string message)
	{
		// Same flag check and page as OnLobiChatClick; the message argument is not read.
		if (StatusAccessor.Status.ServerStatus.GetBool("fs_lobi_main", false))
		{
			NetLog.Log.d("NakamapUpdateUserNameCallbackEx");
			OpenBrowser.Open("https://web.lobi.co/game/ramentamashii?backScheme=ramentamashii://");
		}
	}

	///--------------------------------------
	/// drawBadge
	/// <summary>
	/// 対象タブのバッジの表示判定	
	/// </summary>
	///--------------------------------------	
	public void drawBadge(int iTabIndex)
	{
		// ラーとも申請
		if (iTabIndex == 1)
		{
			// Tab 1 counts status-T entries and tab 2 counts status-R entries; other indices
			// change no badge.
			badge1.Show(getFriendCount(iTabIndex));
		}
		// ラーとも申請受理中
		else if (iTabIndex == 2)
		{
			badge2.Show(getFriendCount(iTabIndex));
		}
	}

	///--------------------------------------
	/// getFriendCount
	/// <summary>
	/// ラーとも人数取得
	/// </summary>
	///--------------------------------------
	private int getFriendCount(int iTabIndex)
	{
		// Tab 3 counts every entry and tab 0 counts status 0. For example, entries with statuses
		// T, T and R give 2 for tab 1 and 1 for tab 2. A null list gives 0.
		FriendList friendList = StatusAccessor.Status.MyStatus.FriendList;
		int count = 0;
		if (friendList != null)
		{
			for (int i = 0; i < friendList.Count; i++)
			{
				//ラーとも
				if ((iTabIndex == 0 && friendList[i].RequestStatus == 0)
					|| (iTabIndex == 1 && friendList[i].RequestStatus == UserItemFriend.RequestStatusType.T)
					|| (iTabIndex == 2 && friendList[i].RequestStatus == UserItemFriend.RequestStatusType.R)
					|| iTabIndex == 3)
				{
					count++;
				}
			}
		}
		return count;
	}

	
}
