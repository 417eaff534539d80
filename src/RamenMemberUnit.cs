/*
 * Fills one row of the member list. Initialize writes the labels from a Member and keeps rId and
 * nickname for the buttons. On the player's own row it hides both buttons and shows the labor item
 * icon from the first filled LaborWorkSlot with an attribute badge. Other rows show a user
 * thumbnail and choose a button from the friend status. PushShop opens that member's shop, and
 * PushAccept forwards to DialogRamenTowerMember.Instance.
 */
using UnityEngine;

public class RamenMemberUnit : MonoBehaviour
{
	public GameObject icon;
	public UILabel name;
	public UILabel level;
	public UILabel workingPt;
	public UILabel namimoriClear;
	public GameObject boost;
	public GameObject friendIcon;
	public GameObject acceptButton;
	public GameObject noButton;

	public RamenTowerMember unit;

	private string rId;
	private string nickName;

	public void Initialize(APITowerGetStatus.Member member)
	{
		name.text = member.Nickname;
		level.text = "レベル" + member.Level;
		workingPt.text = member.WorkingPt.ToString();
		namimoriClear.text = "並盛クリア順 No." + member.EntryNum;

		boost.SetActive(member.IsBoost);
		rId = member.RId;
		nickName = member.Nickname;

		unit.Initialize(member.RId);

		// Off by default because rows are refilled when the list is rebuilt; only status F turns
		// it back on.
		friendIcon.SetActive(false);
		if (StatusAccessor.Status.MyStatus.RID == rId)
		{
			// 自分ならボタンを消す
			acceptButton.SetActive(false);
			noButton.SetActive(false);

			// 自分ならサムネを職アイコンに変更
			string itemId = string.Empty;
			// Takes the first non-null slot; if every slot is null, itemId stays empty and no icon
			// or badge is set.
			for (int i = 0; i < StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++)
			{
				if (StatusAccessor.Status.MyStatus.LaborWorkSlot[i] != null)
				{
					itemId = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].Labor.ItemId;
					break;
				}
			}
			if (!string.IsNullOrEmpty(itemId))
			{
				ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", itemId);
				string resName = URLs.ResURL + "imagedata/icon/item/6/" + itemId + ".png";
				TextureLoader.LoadTexture(icon, resName, null, 1, true);

				// The badge is parented under the icon, but its sprite and position are set only
				// when the labor has a LaborAbility.
				GameObject obj = (GameObject)Object.Instantiate(Resources.Load("Attribute"));
				obj.transform.parent = icon.transform;
				if (labor.LaborAbility != null)
				{
					obj.SetActive(true);
					obj.GetComponent<UISprite>().spriteName = "kyo_attribute_s" + labor.LaborAbility.Attribute;
					obj.GetComponent<UISprite>().MakePixelPerfect();
					obj.transform.localPosition = new Vector3(0, 0, -10);
				}

			}
		}
		else
		{
			// サムネ
			UserThumbnail.Instance.Show(member.RId, icon, null, true);

			// 友達ならば
			UserItemFriend f = StatusAccessor.Status.MyStatus.FriendList.GetFriend(rId);
			if (f != null)
			{
				// Status N shows the accept button, F shows the friend mark, and any other status
				// shows noButton; a member not in the friend list gets the accept button.
				if (f.RequestStatus == UserItemFriend.RequestStatusType.N)
				{
					acceptButton.SetActive(true);
					noButton.SetActive(false);
				}
				else if (f.RequestStatus == UserItemFriend.RequestStatusType.F)
				{
					friendIcon.SetActive(true);
				}
				else
				{
					acceptButton.SetActive(false);
					noButton.SetActive(true);
				}
			}
			else
			{
				acceptButton.SetActive(true);
				noButton.SetActive(false);
			}
		}
	}

	//
	// ショップへ
	//
	private void PushShop()
	{
		// Does nothing on the player's own row; otherwise it clears every dialog before requesting
		// the shop, with Main as the handler.
		if (rId != StatusAccessor.Status.MyStatus.RID)
		{
			DialogManager.Instance.Clear();
			APIOperationGetFriendShopDirect.Exec(Loader.Instance.Main.GetComponent<Main>(), rId, "1", "");
		}
	}

	//
	// 承諾
	//
	public void PushAccept()
	{
		// Depends on DialogRamenTowerMember.Initialize having set Instance.
		DialogRamenTowerMember.Instance.Accept(rId, nickName);
	}
}
