using UnityEngine;

/// <summary>
/// Tells that a present went to a friend. The fields are set before the dialog is shown and drawn
/// in Start.
/// </summary>
public class DialogPresentSent : BaseDialog
{
	public string sentItemName;
	public int sentItemNum;
	public string sentFriendRID;
	public string sentFriendNickName;
	// メッセージだけを贈った
	public bool isMessageOnly;

	void Start()
	{
		UILabel iMessageLabel = base.transform.Find("Message").gameObject.GetComponent<UILabel>();

		if (isMessageOnly)
		{
			iMessageLabel.text = sentFriendNickName + "さんに\nメッセージを贈ったよ！";
		}
		else
		{
			iMessageLabel.text = sentFriendNickName + "さんに\n" + sentItemName + " x" + sentItemNum + "\nを贈ったよ！";
		}

		UserThumbnail.Instance.Show(sentFriendRID, base.transform.Find("Avatar").gameObject, null);
	}

	private void OnCloseClick()
	{
		DialogManager.Instance.Hide(this);
	}
}
