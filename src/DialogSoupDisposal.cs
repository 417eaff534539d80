/*
 * Asks whether to discard the soup in a SoupCell's slot. Init shows its trimmed name and recipe
 * icon, and a successful APISoupSoupDelete replaces the slot before the dialog hides.
 */
using UnityEngine;

public class DialogSoupDisposal : BasicItemUtils, APIBase.IAPIBaseEventHandler
{
	public SoupCell cell;
	public UILabel name;
	public GameObject spriteWindow;

	public override void Init() {
		base.Init();

		name.text = SGUtils.GetTrimmingText(cell.Soup.ItemName, 24, "…");

		// load image
		ItemSoupRecipe itemSoup = StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>("1", cell.Soup.ItemId);

		TextureLoader.LoadTexture (spriteWindow.transform, itemSoup.IconURL);
		NetLog.Log.d("erl " + itemSoup.IconURL);
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APISoupSoupDelete) {
			if (iSuccess) {
				Disabler.Hide();

				// The same fresh SlotItemSoup goes into the status slot list and into the cell, so
				// both hold the replacement object.
				SlotItemSoup slotItemSoup = new SlotItemSoup(cell.SlotNo);
				StatusAccessor.Status.MyStatus.SoupSlot.SetSoup(cell.SlotNo, slotItemSoup);
				cell.Soup = slotItemSoup;
				Hide(true);
			}
		}
	}

	public void DumpClicked()
	{
		// Disabler blocks input until the handler answers; only a successful delete hides it here.
		APISoupSoupDelete.Exec(this, StatusAccessor.Status.MyStatus.ShopID, cell.SlotNo);
		Disabler.Show(true, true);
	}

	public void CloseClicked()
	{
		Hide(true);
	}
}
