/*
 * Supplies rows for the scrolling ラーとも grid. items is filled through ClearItems and AddItem by the
 * tab script or by RamenFriendsDialog, and then the base class's ReloadItems rebuilds the view.
 * GetView takes a pooled cell or instantiates friendUnit and fills in the thumbnail, name, level
 * and last access. It also hands the entry to the row's RamenFriendUnit, turns on the button that
 * matches the current tab, and attaches the cell to the current panel's drag panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class RamenFriendsAdapter : LiteUIGridAdapter
{
	private const string THUMBNAIL_BASE = "Thumbnail";
	private const string FRIEND_NAME = "FriendName";              // フレンド名
	private const string FRIEND_LASTACCESS = "FriendLastAccess";  // 最終アクセス
	private const string FRIEND_LEVEL = "FriendLevel";            // フレンドレベル
	private const string REQUEST_BUTTON = "Request";              // 確認ボタン
	private const string REMOVE_BUTTON = "RemoveButton";          // 削除ボタン
	private const string CANCEL_BUTTON = "CancelButton";          // 申請キャンセルボタン
	private const string DEMAND_BUTTON = "DemandButton";          // 申請ボタン

	/// <summary> メインのスクリプト </summary>
	public RamenFriendsDialog main;
	private List<UserItemFriend> items = new List<UserItemFriend>();

	/// <summary> サムネイルプレハブ </summary>
	public GameObject friendUnit;

	///--------------------------------------
	/// GetThumbnail
	/// <summary>		サムネイルを取得		</summary>
	/// <param name="iGO">		  GameObject</param>
	///--------------------------------------
	private GameObject GetThumbnail(GameObject iGO)
	{
		// Searches the cell's hierarchy for the child named Thumbnail.
		return iGO.FindRecursive(THUMBNAIL_BASE);
	}

	/// <summary>ビューを返す</summary>
	public override Transform GetView(int position)
	{
		GameObject cell;

		// Pooled cells are reused and keep whatever state a previous binding left on them.
		if (this.PoolIsEmpty())
		{
			cell = (GameObject)GameObject.Instantiate(this.friendUnit);
		}
		else
		{
			cell = this.PopFromPool();
		}

        GameObject thumbnail = this.GetThumbnail(cell);

        // All label and button setup depends on the thumbnail child; a cell without it is returned
        // unfilled.
        if (thumbnail != null)
        {
			UserThumbnail.Instance.Show(items[position].RID, thumbnail);

			GameObject friendName = cell.FindRecursive(FRIEND_NAME);
			if (friendName != null)
			{
				friendName.GetComponent<UILabel>().text = items[position].NickName;
			}

			GameObject friendLevel = cell.FindRecursive(FRIEND_LEVEL);
			if (friendLevel != null)
			{
				// A level of 5, for example, shows as "レベル 5".
				friendLevel.GetComponent<UILabel>().text = "レベル " + items[position].Level.ToString();
			}

			GameObject lastAccess = cell.FindRecursive(FRIEND_LASTACCESS);
			if (lastAccess != null)
			{
				lastAccess.GetComponent<UILabel>().text = SGUtils.GetLastAccessString(items[position].LastAccess);
			}

			// The row component receives the same entry the labels show, so its button handlers
			// act on this position's friend.
			RamenFriendUnit unit = cell.GetComponent<RamenFriendUnit>();
			// フレンド情報を入れる
			if (unit != null)
			{
				unit.itemFriend = items[position];
			}

			// 適正なタブによってボタンを表示
			if (RamenFriendsDialog.GetInstance().tabScript.TabIndex == 0)
			{
				// 削除ボタン
				GameObject removeButton = cell.FindRecursive(REMOVE_BUTTON);
				// Buttons are only switched on in this method. Which one depends on the tab index
				// at bind time: 0 remove, 1 cancel, 2 request, 3 demand.
				if (removeButton != null)
				{
					removeButton.SetActive(true);
				}
			}
			else if (RamenFriendsDialog.GetInstance().tabScript.TabIndex == 1)
			{
				// キャンセルボタン
				GameObject cancelButton = cell.FindRecursive(CANCEL_BUTTON);
				if (cancelButton != null)
				{
					cancelButton.SetActive(true);
				}
			}
			else if (RamenFriendsDialog.GetInstance().tabScript.TabIndex == 2)
			{
				// 確認ボタン
				GameObject requestButton = cell.FindRecursive(REQUEST_BUTTON);
				if (requestButton != null)
				{
					requestButton.SetActive(true);
				}
			}
			else if (RamenFriendsDialog.GetInstance().tabScript.TabIndex == 3)
			{
				// 申請ボタン
				GameObject demandButton = cell.FindRecursive(DEMAND_BUTTON);
				if (demandButton != null)
				{
					demandButton.SetActive(true);
				}
			}
        }

        UIDragPanelContents contents = cell.GetComponent<UIDragPanelContents>();
		// main.panelObject is the panel made by the latest CreatePanel, so a reused cell is tied
		// to the current panel.
		contents.draggablePanel = main.panelObject.GetComponent<UIDraggablePanel>();

        if (cell == null)
        {
            return null;
        }
        return cell.transform;
	}

	/// <summary>アイテム数を返す</summary>
	public override int GetItemCount()
	{
		return this.items.Count;
	}

	/// <summary>アイテムを追加</summary>
	public void AddItem(UserItemFriend item)
	{
		this.items.Add(item);
	}

	/// <summary>リストの中身をクリア</summary>
	public void ClearItems()
	{
		this.items.Clear();
	}

	/// <summary>アイテムを削除</summary>
	public void RemoveItem(string rId)
	{
		// Removes only the first entry with that RID.
		UserItemFriend targetItem = items.Find(itemFriend => itemFriend.RID == rId);
		items.Remove(targetItem);
	}
}
