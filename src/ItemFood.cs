using System;

/// <summary>
/// Shared base for noodles, soup recipes, soups and toppings. Taste stats have protected setters,
/// so only subclass constructors fill them; any stat a constructor skips stays 0.
/// </summary>
[System.Serializable]
public class ItemFood : ItemBaseItem
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ItemFood"/> class.
    /// </summary>
    public ItemFood()
    {

    }
	//------ propaties -------
    #region Food Propaties

    /// <summary>
    /// Gets the meat.
    /// </summary>
    /// <value>The meat.</value>
    public int Meat
    {
        get;
        protected set;
    }

    /// <summary>
    /// Gets the seafood.
    /// </summary>
    /// <value>The seafood.</value>
    public int Seafood
    {
        get;
        protected set;
    }

    /// <summary>
    /// Gets the vegetable.
    /// </summary>
    /// <value>The vegetable.</value>
    public int Vegetable
    {
        get;
        protected set;
    }

    /// <summary>
    /// Gets the fat.
    /// </summary>
    /// <value>The fat.</value>
    public int Fat
    {
        get;
        protected set;
    }

    /// <summary>
    /// Gets the rich.
    /// </summary>
    /// <value>The rich.</value>
    public int Rich
    {
        get;
        protected set;
    }

    /// <summary>
    /// Gets the punchi.
    /// </summary>
    /// <value>The punchi.</value>
    public int Punchi
    {
        get;
        protected set;
    }

    /// <summary>
    /// Gets the umasa.
    /// </summary>
    /// <value>The umasa.</value>
    public int Umasa
    {
        get
        {
            // Derived, not stored: only the three ingredient stats count and Fat, Rich and Punchi
            // do not. Example: Meat 3 + Seafood 2 + Vegetable 5 gives 10.
            return Meat + Seafood + Vegetable;
        }
    }

	/// <summary>
	/// Gets a value indicating whether this <see cref="ItemFood"/> is combinable.
	/// </summary>
	/// <value><c>true</c> if is combinable; otherwise, <c>false</c>.</value>
    public bool IsCombinable
    {
        get;
        protected set;
    }
	/// <summary>
	/// Gets the dict number.
	/// </summary>
	/// <value>The dict number.</value>
    public int DictNo
    {
        get;
        protected set;
    }
    /// <summary>
    /// 読み仮名.
    /// </summary>
    /// <value>The name of the item kana.</value>
    public string ItemKana
    {
        get;
        protected set;
    }

    #endregion
    //------ override -------
    #region Overrides
    /// <summary>
    /// Gets the URL.
    /// </summary>
    /// <value>The URL.</value>
    public override string URL
    {
        get
        {
            // Built on first read and cached, so ItemCategory and Id must be set before then.
            // Changing them later does not rebuild the address.
            if (string.IsNullOrEmpty(_url))
            {
                string URLbase = "imagedata/item/" + this.ItemCategory + "/";
                // The folder path is repeated with "/" turned into "_" as a file prefix. Example:
                // category "3" and Id 12 give ResURL + "imagedata/item/3/imagedata_item_3_12".
                _url = URLs.ResURL + URLbase + URLbase.Replace("/", "_") + this.Id;
                // The ".android" suffix is always added, whatever platform runs the game.
                _url += ".android";
                _url += ".unity3d";
            }
            return _url;
        }
    }

    /// <summary>
    /// Gets the icon URL.
    /// </summary>
    /// <value>The icon URL.</value>
    public override string IconURL
    {
        get
        {
            if (string.IsNullOrEmpty(_iconURL))
            {
                string URLbase = "imagedata/icon/item/" + this.ItemCategory + "/";
                // Example: category "3" and Id 12 give ResURL + "imagedata/icon/item/3/12.png".
                _iconURL = URLs.ResURL + URLbase + this.Id + ".png";
            }
            return _iconURL;
        }
    }

    /// <summary>
    /// Returns the string.
    /// </summary>
    /// <returns>The string.</returns>
    public string toString()
    {
        // Lowercase name, so this does not override ToString; it only forwards to the base result.
        return base.ToString();
    }

    #endregion
}
