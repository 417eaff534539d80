/*
 * Shows one worker slot in one of three states: a filled worker card, an assigned but empty slot,
 * or a blank none state. Each state method toggles the same six objects so that exactly one of the
 * three backgrounds is active. Both Init overloads fill the rarity and attribute sprites and the
 * labels, and start an avatar load that completes in a callback. PushLaborIcon hands the
 * remembered slot number to the shared LaborEditWorker instance.
 */
using System;
using UnityEngine;

public class LaborEditWorkerIcon : MonoBehaviour
{
	public GameObject mAvaterWindow;
	public GameObject mInfoObj;
	public GameObject mStatusObj;
	public GameObject mLaborBg;
	public GameObject mNotSetLaborBg;
	public GameObject mNoneBg;

	public UISprite mRarity;
	public UISprite mAttribute;
	public UILabel  mNameLabel;
	public UILabel  mServiceLabel;
	public UILabel  mMotenashiLabel;

	public ItemLabor mItemLabor;
	/// <summary>
	/// -1 means no slot is assigned; only Init with a non-negative slotNum and SetNotSetLaborBg
	/// overwrite it.
	/// </summary>
	public int mSlotNum = -1;

	public void Init(APILaborAllLaborInfoWithSkill.LaborItem laborItem, int slotNum = -1)
	{
		// A negative or omitted slotNum keeps the previous slot number.
		if (slotNum >= 0) {
		    mSlotNum = slotNum;
		}
		
	    mItemLabor = new ItemLabor(laborItem);

		mAvaterWindow.SetActive(true);
		mStatusObj.SetActive(true);
		mInfoObj.SetActive(true);
		mLaborBg.SetActive(true);
		mNotSetLaborBg.SetActive(false);
		mNoneBg.SetActive(false);

		// For example, rarity 3 selects the sprite kyo_icon_rare3.
		mRarity.spriteName = "kyo_icon_rare" + mItemLabor.Rarity.ToString();
		mAttribute.spriteName = "kyo_attribute_l" + mItemLabor.Attribute.ToString();

		// 名前は改行入れます
		if( mItemLabor.ItemName.Length > 6 )
			mNameLabel.text = mItemLabor.ItemName.Insert(6, "\n");
		else
			mNameLabel.text = mItemLabor.ItemName;

		mMotenashiLabel.text = mItemLabor.Motenashi.ToString();
		mServiceLabel.text = mItemLabor.Ability.ToString();

		var root = mAvaterWindow.GetComponent<Root>();
		// The callback uses the worker captured here, so a later Init does not change which offsets it
		// applies.
		var labor = mItemLabor;
		// On failure the callback does nothing, so the avatar keeps its default setup.
		AvatarBuilder.GetLaborAvatar(root, labor.ItemId, (Avatar iAvatar, bool iSuccess) => {
			if( iSuccess == true ) {
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND", "F");
				Avatar.ScaleAndOffset(iAvatar, labor.OffsetX, labor.OffsetY, labor.Scale);
			}
		});
	}

	public void Init(ItemLabor item)
	{
	    mItemLabor = item;

		mAvaterWindow.SetActive(true);
		mInfoObj.SetActive(true);
		mStatusObj.SetActive(true);
		mLaborBg.SetActive(true);
		mNotSetLaborBg.SetActive(false);
		mNoneBg.SetActive(false);

		mRarity.spriteName = "kyo_icon_rare" + mItemLabor.Rarity.ToString();
		mAttribute.spriteName = "kyo_attribute_l" + mItemLabor.Attribute.ToString();
		// Unlike the other overload, this one does not split the name after six characters.
		mNameLabel.text = mItemLabor.ItemName;
		mMotenashiLabel.text = mItemLabor.Motenashi.ToString();
		mServiceLabel.text = mItemLabor.Ability.ToString();

		var root = mAvaterWindow.GetComponent<Root>();
		var labor = mItemLabor;
		AvatarBuilder.GetLaborAvatar(root, labor.ItemId, (Avatar iAvatar, bool iSuccess) => {
			if( iSuccess == true ) {
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND", "F");
				Avatar.ScaleAndOffset(iAvatar, labor.OffsetX, labor.OffsetY, labor.Scale);
			}
		});
	}

	public void SetNotSetLaborBg(int slotNum)
	{
		mSlotNum = slotNum;
		// Clearing mItemLabor marks the slot as holding no worker while keeping the slot number
		// for PushLaborIcon.
		mItemLabor = null;

		mAvaterWindow.SetActive(false);
		mInfoObj.SetActive(false);
		mStatusObj.SetActive(false);
		mLaborBg.SetActive(false);
		mNotSetLaborBg.SetActive(true);
		mNoneBg.SetActive(false);
	}
	
	public void SetNoneLaborBg()
	{
		// mSlotNum is left as it was.
		mItemLabor = null;

		mAvaterWindow.SetActive(false);
		mInfoObj.SetActive(false);
		mStatusObj.SetActive(false);
		mLaborBg.SetActive(false);
		mNotSetLaborBg.SetActive(false);
		mNoneBg.SetActive(true);
	}

    private void PushLaborIcon()
    {
        // The slot number is stored first so that the shared editor's PushLaborIcon can read which
        // slot this icon represents.
        LaborEditWorker.mInstance.mSelectSlotNum = mSlotNum;
        LaborEditWorker.mInstance.PushLaborIcon();
    }
	
	void Update()
	{
	}
}
