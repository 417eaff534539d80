using System;

[System.Serializable]
public class ItemSoupRecipe : ItemFood
{
    /// <summary>
    /// Recipe type codes are strings, not numbers.
    /// </summary>
    public const string SoupRecipeTypeShoyu   = "1";
    public const string SoupRecipeTypeTonkotsu= "2";
    public const string SoupRecipeTypeMiso    = "3";
    public const string SoupRecipeTypeSio     = "4";
    public const string SoupRecipeTypeGyokai  = "5";
    public const string SoupRecipeTypeSpecial = "6";
    
	/// <summary>
	/// Initializes a new instance of the <see cref="ItemSoupRecipe"/> class.
	/// </summary>
	/// <param name="item">Item.</param>
    public ItemSoupRecipe(APIMasterspGetSouprecipeMaster.ListItem item)
    {
        this.ItemId       = item.ItemId;
        this.ItemCategory = item.TypeId;
        this.ItemSubCategory= item.CategoryId;
        this.ItemName     = item.ItemName;
        this.Description  = item.Description;
        this.Rarity       = item.Rarity;
        // Copied from the master field of the same spelling.
        this.Duranility   = item.Duranility;

        this.Vegetable    = item.Vegetable;
        this.Seafood      = item.Seafood;
        this.Meat         = item.Meat;
        this.Fat          = item.Fat;
        this.Rich         = item.Rich;
        // The master field Punch maps to Punchi.
        this.Punchi       = item.Punch;

        // Master names change here: Stock becomes MakeCount, Cost becomes MakeCost, CreateTime
        // becomes MakeTime.
        this.MakeCount    = item.Stock;
        this.MakeCost     = item.Cost;
        this.MakeTime     = item.CreateTime;

        this.SellPrice    = item.SellPrice;
        this.Currency     = item.PriceType;
        this.PriceGold    = item.GoldPrice;
        this.PriceCoin    = item.CoinPrice;
        this.LimitLevel   = item.Level;
        this.PresentLevel = item.PresentLevel;
        this.PresentFlag  = item.PresentFlag;
		this.PublishDate   = item.PublishDate;

        this.IsCombinable = item.IsSynthIn;

        this.DictNo       = item.DictNo;
        this.ItemKana     = item.ItemKana;
    }
    //------ propaties -------
    #region Propaties

    /// <summary>
    /// Gets the create time.
    /// </summary>
    /// <value>The create time.</value>
    public long MakeTime
    {
        // A long holding CreateTime unchanged, with no unit conversion.
        get;
        protected set;
    }

    /// <summary>
    /// Gets the cost.
    /// </summary>
    /// <value>The cost.</value>
    public int MakeCost
    {
        get;
        protected set;
    }

    /// <summary>
    /// Gets the count.
    /// </summary>
    /// <value>The count.</value>
    public int MakeCount
    {
        get;
        protected set;
    }

    /// <summary>
    /// Gets the duranility.
    /// </summary>
    /// <value>The duranility.</value>
    public int Duranility
    {
        get;
        protected set;
    }

    #endregion
    #region override
    /// <summary>
    /// Gets the user item.
    /// </summary>
    /// <value>The user item.</value>
    public override UserItem UserItem
    {
        get {
            if (_userItem == null) {
                // Cached after the first non-null result. A null result is looked up again on the
                // next read.
                _userItem = GetUserItem<UserItemSoupRecipe>();
            }
            return _userItem;
        }
    }
    #endregion
}
