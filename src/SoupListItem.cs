using UnityEngine;

/// <summary>
/// A row showing a soup: its name, its picture and how many of it the player holds of the most
/// that can be held.
/// </summary>
public class SoupListItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel countLabel;
	public GameObject icon;

	/// <summary>
	/// Clears the row before it is filled.
	/// </summary>
	public void Init()
	{
		if (nameLabel != null)
		{
			nameLabel.text = string.Empty;
		}
		if (countLabel != null)
		{
			countLabel.text = string.Empty;
		}
	}

	public void SetItemData(ItemSoupRecipe soup, int maxItemNum, int maxItemShopNum)
	{
		if (soup == null)
		{
			return;
		}
		if (nameLabel != null)
		{
			nameLabel.text = soup.ItemName;
		}
		if (countLabel != null)
		{
			int count = StatusAccessor.Status.MyStatus.ItemList.GetItemCount("3", soup.ItemId);
			countLabel.text = count + "/" + maxItemNum;
		}
		if (icon != null)
		{
			TextureLoader.LoadTexture(icon.transform, soup.IconURL);
		}
	}
}
