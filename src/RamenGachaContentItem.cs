/*
 * Renders one gacha content cell from the skeleton in skeltonref. disp first clears state left by
 * an earlier bind, since grid views are reused. It then fills the name, taste points, type icon,
 * rarity star and an async thumbnail from whichever item reference is set. OnAssetLoaded hides the
 * placeholder once the texture arrives.
 */
using UnityEngine;

public class RamenGachaContentItem : MonoBehaviour
{
	public RamenShopTypeIcon typeIcon;
	public UILabel labelItemName;
	public UISprite itemBase;
	
	public GameObject thumbnailBase;
	public GameObject thumbnailAttachTarget;
	public GameObject keptObject;
	
	public UILabel labelUmasaPoint;
	public GameObject umasaPointBase;
	
	public RamenGachaContentItemSkelton skeltonref;
	
	public bool selectable = true;
	
	/// <summary>
	/// -999 marks no load in progress.
	/// </summary>
	public int loadID = -999; 
	
	public GameObject[] RareRankStars;
	public float RareRankStarWidth = 24.0f;
	public float RareRankStarOffsetX = 5.0f;
	public float RareRankStarOffsetY = -190.0f;
	
	public UIPanel laborZokuseiPanel;
	public UISprite zokuseiSprite;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Branches on the first non-null reference in the order topping, noodle, soup recipe, finished
	/// soup, labor, avatar parts, shop template rights; with none set, only the reset and the icon
	/// enabling happen.
	/// </summary>
	public void disp()
	{
		selectable = true;
		// Resetting first matters for pooled views: the placeholder is shown again and the labor
		// attribute panel is hidden, so a previous labor cell's panel does not leak into this one.
		resetThumbnail();
		// Taste points stay hidden unless a food branch below calls dispUmasa, so labor, avatar
		// and rights cells show none.
		resetCounter();
		
		typeIcon.gameObject.GetComponent<UISprite>().enabled = true;
		if( skeltonref.itemToppingDataRef != null)
		{
			dispName(skeltonref.itemToppingDataRef.ItemName);
			dispUmasa(skeltonref.itemToppingDataRef.Umasa);
			// int.Parse throws if ItemSubCategory is not a whole number.
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.TOPPING,int.Parse(skeltonref.itemToppingDataRef.ItemSubCategory),false);
			TextureLoader.LoadTexture ( thumbnailAttachTarget, skeltonref.itemToppingDataRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded) );
			
