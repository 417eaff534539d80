/*
 * Supplies the rows for the scrolling staff list. LaborEdit fills items in sorted order and calls
 * ReloadItems, and the base grid asks GetView for each position. GetView reuses a pooled row when
 * one is available and binds the name, stats, rarity, working state, skill icon and icon texture
 * to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaborEditAdapter : LiteUIGridAdapter {

	public LaborEdit	main;
	public GameObject	laborUnit;				// 行オブジェクト
	/// <summary>
	/// Filled by LaborEdit.OnSelectSortRule; GetView's position indexes into it.
	/// </summary>
	public List<ItemLabor>	items = new List<ItemLabor>();
	
	private GameObject	sprite;
	
	// 可変個数
	public override Transform GetView(int position){
		GameObject activeRow;

		// 生成・プールより取得
		if(!PoolIsEmpty()) {
			// A recycled row keeps its previous state, so each element below is set explicitly for
			// both cases.
			activeRow =  PopFromPool();
		} else {
			activeRow = Instantiate(laborUnit) as GameObject;
		}
		
		// 行にデータをバインドする
		activeRow.name = items[position].ItemId.ToString();
		activeRow.transform.FindChild("LaborShowWindow").gameObject.GetComponent<LaborEditButton>().itemId = items[position].ItemId;

		// 名前
		var nameLabel = activeRow.transform.FindChild("Name").GetComponent<UILabel>();
		nameLabel.text = SGUtils.GetTrimmingText(items[position].ItemName, 24, "…");
		// 能力
		var abilityLabel = activeRow.transform.FindChild("AbilityLabel").GetComponent<UILabel>();
		abilityLabel.text = items[position].Ability.ToString();
		// おもてなし
		var motenashiLabel = activeRow.transform.FindChild("MotenashiLabel").GetComponent<UILabel>();
		motenashiLabel.text = items[position].Motenashi.ToString();
		// Hides the first active marker among Rarity1 to Rarity7 and stops, relying on a row
		// showing at most one marker.
		for(int i=1; i<8; i++) {
			if(activeRow.transform.FindChild("Rarity" + i).gameObject.activeSelf == true) {
				activeRow.transform.FindChild("Rarity" + i).gameObject.SetActive(false);
				break;
			}
		}
		// Rarity 3 activates "Rarity3", so the value must match one of the row's children.
		activeRow.transform.FindChild("Rarity" + items[position].Rarity).gameObject.SetActive(true);
		
		// すでに働いているバイトかどうか
		if(main.workerIdList.Contains(items[position].ItemId)) {
			activeRow.transform.FindChild("LaborShowWindow").GetComponent<LaborEditButton>().workingIcon.SetActive(true);
			activeRow.transform.FindChild("LaborShowWindow").GetComponent<LaborEditButton>().selectedFrame.SetActive(true);
		} else {
			activeRow.transform.FindChild("LaborShowWindow").GetComponent<LaborEditButton>().workingIcon.SetActive(false);
			activeRow.transform.FindChild("LaborShowWindow").GetComponent<LaborEditButton>().selectedFrame.SetActive(false);
		}

		// The skill icon is hidden when the first skill entry is empty.
		if(items[position].Skills[0] == string.Empty) {
			activeRow.transform.FindChild("SkillIcon").gameObject.SetActive(false);
		} else {
			activeRow.transform.FindChild("SkillIcon").gameObject.SetActive(true);
		}
		
		string iconURL = items[position].IconURL;
		TextureLoader.LoadTexture(activeRow.transform.FindChild("LaborShowWindow"), iconURL, null, 1, true);
		
		// 描画対象として追加
		return activeRow.transform;
	}
	
	// 全行数
	public override int GetItemCount(){
		return items.Count;
	}
	
	public void ClearItems() {
		items.Clear();
	}
}
