/*
 * Holds the data for a received present. RamenPresentBoxNewItemSkelton wraps a
 * RamenPresentBoxAbstractItem, whose fields are copied from master item data looked up by type id
 * and item id. initWithReceiveBottle reads the static APIBottleReceiveItem and handles only
 * noodles ("2") and toppings ("4"). initWithReceiveUserPresent handles types 1, 2, 3, 4, 6, 7 and
 * 8 from the given present item. Each branch copies category, sub-category, id, name and icon URL,
 * and neither method sets Count, IsFirst or the sender fields.
 */
using UnityEngine;

public class RamenPresentBoxNewItemSkelton
{
	/// <summary>
	/// The receive dialogs read sender nickname, RID, category, item id and count through this
	/// without a null check, so it must be set before their disp runs.
	/// </summary>
	public RamenPresentBoxAbstractItem ABItemRef;

	public RamenPresentBoxNewItemSkelton()
	{
	}
}

public class RamenPresentBoxAbstractItem
{
	public string CategoryId;

	public string SubCategoryId;

	public string ItemId;

	/// <summary>
	/// Neither init method sets this; the receive dialogs display it alongside the item name.
	/// </summary>
	public int Count;

	public bool IsFirst;

	public string ItemName;

	public string FromNickName;

	public string FromUserID;

	public string FromRID;

	public string IconURL;

	public RamenPresentBoxAbstractItem()
	{
	}

	/// <summary>
	/// An unknown TypeId returns with every field left unchanged.
	/// </summary>
	public void initWithReceiveBottle()
	{
		string typeId = APIBottleReceiveItem.TypeId;
		switch (typeId)
		{
		case "2":
		{
			ItemNoodle itemInDictionary = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>("2", APIBottleReceiveItem.ItemId);
			// warningForGetNull does nothing; a missing item leaves every field null.
			if (itemInDictionary == null)
			{
				this.warningForGetNull("2", APIBottleReceiveItem.ItemId);
				return;
			}
			this.CategoryId = itemInDictionary.ItemCategory;
			this.SubCategoryId = itemInDictionary.ItemSubCategory;
			this.ItemId = itemInDictionary.ItemId;
			this.ItemName = itemInDictionary.ItemName;
			this.IconURL = itemInDictionary.IconURL;
			return;
		}
		case "4":
		{
			ItemTopping itemInDictionary2 = StatusAccessor.Status.GetItemInDictionary<ItemTopping>("4", APIBottleReceiveItem.ItemId);
			if (itemInDictionary2 == null)
			{
				this.warningForGetNull("4", APIBottleReceiveItem.ItemId);
				return;
			}
			this.CategoryId = itemInDictionary2.ItemCategory;
			this.SubCategoryId = itemInDictionary2.ItemSubCategory;
			this.ItemId = itemInDictionary2.ItemId;
			this.ItemName = itemInDictionary2.ItemName;
			this.IconURL = itemInDictionary2.IconURL;
			return;
		}
		default:
			return;
		}
	}

