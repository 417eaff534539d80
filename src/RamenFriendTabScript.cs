/*
 * Switches the ラーとも dialog between four tabs by rebuilding the list panel owned by main. Tabs 0 to
 * 2 are filled locally by filtering MyStatus.FriendList by RequestStatus, followed by a friend
 * count update. Tab 3 instead requests newcomers from the server and leaves filling the adapter to
 * RamenFriendsDialog when the reply arrives. TabIndex records the last tab; Reload redraws it, and
 * the adapter reads it to pick the button shown on each row.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenFriendTabScript : MonoBehaviour
{
	// タブリスト
	public List<GameObject> tabs;

	// メインのダイアログスクリプト
	public RamenFriendsDialog main;
	/// <summary>
	/// Starts at 0 and is set only at the end of TabClicked, so it still holds the previous tab
	/// while a switch runs.
	/// </summary>
	public int TabIndex { get; private set; }

	/// <summary> 再描画 </summary>
	public void Reload()
	{
		// For tab 3 this does nothing: the index equals TabIndex, so TabClicked takes its early
		// return.
		TabClicked(TabIndex);
	}

	/// <summary> タブボタンがクリックされた時の処理 </summary>
	/// <param name="tabIndex">
	/// 0 : ラーとも
	/// 1 : ラーとも申請(申請中)
	/// 2 : ラーとも申請(受信)
	/// 3 : ラーメン新規登録者
	/// </param>
	public void TabClicked(int tabIndex)
	{
		// Tabs 0, 1 and 2 come from local data; any other index takes the server path below.
		if (tabIndex != 3)
		{
			// ダイアログを作る
			main.CreatePanel();
			main.reloadButton.gameObject.SetActive(false);
			main.friendCount.gameObject.SetActive(true);

			// アダプターに渡すアイテムリストをクリア
			main.adapter.ClearItems();

			// フレンドリストを取ってくる
			FriendList friendList = StatusAccessor.Status.MyStatus.FriendList;
			// Without a list the method returns before the tab colours and TabIndex are updated,
			// leaving the freshly created panel empty.
			if (friendList == null)
			{
				return;
			}

			// フレンドリストをアダプターに渡す
			for (int i = 0; i < friendList.Count; i++)
			{
				// && binds tighter than ||, so each line is one tab/status pair: tab 0 takes
				// status 0, tab 1 takes status T, and tab 2 takes status R.
				if (tabIndex == 0 && friendList[i].RequestStatus == 0
					|| tabIndex == 1 && friendList[i].RequestStatus == UserItemFriend.RequestStatusType.T
					|| tabIndex == 2 && friendList[i].RequestStatus == UserItemFriend.RequestStatusType.R)
				{
					main.adapter.AddItem(friendList[i]);
				}
			}

			// アダプターのリストを入れ替える
			main.adapter.ReloadItems();

			// フレンド数の描画
			WriteFriendsCountLabel(main.adapter.GetItemCount(), APIFriend2GetFriends.MaxFriends);
		}
		else
		{
			//クリックされたインデックスが前回と同じだったら通信しない
			if (tabIndex == TabIndex)
			{
				return;
			}

			// The Disabler stays up until RamenFriendsDialog's APIEventHandler handles the
			// newcomer reply or its failure.
			Disabler.Show(true,true);

			// ダイアログを作る
			main.CreatePanel();
			main.reloadButton.gameObject.SetActive(true);
			main.friendCount.gameObject.SetActive(false);
			//ユーザー検索通信
			APIPlatformSaSearchByNewcomer.Exec(main);
		}

		// タブ切り替えに配色を変更
		ChangeActiveTab(tabIndex);
		// Written last, so both early returns above leave the previous TabIndex in place.
		TabIndex = tabIndex;
	}

	/// <summary> 配色を変える </summary>
	public void ChangeActiveTab(int tabIndex)
	{
		// Every tab is redrawn. The selected one gets depth 10 and its _0 sprite, the rest get
		// depth 3 and their _1 sprite. A tab with another name still gets the depth change but
		// keeps its sprite.
		for (int i = 0; i < tabs.Count; i++)
		{
			if (i == tabIndex)
			{
				// 選択されたタブの時の処理
				tabs[i].GetComponent<UISprite>().depth = 10;
				if (tabs[i].name.Equals("TabRamenFriend"))
				{
					tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo_tab0_0";
				}
				else if (tabs[i].name.Equals("TabRamenDemand"))
				{
					tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo_tab1_0";
				}
				else if (tabs[i].name.Equals("TabUnApproved"))
				{
					tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo_tab2_0";
				}
				else if (tabs[i].name.Equals("TabRamenNewComer"))
				{
					tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo_tab3_0";
				}
				continue;
			}

			// 選択されていないタブの時の処理
			tabs[i].GetComponent<UISprite>().depth = 3;
			if (tabs[i].name.Equals("TabRamenFriend"))
			{
				tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo_tab0_1";
			}
			else if (tabs[i].name.Equals("TabRamenDemand"))
			{
				tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo_tab1_1";
			}
			else if (tabs[i].name.Equals("TabUnApproved"))
			{
				tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo_tab2_1";
			}
			else if (tabs[i].name.Equals("TabRamenNewComer"))
			{
				tabs[i].GetComponent<UISprite>().spriteName = "ra_tomo_tab3_1";
			}
		}
	}

	/// <summary> ダイアログにフレンド数を描画 </summary>
	private void WriteFriendsCountLabel(int friendsCount, int friendsLimit)
	{
		// The label is found by name in the whole scene on every call, and its scale is forced to
		// 32 by 32 before the text is set. For example, 12 items and a limit of 50 give "12/50人".
		UILabel label = GameObject.Find("LableFriendsCount").GetComponent<UILabel>();
		Vector3 fontSizeChange = label.gameObject.transform.localScale;
		fontSizeChange.x = 32;
		fontSizeChange.y = 32;
		label.gameObject.transform.localScale = fontSizeChange;

		label.text = friendsCount + "/" + friendsLimit + "人";
	}
}
