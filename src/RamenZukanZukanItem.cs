/*
 * Draws one grid cell from its skeltonref. A visible item shows its name, type icon and a
 * thumbnail loaded through TextureLoader; a hidden one shows nameOfLockedItem instead. The grid
 * adapter reuses cells, so each disp first clears the previous thumbnail and restores the icon and
 * placeholder. selectable becomes true only when the item is shown or its thumbnail loads.
 */
using UnityEngine;

public class RamenZukanZukanItem : MonoBehaviour
{
	public RamenShopTypeIcon typeIcon;

    public UISprite thumbnaiForlUndefinedItem;
	public UILabel labelItemName;

    public GameObject thumbnailBase;
    public GameObject thumbnailUndefinedBase;
	public GameObject thumbnailAttachTarget;
	public GameObject keptObject;

    public RamenZukanZukanItemSkelton skeltonref;

    public bool selectable;

    public string nameOfLockedItem;

    public int loadID = -999;

    public int posnum;

	void Start ()
	{
	}
	
	public void disp ()
	{
        selectable = false;
        resetThumbnail();

		// Toppings are shown when HaveCount is 0 or more, and noodles and soup recipes when status
		// is not UNDEFINED. Topping data is checked first, so it wins if a skeleton holds more
		// than one reference.
		if( skeltonref.itemToppingDataRef != null )
        {
            if (skeltonref.itemToppingDataRef.HaveCount >= 0)
            {
                dispName(skeltonref.itemToppingDataRef.ItemName);
                // ItemSubCategory must parse as an integer, or int.Parse throws.
                typeIcon.dispIcon(ItemStatus.ITEMTYPE.TOPPING, int.Parse(skeltonref.itemToppingDataRef.ItemSubCategory), false);
                TextureLoader.LoadTexture(thumbnailAttachTarget, skeltonref.itemToppingDataRef.IconURL, OnAssetLoaded, 1, true);
                selectable = true;
            }
            else
            {
                hideItemDetail();
            }
		}
		else if( skeltonref.itemNoodleDataRef != null )
		{
			if ( skeltonref.status != RamenZukanZukanItemSkelton.Status.UNDEFINED )
            {
				dispName(skeltonref.itemNoodleDataRef.ItemName);
				typeIcon.dispIcon(ItemStatus.ITEMTYPE.NOODLE, int.Parse(skeltonref.itemNoodleDataRef.ItemSubCategory), false);
                TextureLoader.LoadTexture(thumbnailAttachTarget, skeltonref.itemNoodleDataRef.IconURL, OnAssetLoaded, 1, true);
                selectable = true;
			}
            else
            {
                hideItemDetail();
            }
		}
		else if( skeltonref.itemSoupRecepiDataRef != null )
		{
			if ( skeltonref.status != RamenZukanZukanItemSkelton.Status.UNDEFINED )
            {
				dispName(skeltonref.itemSoupRecepiDataRef.ItemName);
				typeIcon.dispIcon(ItemStatus.ITEMTYPE.SOUPRECIPE, int.Parse(skeltonref.itemSoupRecepiDataRef.ItemSubCategory), false);
                TextureLoader.LoadTexture(thumbnailAttachTarget, skeltonref.itemSoupRecepiDataRef.IconURL, OnAssetLoaded, 1, true);
                selectable = true;
			}
            else
            {
                hideItemDetail();
            }
		}
        else
        {
            hideItemDetail();
        }
	}

    /// <summary>
    /// A locked cell shows nameOfLockedItem and hides the type icon; resetThumbnail turns the icon
    /// back on for the next disp.
    /// </summary>
    private void hideItemDetail()
    {
        dispName(nameOfLockedItem);
        typeIcon.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        cancelSpriteLaod();
    }

    private void resetThumbnail()
    {
        SGUtils.DestroyChildren(thumbnailAttachTarget);
        typeIcon.gameObject.SetActive(true);
        // The placeholder base stays visible until OnAssetLoaded hides it after a successful load.
        thumbnailUndefinedBase.SetActive(true);
        cancelSpriteLaod();
    }

    private void cancelSpriteLaod()
    {
        if (loadID != -999)
        {
            loadID = -999;
        }
    }

    public void OnAssetLoaded( bool success, UnityEngine.Object obj )
    {
        // On failure the placeholder stays visible and selectable keeps whatever disp set.
        if( success == false )
        {
            return;
        }
        
        keptObject = obj as GameObject;
        thumbnailUndefinedBase.SetActive(false);
        selectable = true;
    }

	private void dispName( string str )
	{
        RamenLabelUtils.setLabelOfItemName2lines( labelItemName, str, 23 );
	}

	void Update ()
	{
	}
}
