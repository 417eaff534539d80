/*
 * Shows the result dialog for a bonus (omake) item. The item comes either from a gacha2 draw's
 * bonus item or from an APIBonusGetBonus bonus item, chosen by the two should-use flags. Start
 * calls LayoutDialog, which fills the item panel and description, sets the follow-up buttons and
 * the back-button value, and then picks the title, base and kira objects. All fields and flags
 * must be set before Start runs, and dispNextCommand and dispBase can be called again to change
 * the look.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalDialogOmakeGachaComplete : GlobalDialogBase
{
	public enum BASE_MODE {
		NORMAL,
		NORMAL_MAX_GET,
		GOLD_GARLIC,
	};
	
	public enum NEXT_COMMAND {
		CLOSE_ONLY,
		NEXT_GET_ITEM,
		GET_OMAKE,
		ONE_MORE_GACHA,
	};
	public APIGacha2DrawGacha.GachaItem getGacha2GachaItem;
	public APIGacha2DrawGacha.BonusItem getGacha2BonusItem;

	public APIBonusGetBonus.BonusItem getBonusBonusItem;

	public GameObject titleNormalGacha;
	public GameObject titleGoldGarlic;
	
	public GameObject baseNormalGacha;
	public GameObject baseMaxGet;
	public GameObject baseGoldGarlic;
	
	public GameObject kiraMaxGet;
	public GameObject kiraGoldGarlic;
	
	public GameObject btnCloseDialog;
	public GameObject btnNextGetItem;
	public GameObject btnOneMoreGacha;
	public GameObject btnClose;
	
	public GameObject itemGetPanel;
	
	public Boolean shouldUseGacha2;
	public Boolean shouldUseBonus;
	
	public BASE_MODE baseMode = BASE_MODE.NORMAL;

	public NEXT_COMMAND nextCommand = NEXT_COMMAND.CLOSE_ONLY;
	
	public RamenShopTypeIcon typeIcon;
	
	public UILabel labelItemName;
	
	public GameObject panel1SooupRecepi;
	public GlobalDialogRarerankStars panel1RarerankStars;
	public UILabel panel1LabelDescription;
	public UILabel	panel1LabelJikan;
	public UILabel	panel1LabelHaisuu;
	public UILabel	panel1LabelHiyou;
	public UILabel	panel1LabelUmasa;
	public UILabel	panel1LabelUriage;
	public GameObject panel1ThumbnailAttachTarget;
	
	public GameObject panel2Sozai;
	public GlobalDialogRarerankStars panel2RarerankStars;
	public UILabel panel2LabelDescription;
	public UILabel panel2LabelHaveCount;
	public UILabel panel2LabelUmasa;
	public GameObject panel2ThumbnailAttachTarget;
	
	public GameObject panel6Parttimer;
	public UILabel panel6LabelDescription;
	public UILabel panel6LabelNouryoku;
	public UILabel panel6LabelMotenashi;
	public List<UILabel> panel6LabelsSkill;
	public GameObject panel6ThumbnailAttachTarget;
	
	public GameObject panel7AvatarParts;
	public UILabel panel7LabelDescription;
	public GameObject panel7ThumbnailAttachTargetLeft;
	public GameObject panel7ThumbnailAttachTargetRight;
	
	/// <summary>
	/// Works like the plain gacha result but sets the back button to the OMAKE variants. GET_OMAKE
	/// has no case here, so for it every button stays hidden and onBackButton keeps its previous
	/// value.
	/// </summary>
	public void dispNextCommand(NEXT_COMMAND nxtc) {
		
		// hide all command
		btnNextGetItem.SetActive(false);
		btnOneMoreGacha.SetActive(false);
		btnCloseDialog.SetActive(false);
		btnClose.SetActive(false);
		
		switch(nxtc) {
		case NEXT_COMMAND.CLOSE_ONLY:
			btnCloseDialog.SetActive(true);
			btnClose.SetActive(true);
			gameObject.GetComponent<GachaBaseDialog>().onBackButton = GachaBaseDialog.ON_BACK_BUTTON.GACHA_RESULT_CLOSE_OMAKE;
			break;
			
		case NEXT_COMMAND.NEXT_GET_ITEM:
			btnNextGetItem.SetActive(true);
			gameObject.GetComponent<GachaBaseDialog>().onBackButton = GachaBaseDialog.ON_BACK_BUTTON.GACHA_RESULT_NEXT_OMAKE;
			break;
			
		case NEXT_COMMAND.ONE_MORE_GACHA:
			btnOneMoreGacha.SetActive(true);
			btnCloseDialog.SetActive(true);
			gameObject.GetComponent<GachaBaseDialog>().onBackButton = GachaBaseDialog.ON_BACK_BUTTON.GACHA_RESULT_CLOSE_OMAKE;
			break;
			
		}
	}
	
	
	// Use this for initialization
	void Start () {
		
		LayoutDialog();
		
	}
	
	
	public void LayoutDialog()
	{
		// shouldUseGacha2 wins when both flags are set, and with neither flag set the item panel
		// is left untouched. The bonus path has no first-get field, so it passes false.
		if(itemGetPanel != null) {
			if(shouldUseGacha2) {
				itemGetPanel.GetComponent<ItemGetPanel>().SetItemEx(getGacha2BonusItem.BonusTypeId, getGacha2BonusItem.BonusItemId, getGacha2BonusItem.BonusNum, getGacha2BonusItem.IsBonusFirst, true, false);
			}
			else if (shouldUseBonus) {
				itemGetPanel.GetComponent<ItemGetPanel>().SetItemEx(getBonusBonusItem.TypeId, getBonusBonusItem.ItemId, getBonusBonusItem.Num, false, true, false);
			}
		}

		// description
		if(!shouldUseGacha2 && shouldUseBonus) {
			panel1LabelDescription.text = StatusAccessor.Status.Master.GetItemDescription(getBonusBonusItem.TypeId, getBonusBonusItem.ItemId, "").Replace("\\n", "\n");
		}
		else {
			panel1LabelDescription.text = StatusAccessor.Status.Master.GetItemDescription(getGacha2BonusItem.BonusTypeId, getGacha2BonusItem.BonusItemId, "").Replace("\\n", "\n");
		}

		dispNextCommand(nextCommand);
		
		dispBase(baseMode);
		
	}
	
	public void dispBase (BASE_MODE mode) {
		
		// The 999 threshold reads getGacha2BonusItem.BonusNum, not getBonusBonusItem. For example,
		// BonusNum 1000 with NORMAL shows the max-get base and kira.
		if(mode == BASE_MODE.NORMAL && getGacha2BonusItem.BonusNum >= 999)
		{
			mode = BASE_MODE.NORMAL_MAX_GET;
		}
		
		// Turns everything off first, so a mode switch on a live dialog leaves no objects from the
		// old mode visible.
		titleNormalGacha.SetActive(false);
		titleGoldGarlic.SetActive(false);
		
		baseNormalGacha.SetActive(false);
		baseMaxGet.SetActive(false);
		baseGoldGarlic.SetActive(false);
		
		kiraMaxGet.SetActive(false);
		kiraGoldGarlic.SetActive(false);
		
		switch(mode)
		{
		case BASE_MODE.NORMAL:
			titleNormalGacha.SetActive(true);
			baseNormalGacha.SetActive(true);
			break;
			
		case BASE_MODE.NORMAL_MAX_GET:
			titleNormalGacha.SetActive(true);
			baseMaxGet.SetActive(true);
			kiraMaxGet.SetActive(true);
			break;
			
		case BASE_MODE.GOLD_GARLIC:
			titleGoldGarlic.SetActive(true);
			baseGoldGarlic.SetActive(true);
			kiraGoldGarlic.SetActive(true);
			break;
		}
	}
	
	public void OnAssetLoaded(bool success, UnityEngine.Object obj) {
		
		if (!success) {
			return;
		}
	}
	
	
	
}
