/*
 * Shows one material labor required for evolution as an icon with its needed count, owned count
 * and attribute. Initialize loads the icon texture and caps the owned count for display.
 * ShowDetail swaps the evolution confirmation dialog for a labor info dialog. OnDetailHide reopens
 * the confirmation when that info dialog closes.
 */
using UnityEngine;
using System.Collections;

public class NeedEvolveLaborIcon : MonoBehaviour {
	public string mLaborId;
	public GameObject mIcon;
	public UISprite mRarity;
	public UILabel mNeed,mPossess;
	public UISprite mAttribute;

	// Use this for initialization
	public void Initialize(string laborId,int need,int possess){
		mLaborId=laborId;

		// Looks up the ability master by labor id; its Attribute picks the small attribute sprite
		// below.
		ItemLaborAbility itemAbility = StatusAccessor.Status.Master.LaborAbilityList.Find(ability=>laborId == ability.LaborId);

		//アイコンのテクスチャを読み込む
		string uri = URLs.ResURL + "imagedata/icon/item/6/" + laborId + ".png";
		TextureLoader.LoadTexture(mIcon, uri, null, 1, true);
		
		// Counts of 99 or more display as 99 in red, so the label never exceeds two digits.
		if (possess >= 99)  {
			possess = 99;
			mPossess.color = Color.red;
		} 
		// Owning none is also highlighted in red; counts from 1 to 98 keep the label's default
		// colour.
		if (possess == 0) {
			mPossess.color = Color.red;
		}

		//必要数と所持数
		mNeed.text=need.ToString();
		mPossess.text=possess.ToString();

		//属性
		mAttribute.spriteName="kyo_attribute_s"+itemAbility.Attribute.ToString();
	}

	private void ShowDetail(){

		//ラボ情報を取得する
		ItemLabor item = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", this.mLaborId);

		//編集ダイアログを作成
		var dialog = DialogManager.Instance.CreateDialog("DialogBeitInfo");
		DialogBeitInfo dialogScript = dialog.GetComponent<DialogBeitInfo>();

		//アバターのセットアップは最後にやる
		dialogScript.Init();
		
		dialogScript.Name = item.ItemName;
		dialogScript.Ability = item.Ability;
		dialogScript.Motenashi = item.Motenashi;
		dialogScript.Description = item.Description;
		dialogScript.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + item.Rarity;
		
		dialogScript.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + item.LaborAbility.Attribute;
		
		//習得スキルが登録してあればセットする
		var skillList = StatusAccessor.Status.Master.LaborSkill;
		// Skill ids with no match in the skill master are skipped silently.
		for(int i=0;i<item.Skills.Length;++i){
			ItemLaborSkill laborSkill = skillList.Find(iItemLaborSkill=>
			                                           iItemLaborSkill.ItemId == item.Skills[i]);
			
			if(laborSkill != null){
				dialogScript.SkillSet(laborSkill);
			}
		}
		
		//アバターのセットアップ
		GameObject obj = dialog.transform.FindChild("AvatarWindow").gameObject;
		Sprite sprite = obj.GetComponent<Root>();
		
		// The avatar is built asynchronously after the dialog's fields are filled; on failure the
		// avatar window stays empty.
		AvatarBuilder.GetLaborAvatar(sprite, item.ItemId, delegate(Avatar iAvatar, bool iSuccess)
		                             {
			if (iSuccess)
			{
				//Scale
				iAvatar.Scale = 1.4f;
				
				//表情
				iAvatar.SetFace("R");
				//アクション
				iAvatar.SetActDir("STAND", "F");
				
				//表示調整
				Avatar.ScaleAndOffset(iAvatar,item.OffsetX, item.OffsetY, item.Scale);

			}
		});


		// Only one dialog is up at a time: the confirmation is hidden here, and OnDetailHide shows
		// it again.
		DialogManager.Instance.Hide(DialogLaborEvolveConfirm.mInstance,null);
		DialogManager.Instance.Show(null, dialog, OnDetailHide, 0, false);
	}

	void OnDetailHide(Component sender, Hashtable hash){
		// Recreates the confirmation through its own Show.
		DialogLaborEvolveConfirm.Show();

	}
}