	/// <summary>
	/// Each branch returns as soon as it has copied its fields, or earlier when the lookup misses.
	/// </summary>
	public void initWithReceiveUserPresent(APIPresentReceiveUserPresents.PresentItem item)
	{
		string typeId = item.TypeId;
		switch (typeId)
		{
		case "1":
		{
			ItemSoupRecipe itemInDictionary = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>("1", item.ItemId);
			if (itemInDictionary == null)
			{
				this.warningForGetNull("1", item.ItemId);
				return;
			}
			this.CategoryId = itemInDictionary.ItemCategory;
			this.SubCategoryId = itemInDictionary.ItemSubCategory;
			this.ItemId = itemInDictionary.ItemId;
			this.ItemName = itemInDictionary.ItemName;
			this.IconURL = itemInDictionary.IconURL;
			return;
		}
		case "2":
		{
			ItemNoodle itemInDictionary2 = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>("2", item.ItemId);
			if (itemInDictionary2 == null)
			{
				this.warningForGetNull("2", item.ItemId);
				return;
			}
			this.CategoryId = itemInDictionary2.ItemCategory;
			this.SubCategoryId = itemInDictionary2.ItemSubCategory;
			this.ItemId = itemInDictionary2.ItemId;
			this.ItemName = itemInDictionary2.ItemName;
			this.IconURL = itemInDictionary2.IconURL;
			return;
		}
		// Type "3" looks up the soup recipe table under category "1", but records CategoryId as
		// "3" instead of the recipe's own category.
		case "3":
		{
			ItemSoupRecipe itemInDictionary3 = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>("1", item.ItemId);
			if (itemInDictionary3 == null)
			{
				// The tag "3(1)" names both the requested type and the table actually searched.
				this.warningForGetNull("3(1)", item.ItemId);
				return;
			}
			this.CategoryId = "3";
			this.SubCategoryId = itemInDictionary3.ItemSubCategory;
			this.ItemId = itemInDictionary3.ItemId;
			this.ItemName = itemInDictionary3.ItemName;
			this.IconURL = itemInDictionary3.IconURL;
			return;
		}
		case "4":
		{
			ItemTopping itemInDictionary4 = StatusAccessor.Status.GetItemInDictionary<ItemTopping>("4", item.ItemId);
			if (itemInDictionary4 == null)
			{
				this.warningForGetNull("4", item.ItemId);
				return;
			}
			this.CategoryId = itemInDictionary4.ItemCategory;
			this.SubCategoryId = itemInDictionary4.ItemSubCategory;
			this.ItemId = itemInDictionary4.ItemId;
			this.ItemName = itemInDictionary4.ItemName;
			this.IconURL = itemInDictionary4.IconURL;
			return;
		}
		case "6":
		{
			ItemLabor itemInDictionary5 = StatusAccessor.Status.GetItemInDictionary<ItemLabor>("6", item.ItemId);
			if (itemInDictionary5 == null)
			{
				this.warningForGetNull("6", item.ItemId);
				return;
			}
			this.CategoryId = itemInDictionary5.ItemCategory;
			this.SubCategoryId = itemInDictionary5.ItemSubCategory;
			this.ItemId = itemInDictionary5.ItemId;
			this.ItemName = itemInDictionary5.ItemName;
			this.IconURL = itemInDictionary5.IconURL;
			return;
		}
		case "7":
		{
			ItemAvatar itemInDictionary6 = StatusAccessor.Status.GetItemInDictionary<ItemAvatar>("7", item.ItemId);
			if (itemInDictionary6 == null)
			{
				this.warningForGetNull("7", item.ItemId);
				return;
			}
			this.CategoryId = itemInDictionary6.ItemCategory;
			this.SubCategoryId = itemInDictionary6.ItemSubCategory;
			this.ItemId = itemInDictionary6.ItemId;
			this.ItemName = itemInDictionary6.ItemName;
			this.IconURL = itemInDictionary6.IconURL;
			return;
		}
		case "8":
		{
			// Found by ItemId in the template rights list; no match leaves every field
			// null.
			ItemShopTemplateRights itemShopTemplateRights = StatusAccessor.Status.Master.ShopTemplateRightsList.Find((ItemShopTemplateRights irights) => {
				// Uses a linear Find, so the first entry with a matching ItemId wins if ids
				// repeat.
				return irights.ItemId == item.ItemId;
			});
			if (itemShopTemplateRights == null)
			{
				this.warningForGetNull("8", item.ItemId);
				return;
			}
			this.CategoryId = itemShopTemplateRights.ItemCategory;
			this.SubCategoryId = itemShopTemplateRights.ItemSubCategory;
			this.ItemId = itemShopTemplateRights.ItemId;
			this.ItemName = itemShopTemplateRights.ItemName;
			this.IconURL = itemShopTemplateRights.IconURL;
			return;
		}
		// Unrecognised type ids, including "5", leave the item untouched.
		default:
			return;
		}
	}

	private void warningForGetNull(string cat, string id)
	{
	}
}
