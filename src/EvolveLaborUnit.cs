/*
 * One row of the evolution list. Initialize stores the labor and sets the name, level, experience
 * gauge, stats, icon, background and rarity and attribute markers. PushUnit uses the stored labor
 * to pick the evolution base and request its branches, ShowDetail opens DialogBeitInfo for it, and
 * Update keeps the row's local z from going above 0.
 */
using UnityEngine;

// バイトのデータアダプターのアイテムクラス
public class EvolveLaborUnit : MonoBehaviour{
	
	public UILabel mName;
	public UILabel mAbility;
	public UILabel mMotenashi;
	public UILabel mLevel;
	public UILabel mMaxLevelLabel;
	public UIFilledSprite mExpGauge;
	public GameObject mIconObj;

	public GameObject[] mRarity = new GameObject[7];
	public GameObject[] mAttribute = new GameObject[5];
	public GameObject mSelectBG;
	public GameObject mNotSelectBG;

	public GameObject mLevelMax;

	private ItemLabor mItemLabor = null;

	public void Initialize(ItemLabor itemLabor)
	{
		mItemLabor = itemLabor;

		// バイト名

		if(itemLabor.ItemName.Length > 6)
		{
			// Names longer than 6 characters get a line break after the sixth, so an 8-character
			// name becomes 6 characters, a newline, then 2.
			mName.text = itemLabor.ItemName.Insert(6,"\n");
		}
		else
		{
			mName.text = itemLabor.ItemName;
		}
		if(itemLabor.isMaxLevel){
			mLevelMax.SetActive(true);
			mExpGauge.fillAmount = 1.0f;
			mLevel.color = new Color(1.0f,0.0f,0.0f);
		}else{
			mLevelMax.SetActive(false);
			// The gauge is the fraction of experience toward the next level, for example baseExp
			// 30 and nextExp 120 give 0.25; max-level labors get a full gauge and red level text
			// instead.
			mExpGauge.fillAmount = (float)itemLabor.baseExp / (float)itemLabor.nextExp;
			mLevel.color = new Color(0.0f,0.0f,0.0f);
		}

		mName.text = SGUtils.GetTrimmingText(mName.text, 28, "…");
		mAbility.text = itemLabor.Ability.ToString();
		mMotenashi.text = itemLabor.Motenashi.ToString();
		mLevel.text = itemLabor.level.ToString();
		mMaxLevelLabel.text = itemLabor.maxLevel.ToString();

		// 選択バイトか否か
		TextureLoader.LoadTexture(mIconObj, itemLabor.IconURL, null, 1, true);

		// IsEvolvable chooses which background shows; PushUnit checks the same flag.
		mSelectBG.SetActive(mItemLabor.IsEvolvable);
		mNotSelectBG.SetActive(!mItemLabor.IsEvolvable);

		//　属性エリア
		var offset1 = 0;
		// Every marker is hidden first because pooled rows may still show the previous labor's
		// markers.
		for(offset1 = 0;offset1 < mRarity.Length;offset1++){
			mRarity[offset1].SetActive(false);
		}
		var offset = 0;
		for(offset = 0;offset < mAttribute.Length;offset++){
			mAttribute[offset].SetActive(false);
		}
		// 属性などを設定
		mRarity[itemLabor.Rarity - 1].SetActive(true);
		mAttribute[itemLabor.Attribute - 1].SetActive(true);
	}

	void PushUnit(){
		if(mItemLabor.IsEvolvable){
			// The base labor is stored before the request because DialogLaborEvolveConfirm later
			// reads it from LaborEvolve.mInstance.
			LaborEvolve.mInstance.mBaseItemLabor = mItemLabor;
			APILaborEvolutionBranch.Exec(LaborEvolve.mInstance,mItemLabor.InstanceId);
		}else{
			MessageDialog.ShowMessage("このバイトは進化できないよ",null);
		}
	}

	// 該当者の詳細を見る
	void ShowDetail()
	{
		// インスタンス化、リソースからのロード
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogBeitInfo");
		
		// 情報の更新　　
		DialogBeitInfo beitInfo = dialog.GetComponent<DialogBeitInfo>();
		beitInfo.Init();
		beitInfo.Name = mItemLabor.ItemName;
		beitInfo.Ability = mItemLabor.Ability;
		beitInfo.Motenashi = mItemLabor.Motenashi;
		beitInfo.Description = mItemLabor.Description;
		beitInfo.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + mItemLabor.Rarity.ToString();
		
		beitInfo.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + mItemLabor.Attribute.ToString();
		
		// スキル群の更新、各スキル
		var skillMaster = StatusAccessor.Status.Master.LaborSkill;
		for(int i = 0;i < mItemLabor.Skills.Length;i++){
			var skill = skillMaster.Find(iItemLaborSkill => iItemLaborSkill.ItemId == mItemLabor.Skills[i]);
			if (skill != null){
				beitInfo.SkillSet(skill);
			}
		}
		
		//　アバター表示
		GameObject detailAvatar = dialog.transform.FindChild("AvatarWindow").gameObject;
		Sprite detailRoot = detailAvatar.GetComponent<Root>();
		
		AvatarBuilder.GetLaborAvatar(detailRoot,mItemLabor.ItemId,
		                             (Avatar iAvatar, bool iSuccess) =>
		{
			if(iSuccess)
			{
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND","F");
				Avatar.ScaleAndOffset(iAvatar,mItemLabor.OffsetX, mItemLabor.OffsetY, mItemLabor.Scale);
			}	
		});
		
		DialogManager.Instance.Show(null,dialog,null);
	}

	void Update(){
		// Checked every frame; a positive z is reset to 0, while negative or zero values are left
		// alone.
		if(gameObject.transform.localPosition.z > 0){
			Vector3 pos = gameObject.transform.localPosition;
			pos.z = 0;
			gameObject.transform.localPosition = pos;
		}
	}
}
