using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists the friends who can still be given a present and lets the player pick up to the given
/// number of them; the send button hands the pick to the inventory, closes and sends.
/// </summary>
public class DialogPresentSend : BaseDialog
{
	public delegate void OnSendDelegate();
	private OnSendDelegate onSendListener;

	public UIGrid grid;
	public GameObject friendUnit;
	public SGButton sendButton;

	// 選べる人数
	private int selectMax = 1;
	private List<UserItemFriend> friends = new List<UserItemFriend>();
	private List<UserItemFriend> selectedFriends = new List<UserItemFriend>();

	/// <summary>
	/// One row per presentable friend, named by its index; a row's UIButtonMessage sends
	/// OnFriendClick here.
	/// </summary>
	public void SetData(OnSendDelegate onSend, int iSelectMax)
	{
		onSendListener = onSend;
		selectMax = iSelectMax;
		friends = StatusAccessor.Status.MyStatus.FriendList.GetPresentableFriendList();

		for (int i = 0; i < friends.Count; i++)
		{
			GameObject row = (GameObject)Instantiate(friendUnit);
			row.name = i.ToString("0000");
			row.transform.parent = grid.transform;
			row.transform.localScale = Vector3.one;
			row.transform.FindChild("Name").GetComponent<UILabel>().text = friends[i].NickName;
			UserThumbnail.Instance.Show(friends[i].RID, row.transform.FindChild("Avatar").gameObject, null, true);
			row.GetComponent<UIButtonMessage>().target = gameObject;
		}
		grid.Reposition();
		redraw();
	}

	/// <summary>
	/// A second tap takes the pick back; past the limit the oldest pick is dropped.
	/// </summary>
	private void OnFriendClick(GameObject row)
	{
		UserItemFriend friend = friends[int.Parse(row.name)];
		if (selectedFriends.Contains(friend))
		{
			selectedFriends.Remove(friend);
		}
		else
		{
			if (selectedFriends.Count >= selectMax)
			{
				selectedFriends.RemoveAt(0);
			}
			selectedFriends.Add(friend);
		}
		redraw();
	}

	private void redraw()
	{
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			Transform row = grid.transform.GetChild(i);
			row.FindChild("Select").gameObject.SetActive(selectedFriends.Contains(friends[int.Parse(row.name)]));
		}
		sendButton.isEnabled = selectedFriends.Count > 0;
	}

	public UserItemFriend GetSelectFriend()
	{
		return selectedFriends.Count > 0 ? selectedFriends[0] : null;
	}

	private void OnSendClick()
	{
		RamenInventoryRoot.instance.selectedfriend = GetSelectFriend();
		DialogManager.Instance.Hide(this);
		onSendListener();
	}

	private void OnCloseClick()
	{
		DialogManager.Instance.Hide(this);
	}
}
