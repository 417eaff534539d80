/*
 * Shows the result dialog for one gacha draw. On Start it fills an item panel and a description
 * from getGacha2GachaItem, chooses which follow-up buttons appear, sets the matching back-button
 * behaviour and then picks the title, base and kira objects. Callers must set getGacha2GachaItem,
 * nextCommand and baseMode before Start runs, because LayoutDialog reads them at that point. Both
 * display methods can be called again later to switch the layout of a dialog that is already open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalDialogGachaComplete : GlobalDialogBase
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

	public GameObject titleNormalGacha;
	public GameObject titleGoldGarlic;

	public GameObject baseNormalGacha;
	public GameObject baseMaxGet;
	public GameObject baseGoldGarlic;

	public GameObject kiraMaxGet;
	public GameObject kiraGoldGarlic;

	public GameObject btnCloseDialog;
	public GameObject btnNextGetItem;
	public GameObject btnGetOmake;
	public GameObject btnOneMoreGacha;
	public GameObject btnClose;

	public GameObject itemGetPanel;

	public Boolean shouldUseGacha2;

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
	/// Hides all five buttons first, so only the chosen case's buttons stay visible. It then stores
	/// the matching ON_BACK_BUTTON value on the GachaBaseDialog component of the same GameObject,
	/// so the back button does what the shown buttons offer. CLOSE_ONLY shows both close buttons
	/// and ONE_MORE_GACHA shows btnOneMoreGacha plus btnCloseDialog; both of these map the back
	/// button to GACHA_RESULT_CLOSE.
	/// </summary>
	public void dispNextCommand(NEXT_COMMAND nxtc) {

		// hide all command
		btnNextGetItem.SetActive(false);
		btnGetOmake.SetActive(false);
		btnOneMoreGacha.SetActive(false);
		btnCloseDialog.SetActive(false);
		btnClose.SetActive(false);

		switch(nxtc) {
		case NEXT_COMMAND.CLOSE_ONLY:
			btnCloseDialog.SetActive(true);
			btnClose.SetActive(true);
			gameObject.GetComponent<GachaBaseDialog>().onBackButton = GachaBaseDialog.ON_BACK_BUTTON.GACHA_RESULT_CLOSE;
			break;

		case NEXT_COMMAND.NEXT_GET_ITEM:
			btnNextGetItem.SetActive(true);
			gameObject.GetComponent<GachaBaseDialog>().onBackButton = GachaBaseDialog.ON_BACK_BUTTON.GACHA_RESULT_NEXT;
			break;
			
		case NEXT_COMMAND.GET_OMAKE:
			btnGetOmake.SetActive(true);
			gameObject.GetComponent<GachaBaseDialog>().onBackButton = GachaBaseDialog.ON_BACK_BUTTON.GACHA_RESULT_FIRST_OMAKE;
			break;
			
		case NEXT_COMMAND.ONE_MORE_GACHA:
			btnOneMoreGacha.SetActive(true);
			btnCloseDialog.SetActive(true);
			gameObject.GetComponent<GachaBaseDialog>().onBackButton = GachaBaseDialog.ON_BACK_BUTTON.GACHA_RESULT_CLOSE;
			break;
			
		}
	}


	// Use this for initialization
	void Start () {

		LayoutDialog();
		
	}


	/// <summary>
	/// The item panel is optional and is skipped when unassigned, but panel1LabelDescription is
	/// used without a check. Each literal backslash-n pair in the master description becomes a real
	/// line break before the text is shown.
	/// </summary>
	public void LayoutDialog()
	{
		if(itemGetPanel != null) itemGetPanel.GetComponent<ItemGetPanel>().SetItemEx(getGacha2GachaItem.TypeId, getGacha2GachaItem.ItemId, getGacha2GachaItem.Num, getGacha2GachaItem.IsFirst, true, false);

		// description
		panel1LabelDescription.text = StatusAccessor.Status.Master.GetItemDescription(getGacha2GachaItem.TypeId, getGacha2GachaItem.ItemId, "").Replace("\\n", "\n");

		dispNextCommand(nextCommand);

		dispBase(baseMode);

	}

	public void dispBase (BASE_MODE mode) {

		// Only NORMAL is promoted, when the count is 999 or more. For example, Num 999 shows
		// baseMaxGet and kiraMaxGet, while Num 998 keeps baseNormalGacha. GOLD_GARLIC is left as
		// given.
		if(mode == BASE_MODE.NORMAL && getGacha2GachaItem.Num >= 999)
		{
			mode = BASE_MODE.NORMAL_MAX_GET;
		}

		// Turns every title, base and kira object off first, so switching modes on a live dialog
		// leaves nothing from the previous mode visible.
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
