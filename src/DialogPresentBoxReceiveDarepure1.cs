/*
 * Shows a received item in a dialog. disp puts the sender's nickname and three configured strings
 * into a three-line message. For category "2" (noodle) or "4" (topping), it looks up the item,
 * sets the name-and-count label and starts an asynchronous thumbnail load. OnAssetLoaded hides the
 * placeholder base once the load succeeds. Yes hands control to the present box dialog's
 * chaallengeOrei, and No hides the dialog with result "OK".
 */
using System;
using System.Collections;
using UnityEngine;

public class DialogPresentBoxReceiveDarepure1 : MonoBehaviour
{
	public UILabel labelMessage;

	public UILabel labelThumbnailItemName;

	public GameObject thumbnailAttachTarget;

	public GameObject thumbnailBase;

	public string msgSankara;

	public string msgPostFix1;

	public string msgPostFix2;

	public DialogPresentBoxReceiveDarepure1()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void buttonClickedYes()
	{
		RamenPresentBoxDialog.instance.chaallengeOrei();
	}

	public void buttonClickedNo()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("result", "OK");
		DialogManager.Instance.Hide(this, hashtable);
	}

	public void disp(RamenPresentBoxNewItemSkelton oneSkeltonofBottleItem)
	{
		// For example, nickname "Taro" gives "Taro" + msgSankara, a newline, msgPostFix1, a
		// newline, then msgPostFix2.
		string text = oneSkeltonofBottleItem.ABItemRef.FromNickName + this.msgSankara + "\n";
		text = text + this.msgPostFix1 + "\n" + this.msgPostFix2;
		this.labelMessage.text = text;
		// Any other category leaves the item name label and thumbnail as they were, showing only
		// the message.
		if (oneSkeltonofBottleItem.ABItemRef.CategoryId == "2")
		{
			// The lookup result is used without a null check, so an item id missing from the
			// master data throws here.
			ItemNoodle itemInDictionary = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>("2", oneSkeltonofBottleItem.ABItemRef.ItemId);
			RamenLabelUtils.setLabelOfDarepure(this.labelThumbnailItemName, itemInDictionary.ItemName, oneSkeltonofBottleItem.ABItemRef.Count);
			TextureLoader.LoadTexture(this.thumbnailAttachTarget, itemInDictionary.IconURL, new TextureLoader.OnTextrueLoadedDelegate(this.OnAssetLoaded), 1, true);
		}
		else if (oneSkeltonofBottleItem.ABItemRef.CategoryId == "4")
		{
			ItemTopping itemInDictionary2 = StatusAccessor.Status.GetItemInDictionary<ItemTopping>("4", oneSkeltonofBottleItem.ABItemRef.ItemId);
			RamenLabelUtils.setLabelOfDarepure(this.labelThumbnailItemName, itemInDictionary2.ItemName, oneSkeltonofBottleItem.ABItemRef.Count);
			TextureLoader.LoadTexture(this.thumbnailAttachTarget, itemInDictionary2.IconURL, new TextureLoader.OnTextrueLoadedDelegate(this.OnAssetLoaded), 1, true);
		}
	}

	public void OnAssetLoaded(bool success, UnityEngine.Object obj)
	{
		if (!success)
		{
			return;
		}
		// On a failed load the placeholder base stays visible.
		this.thumbnailBase.SetActive(false);
	}
}
