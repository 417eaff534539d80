using System;

/// <summary>
/// No constructor here fills stats, so they stay 0. SoupType and SoupRecipeID have public setters.
/// </summary>
[System.Serializable]
public class ItemSoup : ItemFood
{

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemSoup"/> class.
    /// </summary>
    public ItemSoup(): base()
    {

    }
	//------ propaties -------
    #region Propaties

	/// <summary>
	/// Gets or sets the type of the soup.
	/// </summary>
	/// <value>The type of the soup.</value>
    public string SoupType
    {
        get;
        set;
    }

	/// <summary>
	/// Gets or sets the soup recipe ID.
	/// </summary>
	/// <value>The soup recipe ID.</value>
    public string SoupRecipeID
    {
        get;
        set;
    }

    #endregion
}
