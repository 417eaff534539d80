/*
 * Renders one labor entry as a tappable cell. Initialize resets and fills the labels, the rarity
 * and attribute markers, the icon, the experience gauge and the background state. It also shows
 * the attendance sprite when the entry's instance id is in LaborTraining.mInstance.mWorkList.
 * PushUnit hands the entry to the training screen as its base, unless the entry is at max level,
 * in which case a message is shown. ShowDetail builds an info dialog whose skills are looked up in
 * the master list and whose avatar loads asynchronously. Update pulls any positive local z back to
 * zero every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseLaborUnit : MonoBehaviour
{
	public UILabel mName;
	public UILabel mAbility;
	public UILabel mMotenashi;
	public UILabel mLevel;
	public UILabel mMaxLevel;
	public UISprite mAttendance;
	public GameObject mIconObj;
	public GameObject mSelectBG;
	public GameObject mNotSelectBG;
	public GameObject mLevelMax;
	public bool mSelectable = false;
	public UIFilledSprite mExpGauge;

	/// <summary>
	/// One marker per rarity. Initialize hides all of them, then shows index Rarity - 1, so Rarity
	/// must lie in 1..array length (7 by default).
	/// </summary>
	public GameObject[] mRarity = new GameObject[7];
	/// <summary>
	/// Works like the rarity markers: index Attribute - 1 is shown, so Attribute must lie in
	/// 1..array length (5 by default).
	/// </summary>
	public GameObject[] mAttribute = new GameObject[5];

	private ItemLabor mItemLabor;

	public void Initialize(ItemLabor itemLabor)
	{
		mItemLabor = itemLabor;

		// All markers are hidden first so that only the one chosen below stays visible, even on an
		// instance reused from the pool.
		for (int i = 0; i < mRarity.Length; i++) {
			mRarity[i].SetActive(false);
		}
		for (int i = 0; i < mAttribute.Length; i++) {
			mAttribute[i].SetActive(false);
		}

		// Names longer than 6 characters get a line break after the sixth character, so a
		// 9-character name becomes 6 characters, a newline, then 3 characters. The result then
		// goes through SGUtils.GetTrimmingText with 28 and "…".
		if (itemLabor.ItemName.Length > 6) {
			mName.text = itemLabor.ItemName.Insert(6, "\n");
		} else mName.text = itemLabor.ItemName;
		mName.text = SGUtils.GetTrimmingText(mName.text, 28, "…");
		mRarity[itemLabor.Rarity - 1].SetActive (true);
		mAttribute[itemLabor.Attribute - 1].SetActive(true);
		mAbility.text = itemLabor.Ability.ToString();
		mMotenashi.text = itemLabor.Motenashi.ToString();
		mLevel.text = itemLabor.level.ToString();
		mMaxLevel.text = itemLabor.maxLevel.ToString();
		
		TextureLoader.LoadTexture( mIconObj, itemLabor.IconURL);
		
		mNotSelectBG.SetActive(false);
		// The fill is baseExp divided by nextExp as floats; for example, 30/120 gives 0.25.
		mExpGauge.fillAmount = (float)itemLabor.baseExp/(float)itemLabor.nextExp;
		mLevelMax.SetActive(itemLabor.isMaxLevel);
		// Max-level entries switch to the not-selected background and a red level number. PushUnit
		// reads mNotSelectBG to decide whether a tap goes through.
		mSelectBG.SetActive(true);
		if(mItemLabor.isMaxLevel)
		{
			mSelectBG.SetActive(false);
			mNotSelectBG.SetActive(true);
			mLevel.color = new Color(1,0,0);
		}
		else
		{
			mLevel.color = new Color(0,0,0);
		}

		if(LaborTraining.mInstance.mWorkList.Contains(mItemLabor.InstanceId))
		{
			mAttendance.gameObject.SetActive(true);
		}
		else
		{
			mAttendance.gameObject.SetActive(false);
		}

	}

	private void PushUnit()
	{
		// A max-level entry only gets a message naming it and its max level. Any other entry is
		// passed to PushBase, and only while the not-selected background is hidden.
		if(mItemLabor.isMaxLevel)
		{
			MessageDialog.ShowMessage( mItemLabor.ItemName + "\nは強化できないぜ！！\n\n[FF0000]※レベルの最大は" + mItemLabor.maxLevel.ToString() + "です");
		}
		else if(!mNotSelectBG.activeSelf)
		{
			LaborTraining.mInstance.PushBase(mItemLabor);
		}
	}

	private void ShowDetail()
	{
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogBeitInfo");
		DialogBeitInfo dialogInfo = dialog.GetComponent<DialogBeitInfo>();
		dialogInfo.Init();
		dialogInfo.Name = mItemLabor.ItemName;
		dialogInfo.Ability = mItemLabor.Ability;
		dialogInfo.Motenashi = mItemLabor.Motenashi;
		
		dialogInfo.Description = mItemLabor.Description;
		dialogInfo.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + mItemLabor.Rarity.ToString();
		dialogInfo.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + mItemLabor.Attribute.ToString();
		
		List< ItemLaborSkill > laborSkillList = StatusAccessor.Status.Master.LaborSkill;
		
		ItemLaborSkill itemLaborSkill;
		// Each skill id is matched against the master LaborSkill list, and ids with no match are
		// skipped.
		for( int i=0; i<mItemLabor.Skills.Length; i++)
		{
			itemLaborSkill = laborSkillList.Find( iItemLaborSkill => iItemLaborSkill.ItemId == mItemLabor.Skills[i]);
			if(itemLaborSkill != null)
			{
				dialogInfo.SkillSet(itemLaborSkill);
			}
		}
		
		GameObject avatarWindow = dialog.transform.FindChild("AvatarWindow").gameObject;
		Root root = avatarWindow.GetComponent<Root>();

		// The avatar is set up in a callback after loading and is left untouched on failure. The
		// dialog itself is shown right away without waiting for the avatar.
		AvatarBuilder.GetLaborAvatar (root, mItemLabor.ItemId, delegate(Avatar iAvatar, bool iSuccess) {
			if(iSuccess) {
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir(Avatar.ACT_STAND, Avatar.DIR_FRONT);
				Avatar.ScaleAndOffset( iAvatar, mItemLabor.OffsetX, mItemLabor.OffsetY, mItemLabor.Scale );
			}
		});
		
		DialogManager.Instance.Show(null, dialog);
	}
	
	void Update()
	{
		// なんかちょくちょくzが+になるので対応。
		if (this.gameObject.transform.localPosition.z > 0) {
			Vector3 pos = this.gameObject.transform.localPosition;
			pos.z = 0;
			this.gameObject.transform.localPosition = pos;
		}
	}

}
