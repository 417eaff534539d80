/*
 * Click handler for an item cell: in gacha-content usage it passes parentObject to the root's
 * ItemSelected, and in bonus-content usage a click does nothing.
 */
using UnityEngine;

public class RamenGachaContentItemBaseButton : MonoBehaviour
{
	public enum USAGE{
		GACHA_CONTENT, BONUS_CONTENT
	}
	
	public interface IItemSelected
	{
		void ItemSelected(RamenShopShopItem item);
	}
	
	public USAGE usage;
	
	public GameObject parentObject;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	void OnClick()
	{
		switch(usage)
		{
		case USAGE.GACHA_CONTENT:
			RamenGachaContentRoot.instance.ItemSelected(parentObject);
			break;
		case USAGE.BONUS_CONTENT:
			
			break;
		}
	}
	
}
