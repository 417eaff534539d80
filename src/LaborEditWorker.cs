/*
 * Drives the screen where the player assigns staff to the work slots of three decks: the shop
 * deck, the Motenashi deck and the tower deck. On show it fetches every staff member with skills,
 * and the reply either builds the slot grid or re-sorts an open picker. Slots are filled one at a
 * time through a single picker, or in bulk through an all-select picker that gathers choices in
 * mSelectItemLaborList. Deciding sends the chosen instance ids for the active deck; the success
 * reply triggers a passive-skill fetch, whose reply reports the staff to Mission, refreshes that
 * deck's slot list and closes the scene. mOKButton being enabled stands for unsaved slot changes,
 * and Initilalize and the tab methods each leave exactly one deck flag set.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class LaborEditWorker : SceneController, APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// Root of the slot grid view; it is swapped with the single picker and the all-select picker,
	/// and code below tells which view is open by which of the three is active.
	/// </summary>
	public GameObject mMainObj = null;
	/// <summary>
	/// Number of slot icons, set in Initilalize as the largest of the shop labor count and the two
	/// bonus-adjusted deck maxima, raised to at least 6 and rounded up to a multiple of 3.
	/// </summary>
	public int unitMax = 0;

	/// <summary>
	/// Slot icons indexed by slot number; created only on the first Initilalize and reused after
	/// that.
	/// </summary>
	public List<GameObject> mLaborEditWorkerIconList = new List<GameObject>();

	public GameObject mLaborEditSelectObj = null;
	public GameObject mLaborEditAllSelectObj = null;

	public GameObject EditWorkerIconPrefab = null;

	public GameObject content = null;
	
	public SGButton mDecideAllSelectButton = null;

	/// <summary>
	/// Set to true when the sort dialog is opened from the all-select view, and reset to false by
	/// Initilalize, the tab switches and closing the all-select view.
	/// </summary>
	public bool mSortFlag = false;
	/// <summary>
	/// Slot that SelectLabor and ChangeLabor fill; the pair checks in ChangeLabor skip it, so the
	/// staff being replaced cannot block its successor.
	/// </summary>
	public int mSelectSlotNum = 0;
	
	/// <summary>
	/// Staff picked for an occupied slot, held while DialogLaborEditChange asks for confirmation.
	/// </summary>
	public ItemLabor mChangeItemLabor = null;
	
	/// <summary>
	/// Set in Awake and returned by mInstance, so the most recently awoken instance is the one
	/// returned.
	/// </summary>
	private static LaborEditWorker instance_ = null;

	public LaborEditWorkerAdapter mAdapter = null;
	public LaborEditWorkerAdapter mSelectAllAdapter = null;

	/// <summary>
	/// Scroll position and clip range of the single picker, captured when it opens and written back
	/// after each reload and on leaving it, so the list keeps its place.
	/// </summary>
	public Vector3 mPanelPos = Vector3.zero;
	public Vector4 mPanelClip = Vector4.zero;
	
	/// <summary>
	/// Same saved position and clip range, for the all-select picker.
	/// </summary>
	public Vector3 mAllSelectPanelPos = Vector3.zero;
	public Vector4 mAllSelectClip = Vector4.zero;

	/// <summary>
	/// Sort option labels; indexes 0 to 13 match the branches in OnSelectCategoryRule.
	/// </summary>
	public string[] mSortStr = null;
	
	public UILabel mSelectSortLabel = null;
	public UILabel mAllSelectSortLabel = null;

	/// <summary>
	/// Current sort option; it is read from ClientData on show and written back on hide.
	/// </summary>
	public int mSortNum = 0;

	/// <summary>
	/// Enabled once a slot is changed and disabled after reset or tab switch; PushClose and the tab
	/// handlers ask before dropping changes while it is enabled.
	/// </summary>
	public SGButton mOKButton = null;

	/// <summary>
	/// Slot index to staff chosen in the all-select picker; keys come from AddableIndex and are
	/// applied to the grid by PushDecideAllSelect.
	/// </summary>
	public Dictionary<int, ItemLabor> mSelectItemLaborList = new Dictionary<int, ItemLabor>();
	
	/// <summary>
	/// The active tab gets the "_0" sprite and depth 10, the other two get "_1" and depth -10.
	/// </summary>
	public UISprite tab1 = null;
	public UISprite tab2 = null;
	public UISprite tab3 = null;

	/// <summary>
	/// Which deck is being edited; it picks the capacity rule, the slot list to load and the deck
	/// number sent on decide.
	/// </summary>
	public bool isShopDeck = false;
	public bool isMotenashiDeck = false;
	public bool isTowerDeck = false;
	
	private void Awake()
	{
		instance_ = this;
	}
	
	private void Update()
	{
		// Enables the all-select decide button only while at least one staff member is selected;
		// each check looks at the current state first, so the property is written only when it
		// actually changes.
		if (mSelectItemLaborList.Count > 0)
		{
			if (mDecideAllSelectButton.isEnabled == false)
			{
				mDecideAllSelectButton.isEnabled = true;
			}
		}
		else
		{
			if (mDecideAllSelectButton.isEnabled == true)
			{
				mDecideAllSelectButton.isEnabled = false;
			}
		}
	}

	public static LaborEditWorker mInstance
	{
		get { return LaborEditWorker.instance_; }
	}

	protected override string GetSoundName() { return "bgm06_system"; }

	public override void OnShowScene(RamenPacket packet)
	{
		// The saved sort is restored before the fetch, so the reply sorts with it.
		mSortNum = StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.LaborEditSort, 0);
		
		// The reply arrives in APIEventHandler.
		APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
	}

	public override void OnHideScene(RamenPacket packet)
	{
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.LaborEditSort, mSortNum);
		StatusAccessor.Status.MyStatus.ClientData.Save();
	}

	public override void ClearStatus()
	{ 
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APILaborAllLaborInfoWithSkill) 
		{
			if (iSuccess == true)
			{
				// A picker can be open when PresentBoxReceived refetches; re-sorting it leaves the
				// slot grid and any unsaved slot changes intact.
				if (mLaborEditSelectObj.activeSelf == true || mLaborEditAllSelectObj.activeSelf == true)
				{
					OnSelectCategoryRule(mSortNum);
				}
				else
				{
					Initilalize();
				}
				
				Transition.Hide(0);
			}
		}
		else if (iSender is APILaborEditWorker) 
		{
			if (iSuccess == true)
			{
				// Saving is followed by a passive-skill fetch, and the scene closes only when that
				// reply arrives.
				APILaborGetPassiveSkillStatus.Exec(this);
			}
		}
		else if (iSender is APILaborGetPassiveSkillStatus)
		{
			// Hides the input blocker shown by PushDecide.
			if (Disabler.isShown == true)
			{
				Disabler.Hide();
			}
			
			// Collects the LaborId of each entry in APILaborEditWorker.Instances and passes them
			// to Mission.Employed.
			string[] employedIds = new string[APILaborEditWorker.Instances.Length];
			
			for (int i = 0; i < APILaborEditWorker.Instances.Length; i++)
			{
				employedIds[i] = APILaborEditWorker.Instances[i].LaborId;
			}
			
			Mission.Instance.Employed (employedIds);

			// Refreshes the local slot list of the deck that was just saved.
			if (isShopDeck == true)
			{
				StatusAccessor.Status.MyStatus.LaborWorkSlot.ChangeLabors();
			}
			else if (isMotenashiDeck == true)
			{
				StatusAccessor.Status.MyStatus.SpLaborWorkSlot.ChangeLabors();
			}
			else if (isTowerDeck == true)
			{
				StatusAccessor.Status.MyStatus.TowerLaborWorkSlot.ChangeLabors();
			}

			RemoveSelf();
		}
	}

	/// <summary>
	/// Resets to the shop deck without unsaved changes, sizes and builds the icon grid, then fills
	/// it from LaborWorkSlot or re-sorts an open picker. It does not change the tab sprites;
	/// InitializeTab1 does that before calling it.
	/// </summary>
	public void Initilalize()
	{
		isShopDeck = true;
		isMotenashiDeck = false;
		isTowerDeck = false;
		
		mSortFlag = false;
		
		mOKButton.isEnabled = false;
		
		int spLaborMaxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
		
		// A bonus counts when the server-adjusted time in epoch milliseconds is at or after its
		// start and before its end.
		if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
		{
			spLaborMaxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum;
		}
		
		// Example: labor count 4 and special max 3 plus an active bonus of 2 gives 5; a tower max
		// of 7 raises it to 7, and rounding up to a multiple of 3 gives 9 icons.
		if (StatusAccessor.Status.MyStatus.ShopStatus.LaborCount > spLaborMaxCount)
		{
			unitMax = StatusAccessor.Status.MyStatus.ShopStatus.LaborCount;
		}
		else
		{
			unitMax = spLaborMaxCount;
		}
		
		int towerLaborMaxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
		
		if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
		{
			towerLaborMaxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum;
		}
		
		if (towerLaborMaxCount > unitMax)
		{
			unitMax = towerLaborMaxCount;
		}
		
		// 全ての枠の表示
		if (unitMax < 6)
		{
			unitMax = 6;
		}
		if (unitMax % 3 != 0)
		{
			unitMax += (3 - unitMax % 3);
		}
		
		// Icons are built only when the list is empty, so later calls reuse them at their existing
		// count.
		if (mLaborEditWorkerIconList.Count == 0)
		{
			for (int i = 0; i < unitMax; i++)
			{
				GameObject laborEditWorkerIconObj = (GameObject)Instantiate(EditWorkerIconPrefab);
				
				laborEditWorkerIconObj.transform.SetParent(content.transform);
				// Three columns at x = -215, 0 and 215, with rows starting at y = 140 and stepping
				// down by 310; for example, icon 4 sits at (0, -170).
				laborEditWorkerIconObj.transform.localPosition = new Vector3(-215 + 215 * (i % 3), (140 - 310 * (i / 3)));
				laborEditWorkerIconObj.transform.localScale = Vector3.one;
				
				mLaborEditWorkerIconList.Add(laborEditWorkerIconObj);
			}
		}

		// The grid is filled only while no picker is open; otherwise the open picker is re-sorted.
		if (mLaborEditSelectObj.activeSelf == false && mLaborEditAllSelectObj.activeSelf == false)
		{
			for (int i = 0; i < mLaborEditWorkerIconList.Count; i++)
			{
				// Slots below the shop labor count are open. Open slots covered by LaborWorkSlot
				// get the fetched staff with the matching InstanceId, and the rest get the not-set
				// background. Slots beyond the count get SetNoneLaborBg. If no InstanceId matches,
				// the icon keeps its previous state.
				if (i < StatusAccessor.Status.MyStatus.ShopStatus.LaborCount)
				{
					if (i + 1 <= StatusAccessor.Status.MyStatus.LaborWorkSlot.Count)
					{
						for (int j = 0; j < APILaborAllLaborInfoWithSkill.LaborItems.Length; j++)
						{
							if (StatusAccessor.Status.MyStatus.LaborWorkSlot[i].InstanceId == APILaborAllLaborInfoWithSkill.LaborItems[j].InstanceId)
							{
								mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().Init(APILaborAllLaborInfoWithSkill.LaborItems[j], i);
								
								break;
							}
						}
					}
					else
					{
						mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNotSetLaborBg(i);
					}
				}
				else
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNoneLaborBg();
				}
			}
		}
		else
		{
			OnSelectCategoryRule(mSortNum);
		}
	}
	
	/// <summary>
	/// Opens the single picker for the slot in mSelectSlotNum. The panel position is captured
	/// before OnSelectCategoryRule reloads the list and writes it back.
	/// </summary>
	public void PushLaborIcon()
	{
		mMainObj.SetActive(false);
		mLaborEditSelectObj.SetActive(true);
		
		mPanelPos = mAdapter.gameObject.transform.localPosition;
		mPanelClip = mAdapter.gameObject.GetComponent<UIPanel>().clipRange;
		
		OnSelectCategoryRule(mSortNum);
	}

	/// <summary>
	/// An empty slot is filled at once; an occupied one stores the pick and shows a confirmation
	/// dialog first.
	/// </summary>
	public void SelectLabor(ItemLabor itemLabor)
	{
		if (mLaborEditWorkerIconList[mSelectSlotNum].GetComponent<LaborEditWorkerIcon>().mItemLabor == null)
		{
			ChangeLabor(itemLabor);
		}
		else
		{
			mChangeItemLabor = itemLabor;
			DialogLaborEditChange.Show();
		}
	}

	public void ChangeLabor(ItemLabor itemLabor)
	{
		// Refuses staff whose SupStartDate to SupEndDate window, inclusive at both ends, contains
		// the current server time.
		long epochTime = APIBase.GetEpochMillsAdjustServer();
		if (itemLabor.SupStartDate <= epochTime && epochTime <= itemLabor.SupEndDate) 
		{
			MessageDialog.ShowMessage(itemLabor.ItemName + "\n\nは今は働くことが出来ないよ！", null, false);
			return;
		}

		// Pair rule checked from both sides: the candidate's SameCharIds against every other
		// slot's ItemId here, then every other slot's SameCharIds against the candidate's ItemId
		// below, so a conflict listed on either side is caught. The first hit shows a message and
		// leaves the slot unchanged.
		string[] sameCharIds = itemLabor.SameCharIds;
		for (int i = 0; i < sameCharIds.Length; ++i)
		{
			for (int j = 0; j < mInstance.mLaborEditWorkerIconList.Count; j++)
			{
				if (j != mSelectSlotNum && mLaborEditWorkerIconList[j].GetComponent<LaborEditWorkerIcon>().mItemLabor != null)
				{
					if (mLaborEditWorkerIconList[j].GetComponent<LaborEditWorkerIcon>().mItemLabor.ItemId == sameCharIds[i])
					{
						MessageDialog.ShowMessage(itemLabor.ItemName + "\n\nと\n\n" + mLaborEditWorkerIconList[j].GetComponent<LaborEditWorkerIcon>().mItemLabor.ItemName + "\n\nは一緒に働くことが出来ないよ！", null, false);
						return;
					}
				}
			}
		}

		for (int i = 0; i < mInstance.mLaborEditWorkerIconList.Count; ++i)
		{
			if (i != mSelectSlotNum && mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor != null)
			{
				if (mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor.SameCharIds.Length > 0)
				{
					for (int j = 0; j < mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor.SameCharIds.Length; ++j)
					{
						if (mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor.SameCharIds[j] == itemLabor.ItemId)
						{
							MessageDialog.ShowMessage(mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor.ItemName + "\n\nと\n\n" + itemLabor.ItemName + "\n\nは一緒に働くことが出来ないよ！", null, false);
							return;
						}
					}
				}
			}
		}

		// Only after every check passes does the view return to the grid, with the saved scroll
		// restored.
		mMainObj.SetActive(true);
		mLaborEditSelectObj.SetActive(false);
		
		mAdapter.gameObject.transform.localPosition = mPanelPos;
		mAdapter.gameObject.GetComponent<UIPanel>().clipRange = mPanelClip;
		
		// The slot is given the entry from LaborItems with the same InstanceId rather than the
		// picker's list item. If none matches, the slot keeps its old staff even though OK is
		// still enabled.
		for (int i = 0; i < APILaborAllLaborInfoWithSkill.LaborItems.Length; i++)
		{
			if (APILaborAllLaborInfoWithSkill.LaborItems[i].InstanceId == itemLabor.InstanceId)
			{
				mLaborEditWorkerIconList[mSelectSlotNum].GetComponent<LaborEditWorkerIcon>().Init(APILaborAllLaborInfoWithSkill.LaborItems[i], -1);
				
				break;
			}
		}

		mOKButton.isEnabled = true;
	}

	/// <summary>
	/// Returns whether the all-select picker can take another pick. Capacity follows the active
	/// deck: shop uses the labor count, while the other two use their max plus any active bonus.
	/// For example, a max of 3 with a bonus of 2 refuses the sixth pick once 5 are selected.
	/// </summary>
	public bool CheckAddable()
	{
		int maxCount = 0;
		
		if (isShopDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.LaborCount;
		}
		else if (isMotenashiDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum;
			}
		}
		else if (isTowerDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum;
			}
		}
		
		if (mSelectItemLaborList.Count >= maxCount)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Returns the lowest slot index below the active deck's capacity that has no pick yet. It also
	/// returns 0 when every slot is taken or capacity is 0, which looks the same as slot 0 being
	/// free, so callers need CheckAddable first.
	/// </summary>
	public int AddableIndex()
	{
		int maxCount = 0;
		
		if (isShopDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.LaborCount;
		}
		else if (isMotenashiDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum;
			}
		}
		else if (isTowerDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum;
			}
		}
		
		for (int i = 0; i < maxCount; i++)
		{
			if (mSelectItemLaborList.ContainsKey(i) == false)
			{
				return i;
			}
		}
		
		return 0;
	}

	/// <summary>
	/// Joins the InstanceIds of the filled icons in slot order with commas and no trailing comma.
	/// For example, slots 0 and 2 filled give "id0,id2", and an empty grid sends an empty string.
	/// Deck numbers are "0" for shop, "1" for Motenashi and "2" for tower.
	/// </summary>
	private void PushDecide()
	{
		string editLaborIds = string.Empty;
		
		for (int i = 0; i < mLaborEditWorkerIconList.Count; i++)
		{
			if (mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor != null)
			{
				if (editLaborIds != string.Empty)
				{
					editLaborIds = editLaborIds + "," + mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor.InstanceId;
				}
				else
				{
					editLaborIds = mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor.InstanceId;
				}
			}
		}
		
		// Blocks input until the passive-skill reply hides it in APIEventHandler.
		Disabler.Show(true, true);
		
		string deckno = string.Empty;
		
		if (isShopDeck == true)
		{
			deckno = "0";
		}
		else if (isMotenashiDeck == true)
		{
			deckno = "1";
		}
		else if (isTowerDeck == true)
		{
			deckno = "2";
		}
		
		APILaborEditWorker.Exec(
			this
			, StatusAccessor.Status.MyStatus.ShopID
			, editLaborIds
			, deckno
		);
	}

	/// <summary>
	/// Back behaves per view. From the grid, it asks whether to save unsaved changes and otherwise
	/// closes. From the single picker, it returns to the grid unchanged. From the all-select
	/// picker, it discards the gathered picks.
	/// </summary>
	private void PushClose()
	{
		if (mMainObj.activeSelf == true)
		{
			if (mOKButton.isEnabled == true)
			{
				QueryDialog.Show("バイトメンバーが変更されています。変更内容を反映しますか？", delegate(bool iPositive)
				             {
					if (iPositive)
					{
						PushDecide();
					}
					else
					{
						RemoveSelf();
					}
				}, true);
			}
			else
			{
				RemoveSelf();
			}
		}
		else if (mLaborEditSelectObj.activeSelf == true)
		{
			mMainObj.SetActive(true);
			mLaborEditSelectObj.SetActive(false);
			
			mAdapter.gameObject.transform.localPosition = mPanelPos;
			mAdapter.gameObject.GetComponent<UIPanel>().clipRange = mPanelClip;
		}
		else if (mLaborEditAllSelectObj.activeSelf == true)
		{
			mSortFlag = false;
			
			mSelectItemLaborList.Clear();
			
			mMainObj.SetActive(true);
			mLaborEditAllSelectObj.SetActive(false);
			
			mSelectAllAdapter.gameObject.transform.localPosition = mAllSelectPanelPos;
			mSelectAllAdapter.gameObject.GetComponent<UIPanel>().clipRange = mAllSelectClip;
		}
	}

	/// <summary>
	/// Empties every open slot of the active deck (slots below its capacity get the not-set
	/// background, the rest SetNoneLaborBg) and disables OK, so after a reset nothing counts as a
	/// pending change.
	/// </summary>
	private void PushAllReset()
	{
		if (isShopDeck == true)
		{
			for (int i = 0; i < unitMax; i++)
			{
				if (i < StatusAccessor.Status.MyStatus.ShopStatus.LaborCount)
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNotSetLaborBg(i);
				}
				else
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNoneLaborBg();
				}
			}
		}
		else if (isMotenashiDeck == true)
		{
			int maxCount = 0;
			
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum;
			}
			
			for (int i = 0; i < unitMax; i++)
			{
				if (i < maxCount)
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNotSetLaborBg(i);
				}
				else
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNoneLaborBg();
				}
			}
		}
		else if (isTowerDeck == true)
		{
			int maxCount = 0;
			
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum;
			}
			
			for (int i = 0; i < unitMax; i++)
			{
				if (i < maxCount)
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNotSetLaborBg(i);
				}
				else
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNoneLaborBg();
				}
			}
		}
		
		mOKButton.isEnabled = false;
	}
	
	/// <summary>
	/// Captures the all-select panel position before reloading and clears earlier picks, so each
	/// visit starts with nothing selected.
	/// </summary>
	private void PushAllSelect()
	{
		mMainObj.SetActive(false);
		mLaborEditAllSelectObj.SetActive(true);
		
		mAllSelectPanelPos = mSelectAllAdapter.gameObject.transform.localPosition;
		mAllSelectClip = mSelectAllAdapter.gameObject.GetComponent<UIPanel>().clipRange;
		
		mSelectAllAdapter.ReloadItems();
		
		mSelectItemLaborList.Clear();
		
		OnSelectCategoryRule(mSortNum);
	}
	
	/// <summary>
	/// Returns to the grid and rebuilds slots 0 to capacity minus 1: slots with a pick get that
	/// staff, and the others get the not-set background, replacing what was there. Slots at or
	/// beyond capacity are left as they are. OK is enabled even if nothing changed.
	/// </summary>
	private void PushDecideAllSelect()
	{
		mMainObj.SetActive(true);
		mLaborEditAllSelectObj.SetActive(false);
		
		mSelectAllAdapter.gameObject.transform.localPosition = mAllSelectPanelPos;
		mSelectAllAdapter.gameObject.GetComponent<UIPanel>().clipRange = mAllSelectClip;
		
		int maxCount = 0;
		
		if (isShopDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.LaborCount;
		}
		else if (isMotenashiDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum;
			}
		}
		else if (isTowerDeck == true)
		{
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum;
			}
		}
		
		for (int i = 0; i < maxCount; i++)
		{
			if (mSelectItemLaborList.ContainsKey(i) == true)
			{
				mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().Init(mSelectItemLaborList[i]);
			}
			else
			{
				mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNotSetLaborBg(i);
			}
		}
		
		mOKButton.isEnabled = true;
	}

	/// <summary>
	/// Opens the sort list preselected at mSortNum, with OnSelectCategoryRule as the callback; from
	/// the grid view nothing happens.
	/// </summary>
	private void PushSort()
	{
		if (mLaborEditSelectObj.activeSelf == true)
		{
			ListSelectDialog.InstantShow(
				mSortStr
				, OnSelectCategoryRule
				, mSortNum
				);
		}
		else if (mLaborEditAllSelectObj.activeSelf == true)
		{
			mSortFlag = true;
			
			ListSelectDialog.InstantShow(
				mSortStr
				, OnSelectCategoryRule
				, mSortNum
				);
		}
	}
	
	/// <summary>
	/// A value of -1 means no choice was made, so sorting and labels are left as they are.
	/// Otherwise it stores the choice, updates the open picker's label and fills that picker with a
	/// freshly sorted list.
	/// </summary>
	private void OnSelectCategoryRule(int selectNum)
	{
		if (selectNum == -1)
		{
			return;
		}

		mSortNum = selectNum;

		if (mLaborEditSelectObj.activeSelf == true)
		{
			mSelectSortLabel.text = mSortStr[selectNum];
		}
		else if (mLaborEditAllSelectObj.activeSelf == true)
		{
			mAllSelectSortLabel.text = mSortStr[selectNum];
		}

		// Sorting this separate list leaves the order of the LaborItems array untouched.
		List<ItemLabor> tempItemLabor = new List<ItemLabor>();

		for (int i = 0; i < APILaborAllLaborInfoWithSkill.LaborItems.Length; i++)
		{
			ItemLabor aItemLabor = new ItemLabor(APILaborAllLaborInfoWithSkill.LaborItems[i]);
			
			tempItemLabor.Add(aItemLabor);
		}
		
		// Even options sort ascending and odd options descending. Each key is primary value *
		// 10000 + DisplayOrder, with DisplayOrder subtracted in descending branches so ties still
		// run by ascending DisplayOrder. For example, Ability + Motenashi of 12 with DisplayOrder
		// 30 gives 120030. This assumes DisplayOrder stays below 10000. Options above 13 keep the
		// fetch order.
		if (selectNum == 0)
		{
			
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return (aItem.Ability + aItem.Motenashi) * 10000 + aItem.DisplayOrder - ((bItem.Ability + bItem.Motenashi) * 10000 + bItem.DisplayOrder);
			});
		}
		else if (selectNum == 1)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return (bItem.Ability + bItem.Motenashi) * 10000 - bItem.DisplayOrder - ((aItem.Ability + aItem.Motenashi) * 10000 - aItem.DisplayOrder);
			});
		}
		else if (selectNum == 2)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return aItem.DisplayOrder - bItem.DisplayOrder;
			});
		}
		else if (selectNum == 3)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return bItem.DisplayOrder - aItem.DisplayOrder;
			});
		}
		else if (selectNum == 4)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return aItem.Ability * 10000 + aItem.DisplayOrder - (bItem.Ability * 10000 + bItem.DisplayOrder);
			});
		}
		else if (selectNum == 5)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return bItem.Ability * 10000 - bItem.DisplayOrder - (aItem.Ability * 10000 - aItem.DisplayOrder);
			});
		}
		else if (selectNum == 6)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return aItem.Motenashi * 10000 + aItem.DisplayOrder - (bItem.Motenashi * 10000 + bItem.DisplayOrder);
			});
		}
		else if (selectNum == 7)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return bItem.Motenashi * 10000 - bItem.DisplayOrder - (aItem.Motenashi * 10000 - aItem.DisplayOrder);
			});
		}
		else if (selectNum == 8)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return aItem.Rarity * 10000 + aItem.DisplayOrder - (bItem.Rarity * 10000 + bItem.DisplayOrder);
			});
		}
		else if (selectNum == 9)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return bItem.Rarity * 10000 - bItem.DisplayOrder - (aItem.Rarity * 10000 - aItem.DisplayOrder);
			});
		}
		else if (selectNum == 10)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return aItem.level * 10000 + aItem.DisplayOrder - (bItem.level * 10000 + bItem.DisplayOrder);
			});
		}
		else if (selectNum == 11)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return bItem.level * 10000 - bItem.DisplayOrder - (aItem.level * 10000 - aItem.DisplayOrder);
			});
		}
		else if (selectNum == 12)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return aItem.Attribute * 10000 + aItem.DisplayOrder - (bItem.Attribute * 10000 + bItem.DisplayOrder);
			});
		}
		else if (selectNum == 13)
		{
			tempItemLabor.Sort(delegate(ItemLabor aItem, ItemLabor bItem)
			                   {
				return bItem.Attribute * 10000 - bItem.DisplayOrder - (aItem.Attribute * 10000 - aItem.DisplayOrder);
			});
		}
		
		// Refills the open picker's adapter and writes back its saved scroll, so a re-sort does
		// not jump the list.
		if (mLaborEditSelectObj.activeSelf == true)
		{
			mAdapter.items.Clear();
			
			for (int i = 0; i < tempItemLabor.Count; i++)
			{
				mAdapter.items.Add (tempItemLabor[i]);
			}
			
			mAdapter.ReloadItems();
			
			mAdapter.gameObject.transform.localPosition = mPanelPos;
			mAdapter.gameObject.GetComponent<UIPanel>().clipRange = mPanelClip;
		}
		else if (mLaborEditAllSelectObj.activeSelf == true)
		{
			mSelectAllAdapter.items.Clear();
			
			for (int i = 0; i < tempItemLabor.Count; i++)
			{
				mSelectAllAdapter.items.Add (tempItemLabor[i]);
			}
			
			mSelectAllAdapter.ReloadItems();
			
			mSelectAllAdapter.gameObject.transform.localPosition = mAllSelectPanelPos;
			mSelectAllAdapter.gameObject.GetComponent<UIPanel>().clipRange = mAllSelectClip;
		}
	}
	
	public override void PressBack()
	{
		PushClose();
	}
	
	/// <summary>
	/// With unsaved changes it asks first; confirming the switch discards them, and cancelling
	/// leaves everything as it was.
	/// </summary>
	public void OnPressTab1()
	{
		if (mOKButton.isEnabled == true)
		{
			QueryDialog.Show("バイトメンバーをリセットして、\nタブを切り替えますか？", delegate(bool iPositive)
			             {
				if (iPositive)
				{
					InitializeTab1();
				}
			}, true);
		}
		else
		{
			InitializeTab1();
		}
	}
	
	/// <summary>
	/// Pressing the tab that is already active does nothing. Otherwise it marks tab 1 and calls
	/// Initilalize, which sets the shop flag and reloads the grid from LaborWorkSlot.
	/// </summary>
	public void InitializeTab1()
	{
		if (isMotenashiDeck == true || isTowerDeck == true)
		{
			tab1.spriteName = "baito_tab0_0";
			tab2.spriteName = "baito_tab1_1";
			tab3.spriteName = "baito_tab2_1";
			
			tab1.depth = 10;
			tab2.depth = -10;
			tab3.depth = -10;
			
			Initilalize();
		}
	}
	
	public void OnPressTab2()
	{
		if (mOKButton.isEnabled == true)
		{
			QueryDialog.Show("バイトメンバーをリセットして、\nタブを切り替えますか？", delegate(bool iPositive)
			             {
				if (iPositive)
				{
					InitializeTab2();
				}
			}, true);
		}
		else
		{
			InitializeTab2();
		}
	}
	
	/// <summary>
	/// Switches to the Motenashi deck and loads SpLaborWorkSlot into the existing icons, up to the
	/// bonus-adjusted special max; unitMax and the icons come from the last Initilalize.
	/// </summary>
	public void InitializeTab2()
	{
		if (isShopDeck == true || isTowerDeck == true)
		{
			tab1.spriteName = "baito_tab0_1";
			tab2.spriteName = "baito_tab1_0";
			tab3.spriteName = "baito_tab2_1";
			
			tab1.depth = -10;
			tab2.depth = 10;
			tab3.depth = -10;
			
			isShopDeck = false;
			isMotenashiDeck = true;
			isTowerDeck = false;
			
			mSortFlag = false;
			
			mOKButton.isEnabled = false;
			
			int maxCount = 0;
			
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum;
			}
			
			for (int i = 0; i < unitMax; i++)
			{
				if (i < maxCount)
				{
					if (i + 1 <= StatusAccessor.Status.MyStatus.SpLaborWorkSlot.Count)
					{
						for (int j = 0; j < APILaborAllLaborInfoWithSkill.LaborItems.Length; j++)
						{
							if (StatusAccessor.Status.MyStatus.SpLaborWorkSlot[i].InstanceId == APILaborAllLaborInfoWithSkill.LaborItems[j].InstanceId)
							{
								mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().Init(APILaborAllLaborInfoWithSkill.LaborItems[j], i);
								
								break;
							}
						}
					}
					else
					{
						mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNotSetLaborBg(i);
					}
				}
				else
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNoneLaborBg();
				}
			}
		}
	}
	
	public void OnPressTab3()
	{
		if (mOKButton.isEnabled == true)
		{
			QueryDialog.Show("バイトメンバーをリセットして、\nタブを切り替えますか？", delegate(bool iPositive)
			             {
				if (iPositive)
				{
					InitializeTab3();
				}
			}, true);
		}
		else
		{
			InitializeTab3();
		}
	}
	
	/// <summary>
	/// Same as InitializeTab2, but for the tower deck, loading TowerLaborWorkSlot up to the
	/// bonus-adjusted tower max.
	/// </summary>
	public void InitializeTab3()
	{
		if (isShopDeck == true || isMotenashiDeck == true)
		{
			tab1.spriteName = "baito_tab0_1";
			tab2.spriteName = "baito_tab1_1";
			tab3.spriteName = "baito_tab2_0";
			
			tab1.depth = -10;
			tab2.depth = -10;
			tab3.depth = 10;
			
			isShopDeck = false;
			isMotenashiDeck = false;
			isTowerDeck = true;
			
			mSortFlag = false;
			
			mOKButton.isEnabled = false;
			
			int maxCount = 0;
			
			maxCount = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
			
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				maxCount += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum;
			}
			
			for (int i = 0; i < unitMax; i++)
			{
				if (i < maxCount)
				{
					if (i + 1 <= StatusAccessor.Status.MyStatus.TowerLaborWorkSlot.Count)
					{
						for (int j = 0; j < APILaborAllLaborInfoWithSkill.LaborItems.Length; j++)
						{
							if (StatusAccessor.Status.MyStatus.TowerLaborWorkSlot[i].InstanceId == APILaborAllLaborInfoWithSkill.LaborItems[j].InstanceId)
							{
								mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().Init(APILaborAllLaborInfoWithSkill.LaborItems[j], i);
								
								break;
							}
						}
					}
					else
					{
						mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNotSetLaborBg(i);
					}
				}
				else
				{
					mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().SetNoneLaborBg();
				}
			}
		}
	}
	
	/// <summary>
	/// Received gifts may add staff, so the list is fetched again while a picker is open. The reply
	/// re-sorts the open picker and keeps the current tab.
	/// </summary>
	public override void PresentBoxReceived()
	{
		if (mLaborEditAllSelectObj.activeSelf == true || mLaborEditSelectObj.activeSelf == true)
		{
			APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
		}
	}
}
