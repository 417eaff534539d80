using UnityEngine;

/// <summary>
/// Asks for confirmation before a held item goes in a bottle to someone at random. The inventory
/// closes this dialog when the server answers.
/// </summary>
public class DialogPresentSentSomeone : BasicItemUtils
{
	public RamenInventoryRoot ramenInventory;
	public UILabel countLabel;
	public UILabel ItemNameLabel;
	public GameObject spriteWindow;
	public string itemType = null;
	public string itemId = null;
	public RamenShopTypeIcon typeIcon;

	public void countSet()
	{
		countLabel.text = "x" + Count;
	}

	public void dispItemName(string s)
	{
		RamenLabelUtils.setLabelOfItemNameGlobalDialog1lines(ItemNameLabel, s, 24);
	}

	void OnYesClick()
	{
		APIBottleDisposeBottle.Exec(ramenInventory, itemType, itemId, Count);
	}

	void OnCloseClick()
	{
		ramenInventory.isNowOpenDialog = false;
		DialogManager.Instance.Hide(this, null);
	}
}
