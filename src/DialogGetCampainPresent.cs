/*
 * Present dialog created by Campain, which calls initialize right after showing it. initialize
 * shows the item through ItemGetPanel and puts the campaign message in the description label. It
 * also targets both close buttons at this object, so their clicks reach OnClickCloseButton, which
 * hides the dialog through DialogManager.
 */
using UnityEngine;

public class DialogGetCampainPresent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void initialize (string iCategoryID, string iItemID, int iCount, string iMessage)
	{
		//itemgetpanelの設定
		ItemGetPanel itemGetPanel = SGUtils.FindRecursive (gameObject, "ItemGetPanel").GetComponent<ItemGetPanel>();
		itemGetPanel.SetItemEx (iCategoryID, iItemID, iCount, false, false, false);

		//テキストの設定
		Transform labelTransform = SGUtils.FindRecursive (gameObject, "Label_description").transform;
		UILabel label = labelTransform.GetComponent<UILabel>();
		label.text = iMessage;

		//ボタンのコールバック設定
		gameObject.transform.FindChild ("CloseButton").GetComponent<UIButtonMessage> ().target = gameObject;
		gameObject.transform.FindChild ("btn_close").GetComponent<UIButtonMessage> ().target = gameObject;

		SoundManager.PlaySE("se23");
	}

	void OnClickCloseButton()
	{
		DialogManager.Instance.Hide (this, null);
	}
}
