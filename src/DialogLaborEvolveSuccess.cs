/*
 * Shows the labor produced by an evolution, looked up in the item master through
 * APILaborEvolveLabor.LaborId. Show instantiates the prefab, Initialize fills the name, rarity and
 * attribute sprites, stats, avatar and skill rows, and DialogManager then displays it. Closing by
 * button or back hides it, resets LaborEvolve's list adapter, and requests all labor info for the
 * player's shop so the list can be rebuilt.
 */
using UnityEngine;

public class DialogLaborEvolveSuccess : BaseDialog {
	public GameObject mAvatorRoot;
	public UISprite mRarity;
	public UISprite mAttribute;
	public UILabel mLaborName;
	public UILabel mService;
	public UILabel mMotenashi;
	public UILabel mDescription;
	public GameObject SkillPanel;
	public GameObject SkillUnit;
	
	public static GameObject Show()
	{
		// インスタンス化、リソースからのロード
		GameObject dialog = Instantiate(Resources.Load(("DialogLaborEvolveSuccess"))) as GameObject;
		// 情報の更新　　
		dialog.GetComponent<DialogLaborEvolveSuccess>().Initialize();
		// ダイアログを出す
		DialogManager.Instance.Show(null, dialog, null);
		return dialog;
	}
	
	public void Initialize () {
		// データの取得
		var itemMaster  = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", APILaborEvolveLabor.LaborId);

		// 表示データの更新
		mLaborName.text = itemMaster.ItemName;
		mRarity.spriteName = "kyo_icon_rare" + itemMaster.Rarity.ToString();
		mAttribute.spriteName = "kyo_attribute_l" + itemMaster.LaborAbility.Attribute.ToString();
		mService.text = itemMaster.Ability.ToString();
		mMotenashi.text = itemMaster.Motenashi.ToString();
		mDescription.text = itemMaster.Description;
		
		//　アバター表示
		Sprite laborRoot = mAvatorRoot.GetComponent<Root>();
		
		// The avatar callback applies the master's scale and offset only when loading succeeds.
		AvatarBuilder.GetLaborAvatar(laborRoot,APILaborEvolveLabor.LaborId,
		                             (Avatar iAvatar, bool iSuccess) =>
		                             {
			if(iSuccess)
			{
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND","F");
				Avatar.ScaleAndOffset(iAvatar,itemMaster.OffsetX, itemMaster.OffsetY, itemMaster.Scale);
			}	
		});
				
		// スキル群の更新、各スキル
		var skillMaster = StatusAccessor.Status.Master.LaborSkill;
		for(int i = 0;i < itemMaster.Skills.Length;i++){
			var skill = skillMaster.Find(iItemLaborSkill => iItemLaborSkill.ItemId == itemMaster.Skills[i]);
			// The loop stops at the first skill id missing from the master, so skills [A, missing,
			// C] show only A.
			if (skill == null)
				break;
			SkillSet(skill, i);		
		}		
	}
	
	void PushClose()
	{
		DialogManager.Instance.Hide(this);
		// 結果表示
		LaborEvolve.mInstance.AdapterInit();
		APILaborAllLaborInfo.Exec(LaborEvolve.mInstance,StatusAccessor.Status.MyStatus.ShopID);
	}
	
	public override void PressBack()
	{
		PushClose();
	}
	/// <summary>
	/// The index is used only in the row's name; Reposition after each row lays out the grid again.
	/// </summary>
	public void SkillSet(ItemLaborSkill item, int index){
		GameObject obj = Instantiate(SkillUnit) as GameObject;
		obj.transform.parent = SkillPanel.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.name = "skill" + index;
		obj.transform.FindChild("Name").GetComponent<UILabel>().text = item.ItemName;
		obj.transform.FindChild("Description").GetComponent<UILabel>().text = item.Description;
		SkillPanel.GetComponent<UIGrid>().Reposition();
	}	
}
