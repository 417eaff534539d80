using System.Collections;
using UnityEngine;

/// <summary>
/// The soup screen. The slot comes with the packet, or from a tap on an empty soup cell; a recipe
/// picked from the list opens DialogSoupInfo, to start the soup in that slot when the player holds
/// the recipe, or else to buy it. A slot that isn't empty gives way to the first empty one; with none
/// empty the dialog only shows the recipe. After a start the soup slots are read again and the screen goes
/// back to Main.
/// </summary>
public class MakeSoupSceneController : SceneController, APIBase.IAPIBaseEventHandler
{
	public UISoupSlot soupSlot;
	public GameObject soupInfoPrefab;

	private int slotNo_;

	protected override string GetSoundName()
	{
		return "bgm01_base_rough";
	}

	public override void OnShowScene(RamenPacket packet)
	{
		slotNo_ = packet.GetIntValue(RamenPacket.KEY_SOUP_SLOT_NO_INT, 0);
		if (soupSlot != null)
		{
			soupSlot.onSelectSlotDelegate = OnSelected;
		}
	}

	public void OnSelected(int slotNo)
	{
		slotNo_ = slotNo;
	}

	/// <summary>
	/// Called by a row of the recipe list.
	/// </summary>
	public void OnSelectRecipe(string recipeId)
	{
		GameObject dialog = Instantiate(soupInfoPrefab) as GameObject;
		DialogSoupInfo soupInfo = dialog.GetComponent<DialogSoupInfo>();
		if (StatusAccessor.Status.MyStatus.ItemList.GetItemCount("1", recipeId) > 0)
		{
			SoupSlot slots = StatusAccessor.Status.MyStatus.SoupSlot;
			SlotItemSoup soup = slots.GetSoup(slotNo_);
			if (slotNo_ < 1 || (soup != null && !soup.IsEmpty))
			{
				slotNo_ = slots.GetEmptySlot();
			}
			soupInfo.SetCreateInfo(slotNo_, recipeId);
			soupInfo.Mode = slotNo_ > 0 ? DialogSoupInfo.DIALOG_MODE_CREATE : DialogSoupInfo.DIALOG_MODE_INFO;
		}
		else
		{
			soupInfo.SetItem("1", recipeId);
			soupInfo.SetBuyInfo(recipeId);
			soupInfo.Mode = DialogSoupInfo.DIALOG_MODE_BUY;
		}
		DialogManager.Instance.Show(dialog, OnSoupInfoHidden);
	}

	private void OnSoupInfoHidden(Component sender, Hashtable data)
	{
		if (!BasicItemUtils.isSuccess(data))
		{
			return;
		}
		DialogSoupInfo soupInfo = BasicItemUtils.getDialog(data) as DialogSoupInfo;
		if (soupInfo.Mode == DialogSoupInfo.DIALOG_MODE_CREATE)
		{
			APISoupUserSoup.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
		}
		else
		{
			StatusAccessor.Status.MyStatus.Gold -= soupInfo.Cost;
			Mission.Instance.PaidGold(soupInfo.Cost);
			Mission.Instance.BoughtFood(soupInfo.SoupRecipeId, true);
			StatusAccessor.Status.MyStatus.GotItem("1", soupInfo.SoupRecipeId);
		}
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		Disabler.Hide();
		if (!iSuccess)
		{
			return;
		}
		StatusAccessor.Status.MyStatus.SoupSlot.SetUpItems();
		RemoveSelf();
	}
}
