/*
 * Scene listing every owned labor entry with a selectable sort. Showing the scene, or receiving a
 * present box, requests APILaborAllLaborInfoWithSkill for the current shop. On success, the
 * handler stores the list panel's position and clip, shows the count against the server value
 * max_labor_num, then restores and applies the saved sort index. OnSelectCategoryRule rebuilds
 * ItemLabor objects from the response, sorts them, refills the adapter and puts the stored panel
 * position and clip back. Hiding the scene saves the sort index to client data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LaborInfo : SceneController, APIBase.IAPIBaseEventHandler
{
	
	protected override string GetSoundName()
	{
		return "bgm06_system";
	}
	
	/// <summary>
	/// Display labels indexed by sort number; OnSelectCategoryRule has a sort for each of 0 through
	/// 13.
	/// </summary>
	public string[] mSortStr;
	public UILabel mSortLabel;
	public int mSelectSortNum;
	public UILabel mLaborCount;
	public LaborEditWorkerAdapter mAdapter;
	/// <summary>
	/// Captured on each successful load, before sorting, and written back after every re-sort.
	/// </summary>
	public Vector3 mPanelPos;
	public Vector4 mPanelClip;

	public override void OnShowScene(RamenPacket packet) {
		
		APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
	}
	public override void OnHideScene(RamenPacket packet) {
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.LaborInfoSort, mSelectSortNum);
		StatusAccessor.Status.MyStatus.ClientData.Save();
	}
	public override void ClearStatus() {
	}
	
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		
		// A failed request leaves the scene unchanged.
		if(iSender is APILaborAllLaborInfoWithSkill){
			if(iSuccess) {
				mPanelPos = mAdapter.gameObject.transform.localPosition;
				mPanelClip = mAdapter.gameObject.GetComponent<UIPanel>().clipRange;
				
				mLaborCount.text = APILaborAllLaborInfoWithSkill.LaborItems.Length + "/" + StatusAccessor.Status.ServerStatus.GetInt("max_labor_num", 100);
				mSelectSortNum = StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.LaborInfoSort, 0);
				OnSelectCategoryRule(mSelectSortNum);
				Transition.Hide(0);
			}
		}
	}
	private void PushClose()
	{
		RemoveSelf(null);
	}

	private void PushSort()
	{
		ListSelectDialog.InstantShow(mSortStr, OnSelectCategoryRule, mSelectSortNum);
	}


	private void OnSelectCategoryRule(int selectNum)
	{
		// -1 is ignored, so the current sort and label stay as they are.
		if (selectNum == -1) return;
		mSelectSortNum = selectNum;
		mSortLabel.text = mSortStr[selectNum];
		List<ItemLabor> tmpList = new List<ItemLabor>();
	
		// Fresh ItemLabor objects are built from the response each time, so every sort starts from
		// response order.
		for( int i=0; i<APILaborAllLaborInfoWithSkill.LaborItems.Length; i++)
		{
			var itemLabor = new ItemLabor(APILaborAllLaborInfoWithSkill.LaborItems[i]);
			tmpList.Add(itemLabor);
		}

		// Even numbers sort ascending and odd numbers descending. The key is the primary value ×
		// 10000 plus DisplayOrder, with DisplayOrder subtracted in the descending cases so that
		// ties still run by ascending DisplayOrder. For example, ability 3 with order 5 and order
		// 7 give 30005 and 30007 ascending, or 29995 and 29993 descending, and order 5 comes first
		// in both. This holds while DisplayOrder stays below 10000.
		if(selectNum == 0){
			tmpList.Sort( (aItem, bItem) => (int)((aItem.Ability+aItem.Motenashi)*10000 + aItem.DisplayOrder)
			                      - (int)((bItem.Ability+bItem.Motenashi)*10000 + bItem.DisplayOrder));
		}else if(selectNum == 1){
			tmpList.Sort( (aItem, bItem) => (int)((bItem.Ability+bItem.Motenashi)*10000 - bItem.DisplayOrder)
			                      - (int)((aItem.Ability+aItem.Motenashi)*10000 - aItem.DisplayOrder));
		}else if(selectNum == 2){
			tmpList.Sort( (aItem, bItem) => (int)aItem.DisplayOrder
			                      - (int)bItem.DisplayOrder);
		}else if(selectNum == 3){
			tmpList.Sort( (aItem, bItem) => (int)bItem.DisplayOrder
			                      - (int)aItem.DisplayOrder);
		}else if(selectNum == 4){
			tmpList.Sort( (aItem, bItem) => (int)(aItem.Ability * 10000+ aItem.DisplayOrder)
			                      - (int)(bItem.Ability * 10000 + bItem.DisplayOrder));
		}else if(selectNum == 5){
			tmpList.Sort( (aItem, bItem) => (int)(bItem.Ability*10000 - bItem.DisplayOrder)
			                      - (int)(aItem.Ability*10000 - aItem.DisplayOrder));
		}else if(selectNum == 6){
			tmpList.Sort( (aItem, bItem) => (int)(aItem.Motenashi * 10000 + aItem.DisplayOrder)
			                      - (int)(bItem.Motenashi * 10000 + bItem.DisplayOrder));
		}else if(selectNum == 7){
			tmpList.Sort( (aItem, bItem) => (int)(bItem.Motenashi * 10000 - bItem.DisplayOrder)
			                      - (int)(aItem.Motenashi * 10000 - aItem.DisplayOrder));
		}else if(selectNum == 8){
			tmpList.Sort( (aItem, bItem) => (int)(aItem.Rarity * 10000 + aItem.DisplayOrder)
			                      - (int)(bItem.Rarity * 10000 + bItem.DisplayOrder));
		}else if(selectNum == 9){
			tmpList.Sort( (aItem, bItem) => (int)(bItem.Rarity * 10000 - bItem.DisplayOrder)
			                      - (int)(aItem.Rarity * 10000 - aItem.DisplayOrder));
		}else if(selectNum == 10){
			tmpList.Sort( (aItem, bItem) => (int)(aItem.level * 10000 + aItem.DisplayOrder)
			                      - (int)(bItem.level * 10000 + bItem.DisplayOrder));
		}else if(selectNum == 11){
			tmpList.Sort( (aItem, bItem) => (int)(bItem.level * 10000 - bItem.DisplayOrder)
			                      - (int)(aItem.level * 10000 - aItem.DisplayOrder));
		}else if(selectNum == 12){
			tmpList.Sort( (aItem, bItem) => (int)(aItem.Attribute * 10000 + aItem.DisplayOrder)
			                      - (int)(bItem.Attribute * 10000 + bItem.DisplayOrder));
		}else if(selectNum == 13){
			tmpList.Sort( (aItem, bItem) => (int)(bItem.Attribute * 10000 - bItem.DisplayOrder)
			                      - (int)(aItem.Attribute * 10000 - aItem.DisplayOrder));
		}
	
		// The adapter's list is refilled in place, and ReloadItems then redraws the grid.
		mAdapter.items.Clear();
		for( int i=0; i<tmpList.Count; i++)
		{
			mAdapter.items.Add(tmpList[i]);
		}
		
		mAdapter.ReloadItems();
		mAdapter.gameObject.transform.localPosition = mPanelPos;
		mAdapter.gameObject.GetComponent<UIPanel>().clipRange = mPanelClip;
	}
		
	public override void PresentBoxReceived()
	{
		
		APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
	}

}
