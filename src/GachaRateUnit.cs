/*
 * Shows one row of a gacha probability table: the item name looked up from master data by type and
 * item id, the count, and the rate with a percent sign.
 */
using UnityEngine;

public class GachaRateUnit : MonoBehaviour
{
    public UILabel nameLabel;

    public UILabel numLabel;

    public UILabel rateLabel;

    public void Initialize(APIGacha2GetGachaContent.GachaItemProbability item)
    {
        string itemName = GetItemName(item.TypeId, item.ItemId);
        // Names longer than the limit of 30 are cut, and the "…" argument is passed to the helper
        // for the cut text.
        itemName = SGUtils.GetTrimmingText(itemName, 30, "…");
        nameLabel.text = itemName;
        numLabel.text = item.Num.ToString();
        rateLabel.text = item.Probability + "%";
    }

    private void Update()
    {
        var position = base.transform.localPosition;
        // Pins the row's depth to 0 on every frame. For example, a row placed at z = -20 is moved
        // back to z = 0 on the next Update.
        if (position.z != 0)
        {
            base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, 0);
        }
    }

    public string GetItemName(string type, string itemid)
    {
        string text = string.Empty;
        ItemShopTemplateRights itemShopTemplateRights;
        switch (type)
        {
            // Types 1 and 3 both read from the soup recipe table under type "1". A type not listed
            // returns the empty string.
            case "1":
            case "3":
                text = StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>("1", itemid).ItemName;
                break;

            case "4":
                text = StatusAccessor.Status.Master.GetItem<ItemTopping>("4", itemid).ItemName;
                break;

            case "2":
                text = StatusAccessor.Status.Master.GetItem<ItemNoodle>("2", itemid).ItemName;
                break;

            case "6":
                text = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", itemid).ItemName;
                break;

            case "7":
                text = StatusAccessor.Status.Master.GetItem<ItemAvatar>("7", itemid).ItemName;
                break;

            case "8":
                // Type 8 searches the shop template rights list by item id, and yields an empty
                // name when nothing matches.
                itemShopTemplateRights = StatusAccessor.Status.Master.ShopTemplateRightsList.Find((ItemShopTemplateRights item) => { return item.ItemId == itemid; });
                text = itemShopTemplateRights != null ? itemShopTemplateRights.ItemName : string.Empty;
                break;
        }
        return text;
    }
}
