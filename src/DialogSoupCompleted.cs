/*
 * Shows the soup-completed dialog. Show loads the prefab, fills its SoupListItem with the recipe
 * and the server item limits, picks a message from the player's stock of that soup, and registers
 * the dialog with DialogManager. The button closes it and reports to V2Tutorial.
 */
using UnityEngine;

[RequireComponent(typeof(BaseDialog))]
public class DialogSoupCompleted : MonoBehaviour
{
	public SoupListItem soupListItem;
	public UILabel labelInformation;

	public static GameObject Show(ItemSoupRecipe soup)
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogSoupCompleted")) as GameObject;
		
		if (dialog != null) {
			DialogSoupCompleted includes = dialog.GetComponent<DialogSoupCompleted>();
			SoupListItem soupListItem = includes.soupListItem;
			
			soupListItem.Init();
			
			int max_item_num = StatusAccessor.Status.ServerStatus.GetInt("max_item_num", 0);
			int max_item_shop_num = StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0);
			
			soupListItem.SetItemData(soup, max_item_num, max_item_shop_num);

			UserItemSoup soupListItemInStock = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoup>("3", soup.ItemId);
			
			if (soupListItemInStock != null) {
				// A missing max_item_shop_num reads as 0, so any found stock fails this check and
				// takes the second message. A soup absent from the item list shows the error text
				// instead.
				if (soupListItemInStock.HasCount < max_item_shop_num) {
						includes.labelInformation.text = "もちものに入れておいたよ。\nラーメンスロットが空いたら\nラーメンを作ってみよう！";
				} else {
						includes.labelInformation.text = "もちものにいれておいたよ。\nラーメンを作るには、麺が足りないわね。\nショップに行って麺を買おう！";
				}
			} else {
				includes.labelInformation.text = "エラー";
			}

			DialogManager.Instance.Show(null, dialog);
		}
		
		return dialog;
	}

	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this, null);
		V2Tutorial.Act ("action_close_dialog_soup_completed");
	}
}
