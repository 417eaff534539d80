/*
 * Result notice for friend requests. The single-user SetData picks its message from the server
 * result code: 0 for sent, or one of four error codes covering already friends, already requested
 * and either side's friend limit. The group SetData reports a count, adds it to the search
 * dialog's running request total and hides the avatar parts. Closing hides the dialog and resets
 * the search dialog's adapter position when that dialog and its adapter exist.
 */
using UnityEngine;

public class DialogDemandSent : BaseDialog
{
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	private void OnCloseClick()
	{
		DialogManager.Instance.Hide(this);

		if(RamenFriendSearchDialog.Instance!=null&&RamenFriendSearchDialog.Instance.adapter!=null)
			RamenFriendSearchDialog.Instance.adapter.transform.localPosition = new Vector3(0,0,-1);

	}

	public void SetData(string userName, string friendRId, int resultCode)
	{
		UILabel iMessageLabel = base.transform.Find("Message").gameObject.GetComponent<UILabel>();

		// A code outside these five leaves the label's existing text unchanged.
		if(resultCode == 0)
		{
			iMessageLabel.text = userName + "さんに\nラーとも申請を送ったよ！";
		}
		else if( resultCode == ServerError.ERROR_ALREADY_FRIEND )
		{
			iMessageLabel.text = userName + "さんは\nすでにラーともだよ！";
		}
		else if( resultCode == ServerError.ERROR_ALREADY_REQUESTED )
		{
			iMessageLabel.text = userName + "さんは\nすでにラーとも申請を送ったか受け取ってるよ！";
		}
		else if( resultCode == ServerError.ERROR_MAX_FRIENDS_OWN )
		{
			iMessageLabel.text = "もうラーともが上限だよ！";
		}
		else if( resultCode == ServerError.ERROR_MAX_FRIENDS )
		{
			iMessageLabel.text = "相手のラーともが上限みたい";
		}

		UserThumbnail.Instance.Show(friendRId, base.transform.Find("Avatar").gameObject, null);
	}

	public void SetData(int friendCount)
	{
		UILabel iMessageLabel = base.transform.Find("Message").gameObject.GetComponent<UILabel>();

		iMessageLabel.text = friendCount + "人に\nラーとも申請を送ったよ！";
		// Adds this batch to the search dialog's running count of sent requests.
		RamenFriendSearchDialog.Instance.requestFriendCount += friendCount;
		base.transform.Find("Avatar").gameObject.SetActive(false);
		base.transform.Find("AvatarLine").gameObject.SetActive(false);
		base.transform.Find("Message").localPosition += new UnityEngine.Vector3(0, 30);
	}
}
