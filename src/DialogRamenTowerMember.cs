/*
 * Shows the player's tower team. Initialize titles it with the team id, copies the static member
 * array, sorts the player first and then by WorkingPt descending, and fills one RamenMemberUnit
 * per member. Units call Accept through the static Instance. The API callback records the friend
 * locally, shows DialogDemandSent, then rebuilds every row so the buttons reflect the new status.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogRamenTowerMember : BaseDialog, APIBase.IAPIBaseEventHandler
{
	public UILabel titleLabel;
	public RamenMemberUnit[] unitList;

	public static DialogRamenTowerMember Instance;

	public DialogRamenTowerMember()
	{

	}

	public void Initialize()
	{
		// RamenMemberUnit.PushAccept reaches this dialog through Instance, so Initialize must run
		// before any row button is pressed.
		Instance = this;
		titleLabel.text = "チームNo." + APITowerGetStatus.TeamId;

		// Sorting a copy leaves APITowerGetStatus.Members in its original order.
		List<APITowerGetStatus.Member> list = new List<APITowerGetStatus.Member>();
		for (int i = 0; i < APITowerGetStatus.Members.Length; i++)
		{
			list.Add(APITowerGetStatus.Members[i]);
		}

		// 作業ptでランキング
		list.Sort((aItem, bItem) =>
		{
			// 自分は上位にくるよう調整
			if (aItem.RId == StatusAccessor.Status.MyStatus.RID)
			{
				// The player's own entry is forced above everyone; Member is a struct, so this
				// changes only the sort's copy, not the shared member data.
				aItem.WorkingPt = 9999999999;
			}
			if (bItem.RId == StatusAccessor.Status.MyStatus.RID)
			{
				bItem.WorkingPt = 9999999999;
			}

			// Descending by points: with a=300 and b=500 this returns 200, so b sorts first.
			return (int)(bItem.WorkingPt - aItem.WorkingPt);
		});

		for (int i = 0; i < list.Count; i++)
		{
			// unitList needs at least as many entries as there are members.
			unitList[i].Initialize(list[i]);
		}
	}

	private void OnClickCloseButton()
	{
		DialogManager.Instance.Hide(this);
	}

	/// <summary>
	/// Keeps the target of the pending request between Accept and the API callback.
	/// </summary>
	string friendRid;
	string nickName;

	//
	// 友達申請
	//
	public void Accept(string rid, string name)
	{
		Disabler.Show();
		friendRid = rid;
		nickName = name;
		APIFriend2RequestFriend.Exec(this, rid);
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		Disabler.Hide();

		if (!iSuccess)
		{
			return;
		}

		MyStatus status = StatusAccessor.Status.MyStatus;
		UserItemFriend f = status.FriendList.GetFriend(friendRid);
		// An unknown rid is added with status N before the server's status is applied.
		if (f == null)
		{
			f = new UserItemFriend(friendRid, nickName, UserItemFriend.RequestStatusType.N);
			status.FriendList.Add(f);
		}
		if (iSender is APIFriend2RequestFriend)
		{
			GameObject obj = DialogManager.Instance.CreateDialog("DialogDemandSent");
			obj.GetComponent<DialogDemandSent>().SetData(nickName, friendRid, iSender.ResultCode);
			DialogManager.Instance.Show(null, obj, null);
			f.SetRequestStatus(APIFriend2RequestFriend.FriendStatus);
		}

		// Re-sorts and redraws every row so the new request status shows.
		Initialize();
	}
}
