/*
 * Shows a confirmation dialog that compares the worker now in the selected slot with the worker
 * proposed to replace them, side by side. Show loads the prefab from Resources, fills it through
 * Initilalize and then passes it to DialogManager. Initilalize reads both workers from
 * LaborEditWorker.mInstance, so mSelectSlotNum and mChangeItemLabor must be set before Show is
 * called. PushOK hides the dialog and then applies the swap through LaborEditWorker.ChangeLabor;
 * PushCancel only hides it.
 */
using UnityEngine;

/** 労働者変更ダイアログ*/
public class DialogLaborEditChange : MonoBehaviour
{
	//===================================================================
	// @Params
	//===================================================================
	public GameObject[] mLaborAvatar;	// アバター
	/// <summary>
	/// Every array here uses index 0 for the worker now in the slot and index 1 for the
	/// replacement, so each needs at least two elements.
	/// </summary>
	public UILabel[] mMotenashi;	// 気配り
	public UILabel[] mService;	// 能力
	public UILabel[] mSkill;	// スキル名
	/// <summary>
	/// The indicator is shown only when a worker has more than two skills, because only the first
	/// two are listed.
	/// </summary>
	public GameObject[] mEtc;	// 他にもありまーす
	public UISprite[] mAttribute;	// 属性
	public UISprite[] mRarity;	// レアリティ
	public UILabel[] mName;	// 名前

	//===================================================================
	// @Method
	//===================================================================
	public static GameObject Show()
	{
		GameObject dialog = Instantiate(Resources.Load("DialogLaborEditChange")) as GameObject;
		DialogLaborEditChange instance = dialog.GetComponent<DialogLaborEditChange>();

		// Labels are filled before DialogManager.Show, so the dialog already holds its data when
		// it is displayed.
		instance.Initilalize();

		DialogManager.Instance.Show(null, dialog);
		return dialog;
	}

	/* 初期化処理 */
	public void Initilalize()
	{
		// 現在の済んでいる人
		ItemLabor liveWorker = LaborEditWorker.mInstance.mLaborEditWorkerIconList[LaborEditWorker.mInstance.mSelectSlotNum].GetComponent<LaborEditWorkerIcon>().mItemLabor;

		// 労働者のスプライトのデータ
		Sprite root = mLaborAvatar[0].GetComponent<Root>();
		// The callback sets scale, face and pose only when the build succeeds; on failure the
		// avatar area is left as it is.
		AvatarBuilder.GetLaborAvatar(root, liveWorker.ItemId, delegate (Avatar iAvatar, bool iSuccess)
		{
			if (iSuccess)
			{
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND", "F");
				Avatar.ScaleAndOffset(iAvatar, liveWorker.OffsetX, liveWorker.OffsetY, liveWorker.Scale);
			}
		});

		// 労働者のデータセット
		mName[0].text = liveWorker.ItemName;
		mMotenashi[0].text = liveWorker.Motenashi.ToString();
		mService[0].text = liveWorker.Ability.ToString();
		mSkill[0].text = string.Empty;	// 初期化
		mEtc[0].SetActive(false);	// リセット
		// Sprite names are the prefix plus the value's text, so an Attribute of 3 selects
		// "kyo_attribute_l3".
		mAttribute[0].spriteName = "kyo_attribute_l" + liveWorker.Attribute.ToString();
		mRarity[0].spriteName = "kyo_icon_rare" + liveWorker.Rarity.ToString();
		if (liveWorker.Skills.Length > 2)
		{
			mEtc[0].SetActive(true);
		}

		for (int count = 0; count < liveWorker.Skills.Length; count++)
		{
			// This stops the loop after indices 0 and 1, which caps the listed skills at two.
			if(count >= 2)
			{
				break;
			}

			// This is a linear search of the master skill list by id; an unknown id returns null
			// and that skill is skipped without leaving a blank line.
			ItemLaborSkill tItemLaborSkill = StatusAccessor.Status.Master.LaborSkill.Find(delegate(ItemLaborSkill iItemLaborSkill)
			{
				return iItemLaborSkill.ItemId == liveWorker.Skills[count];
			});

			if (tItemLaborSkill != null)
			{
				// スキルの文字数制限
				string stmpText;
				// A 15-character name becomes its first 13 characters plus the ellipsis, 14 in
				// all; a name of exactly 13 characters is kept whole.
				if(tItemLaborSkill.ItemName.Length > 13)
				{
					stmpText = tItemLaborSkill.ItemName.Remove(13) + "…";
				}
				else
				{
					stmpText = tItemLaborSkill.ItemName;
				}
				// Each entry ends in a newline, so two skills give two lines followed by a
				// trailing break.
				mSkill[0].text += stmpText + "\n";
			}
		}

		// 変更項目の労働者
		ItemLabor changeLabor = LaborEditWorker.mInstance.mChangeItemLabor;
		// The second half repeats the same steps for the replacement worker at index 1.
		Sprite root2 = mLaborAvatar[1].GetComponent<Root>();

		AvatarBuilder.GetLaborAvatar(root2, changeLabor.ItemId, delegate (Avatar iAvatar, bool iSuccess)
		{
			if (iSuccess)
			{
				iAvatar.Scale = 1.4f;
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND", "F");
				Avatar.ScaleAndOffset(iAvatar, changeLabor.OffsetX, changeLabor.OffsetY, changeLabor.Scale);
			}
		});

		// 労働者のデータセット
		mName[1].text = changeLabor.ItemName;
		mMotenashi[1].text = changeLabor.Motenashi.ToString();
		mService[1].text = changeLabor.Ability.ToString();
		mSkill[1].text = string.Empty;	// 初期化
		mEtc[1].SetActive(false);	// リセット
		mAttribute[1].spriteName = "kyo_attribute_l" + changeLabor.Attribute.ToString();
		mRarity[1].spriteName = "kyo_icon_rare" + changeLabor.Rarity.ToString();
		if (changeLabor.Skills.Length > 2)
		{
			mEtc[1].SetActive(true);
		}

		for (int count = 0; count < changeLabor.Skills.Length; count++)
		{
			if (count >= 2)
			{
				break;
			}
			ItemLaborSkill tItemLaborSkill = StatusAccessor.Status.Master.LaborSkill.Find(delegate (ItemLaborSkill iItemLaborSkill)
			{
				return iItemLaborSkill.ItemId == changeLabor.Skills[count];
			});
			if (tItemLaborSkill != null)
			{
				// スキルの文字数制限
				string stmpText;
				if (tItemLaborSkill.ItemName.Length > 13)
				{
					stmpText = tItemLaborSkill.ItemName.Remove(13) + "…";
				}
				else
				{
					stmpText = tItemLaborSkill.ItemName;
				}

				mSkill[1].text += stmpText + "\n";
			}
		}
	}

	/** 変更を確認済み */
	private void PushOK()
	{
		// The dialog is hidden first; the slot change is applied afterwards.
		DialogManager.Instance.Hide(this);

		// 処理
		LaborEditWorker.mInstance.ChangeLabor(LaborEditWorker.mInstance.mChangeItemLabor);
	}

	/** 変更をやめる */
	private void PushCancel()
	{
		DialogManager.Instance.Hide(this);
	}
}
