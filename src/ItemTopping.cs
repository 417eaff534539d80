/*
 * Turns one topping master record into a food item by copying its identity, taste, price and shop
 * fields into the properties inherited from ItemFood. The user's own copy of the topping is looked
 * up on first read of UserItem and cached.
 */
using System;

[System.Serializable]
public class ItemTopping : ItemFood
{
    public const string ToppingTypeNiku  = "1"; // 肉
    public const string ToppingTypeGyokai= "2"; // 魚介
    public const string ToppingTypeYasai = "3"; // 野菜
    public const string ToppingTypeYakumi= "4"; // 薬味
    public const string ToppingTypeSpice = "5"; // スパイス
    public const string ToppingTypeEtc   = "6"; // その他

	/// <summary>
	/// Initializes a new instance of the <see cref="ItemTopping"/> class.
	/// </summary>
	/// <param name="item">Item.</param>
    public ItemTopping(APIMasterspGetToppingMaster.ToppingItem item) : base()
    {
        // ItemCategory takes TypeId and ItemSubCategory takes CategoryId; ItemFood builds the URL
        // and IconURL folders from ItemCategory.
        this.ItemId = item.ItemId;
        this.ItemCategory = item.TypeId;
        this.ItemSubCategory = item.CategoryId;
        this.ItemName = item.ItemName;
        this.Description = item.Description;
        this.Rarity = item.Rarity;

        // ItemFood's Umasa sums only Meat, Seafood and Vegetable, so 5 + 3 + 2 gives 10; Fat, Rich
        // and Punchi are not added. The master's Punch field lands in Punchi.
        this.Vegetable = item.Vegetable;
        this.Seafood = item.Seafood;
        this.Meat = item.Meat;
        this.Fat = item.Fat;
        this.Rich = item.Rich;
        this.Punchi = item.Punch;

        // Unlike ItemNoodle, a topping also copies SalePrice and IsSale.
        this.SellPrice = item.SellPrice;
        this.SalePrice = item.SalePrice;
        this.IsSale = item.IsSale;
        this.Currency = item.PriceType;
        this.PriceGold = item.GoldPrice;
        this.PriceCoin = item.CoinPrice;
        this.AddPrice = item.AddPrice;
        this.LimitLevel = item.Level;
        this.PresentLevel = item.PresentLevel;
        this.PresentFlag = item.PresentFlag;
        this.ShopFlag = item.ShopFlag;

        this.IsCombinable = item.IsSynthIn;
        this.DictNo = item.DictNo;
        this.ItemKana = item.ItemKana;
        this.PublishDate = item.PublishDate;
    }
    //------ propaties -------
    #region Propaties

    /// <summary>
    /// Gets the add price.
    /// </summary>
    /// <value>The add price.</value>
    public int AddPrice
    {
        get;
        protected set;
    }

    #endregion
    //------ override -------
    #region override

    /// <summary>
    /// Gets the user item.
    /// </summary>
    /// <value>The user item.</value>
    public override UserItem UserItem
    {
        get
        {
            // A null lookup result is not cached, so the next read looks it up again.
            if (_userItem == null)
            {
                _userItem = GetUserItem<UserItemTopping>();
            }
            return _userItem;
        }
    }

    #endregion
}
