using System;

[System.Serializable]
public class ItemNoodle : ItemFood
{
    /// <summary>
    /// Thickness codes held as strings. The constructor's own comment marks CategoryId as the
    /// thickness.
    /// </summary>
    public const string NoodleTypeThick    = "1"; // 極太
    public const string NoodleTypeNormalThick = "2"; // 太麺
    public const string NoodleTypeSlim     = "3"; // 細麺

	/// <summary>
	/// Initializes a new instance of the <see cref="ItemNoodle"/> class.
	/// </summary>
	/// <param name="item">Item.</param>
    public ItemNoodle(APIMasterspGetNoodleMaster.NoodleItem item):base()
    {
        this.ItemId         = item.ItemId;
        this.ItemCategory   = item.TypeId;
        this.ItemSubCategory= item.CategoryId; // 太さ
        this.ItemName       = item.ItemName;
        this.Description    = item.Description;
        this.Rarity         = item.Rarity;

        // Vegetable is the only taste stat set here, so Umasa equals Vegetable for every noodle.
        this.Vegetable    = item.Vegetable;

        this.SellPrice    = item.SellPrice;
        this.Currency     = item.PriceType;
        this.PriceGold    = item.GoldPrice;
        this.PriceCoin    = item.CoinPrice;
        this.AddPrice     = item.AddPrice;
        this.LimitLevel   = item.Level;
        this.PresentLevel = item.PresentLevel;
        this.PresentFlag  = item.PresentFlag;
        this.ShopFlag     = item.ShopFlag;

        // The master field IsSynthIn decides whether the noodle can be combined.
        this.IsCombinable = item.IsSynthIn;

        this.DictNo       = item.DictNo;
        this.ItemKana     = item.ItemKana;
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
        get {
            // The lookup is cached once found. While it stays null, every read repeats the lookup.
            if (_userItem == null) {
                _userItem = GetUserItem<UserItemNoodle>();
            }
            return _userItem;
        }
    }

    #endregion
}