			dispRareRankStar(skeltonref.itemToppingDataRef.RareRank);
		}
		else if( skeltonref.itemNoodleDataRef != null)
		{
			dispName(skeltonref.itemNoodleDataRef.ItemName);
			dispUmasa(skeltonref.itemNoodleDataRef.Umasa);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.NOODLE,int.Parse(skeltonref.itemNoodleDataRef.ItemSubCategory),false);
			TextureLoader.LoadTexture ( thumbnailAttachTarget, skeltonref.itemNoodleDataRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded) );
			
			dispRareRankStar(skeltonref.itemNoodleDataRef.RareRank);
		}
		else if( skeltonref.itemSoupRecepiDataRef != null)
		{
			dispName(skeltonref.itemSoupRecepiDataRef.ItemName);
			dispUmasa(skeltonref.itemSoupRecepiDataRef.Umasa);
			// Soup types pass true as the last icon flag; other types pass false.
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.SOUPRECIPE,int.Parse(skeltonref.itemSoupRecepiDataRef.ItemSubCategory),true);
			TextureLoader.LoadTexture ( thumbnailAttachTarget, skeltonref.itemSoupRecepiDataRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded) );
			
			dispRareRankStar(skeltonref.itemSoupRecepiDataRef.RareRank);
		}
		else if( skeltonref.itemSoupKanseiDataRef != null)
		{
			dispName(skeltonref.itemSoupKanseiDataRef.ItemName);
			dispUmasa(skeltonref.itemSoupKanseiDataRef.Umasa);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.SOUP,int.Parse(skeltonref.itemSoupKanseiDataRef.ItemSubCategory),true);
			TextureLoader.LoadTexture ( thumbnailAttachTarget, skeltonref.itemSoupKanseiDataRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded) );
			
			dispRareRankStar(skeltonref.itemSoupKanseiDataRef.RareRank);
		}
		else if( skeltonref.itemLaborRef != null)
		{
			laborZokuseiPanel.gameObject.SetActive(true);
			// The sprite name is the prefix plus the attribute value, e.g. attribute 2 gives
			// kyo_attribute_s2.
			string labor = "kyo_attribute_s" + skeltonref.itemLaborRef.LaborAbility.Attribute;
			zokuseiSprite.spriteName = labor;
			dispName(skeltonref.itemLaborRef.ItemName);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.PARTTIMER,0,false);
			TextureLoader.LoadTexture ( thumbnailAttachTarget, skeltonref.itemLaborRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded) );
			
			dispRareRankStar(skeltonref.itemLaborRef.RareRank);
		}
		else if( skeltonref.itemAvatarPartsRef != null)
		{
			dispName(skeltonref.itemAvatarPartsRef.ItemName);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.AVATARPARTS,0,false);
			TextureLoader.LoadTexture ( thumbnailAttachTarget, skeltonref.itemAvatarPartsRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded) );
			
			dispRareRankStar(skeltonref.itemAvatarPartsRef.RareRank);
		}
		else if( skeltonref.itemShopTemplateRightsRef != null)
		{
			dispName(skeltonref.itemShopTemplateRightsRef.ItemName);
			typeIcon.dispIcon(ItemStatus.ITEMTYPE.RIGHTS,0,false);
			TextureLoader.LoadTexture ( thumbnailAttachTarget, skeltonref.itemShopTemplateRightsRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded) );
			
			dispRareRankStar(skeltonref.itemShopTemplateRightsRef.RareRank);
		}
	}
	
	void OnDestroy()
	{
		cancelSpriteLaod();
	}
	
	void resetThumbnail()
	{
		thumbnailBase.SetActive(true);
		cancelSpriteLaod();
		laborZokuseiPanel.gameObject.SetActive(false);
	}
	
	void cancelSpriteLaod()
	{
		if(loadID != -999){
			loadID = -999;
		}
	}
	
	/// <summary>
	/// Called by TextureLoader when the thumbnail finishes; on failure the placeholder stays
	/// visible.
	/// </summary>
	public void OnAssetLoaded(bool success , Object obj)
	{
		if(!success)
			return;
		
		keptObject = obj as GameObject;
		
		try{
			// Any exception from hiding the placeholder is swallowed.
			thumbnailBase.SetActive(false);
		}catch{}
	}
	
	void dispLimitLevel(int n)
	{
		
	}
	
	void dispName(string str)
	{
		labelItemName.text = str;
		RamenLabelUtils.setLabelOfItemName2lines(labelItemName, str, 23);
	}
	
	/// <summary>
	/// Shows the point label and its base, which resetCounter hid, and displays n clamped to at
	/// least 0.
	/// </summary>
	void dispUmasa(int n)
	{
		labelUmasaPoint.gameObject.SetActive(true);
		umasaPointBase.SetActive(true);
		if (n < 0)
			n = 0;
		
		RamenLabelUtils.setLabelOfUmasaPoint(labelUmasaPoint,n);
	}
	
	void dispHaveCount(int n)
	{
		
	}
	
	void resetCounter()
	{
		labelUmasaPoint.gameObject.SetActive(false);
		umasaPointBase.SetActive(false);
	}
	
	/// <summary>
	/// Only the first star object is used; ranks 1 to 7 pick a sprite such as kyo_icon_rare3 for
	/// rank 3, and anything else hides the star.
	/// </summary>
	public void dispRareRankStar(int n)
	{
		if( n < 1 || n > 7){
			RareRankStars[0].SetActive(false);
			return;
		}
		
		RareRankStars[0].SetActive(true);
		UISprite sprite = RareRankStars[0].GetComponent<UISprite>();
		
		// Without a UISprite the star stays active but keeps its old sprite.
		if(sprite == null)
			return;
		
		sprite.spriteName = "kyo_icon_rare"+n;
		
	}
	
	void dispPrice(ItemStatus.CURRENCY_TYPE cur,int n)
	{
		
	}
	
	void hidePrice()
	{
		
	}
	
	void dispAlreadyHave(bool b)
	{
		
	}
}
