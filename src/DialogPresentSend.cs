using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists the friends who can still be given a present and lets the player pick one; the send
/// button hands the pick to the inventory, closes and sends.
/// </summary>
public class DialogPresentSend : BaseDialog
{
	public delegate void OnSendDelegate();
	private OnSendDelegate onSendListener;

	public UIGrid grid;
	public GameObject friendUnit;
	public SGButton sendButton;

	private List<UserItemFriend> friends = new List<UserItemFriend>();
	private UserItemFriend selectedFriend;

	/// <summary>
	/// One row per presentable friend, named by its index; a row's UIButtonMessage sends
	/// OnFriendClick here. Its caller picks one friend (iSelectMax 1).
	/// </summary>
	public void SetData(OnSendDelegate onSend, int iSelectMax)
	{
		onSendListener = onSend;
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
	/// A tap picks the row's friend in place of the last pick; a second tap takes it back.
	/// </summary>
	private void OnFriendClick(GameObject row)
	{
		UserItemFriend friend = friends[int.Parse(row.name)];
		selectedFriend = selectedFriend == friend ? null : friend;
		redraw();
	}

	private void redraw()
	{
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			Transform row = grid.transform.GetChild(i);
			row.FindChild("Select").gameObject.SetActive(selectedFriend == friends[int.Parse(row.name)]);
		}
		sendButton.isEnabled = selectedFriend != null;
	}

	public UserItemFriend GetSelectFriend()
	{
		return selectedFriend;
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
