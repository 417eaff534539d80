/*
 * Drives one labor cell in the list screens. Initialize fills the name, stats, rarity and
 * attribute markers, skill badges and icon from an ItemLabor, then sets state markers according to
 * the current scene name. The cell reads and writes state owned by LaborEditWorker.mInstance,
 * chiefly mSelectItemLaborList, which maps slot indexes to chosen labors and is used by
 * Initialize, PushUnit and Update. PushUnit handles a tap: it opens a detail dialog in LaborInfo,
 * checks eligibility and opens a delivery dialog in DeliveryLaborSelect, and selects, adds or
 * removes the worker in LaborEditWorker. IconLoad, the icon's load callback, and Update grey out
 * or restore the cell and keep its selection number in step with that map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// mItemLabor is set only by Initialize and read by every other method, so Initialize must run
/// before a tap, the icon-load callback or the first Update reaches this cell.
/// </summary>
public class LaborEditWorkerUnit : MonoBehaviour
{
	/// <summary>
	/// レアリティスプライトリスト
	/// </summary>
	public GameObject[] mRarity = new GameObject[7];
	/// <summary>
	/// 属性スプライトリスト
	/// </summary>
	public GameObject[] mAttribute = new GameObject[5];
	/// <summary>
	/// 背景オブジェクト
	/// </summary>
	public GameObject mBg;
	/// <summary>
	/// 選択枠オブジェクト
	/// </summary>
	public GameObject mSelectFrameObj;
	/// <summary>
	/// 出勤オブジェクト
	/// </summary>
	public GameObject mAttendanceObj;
	/// <summary>
	/// もてなしオブジェクト
	/// </summary>
	public GameObject mMotenashiObj;
	/// <summary>
	/// タワーオブジェクト
	/// </summary>
	public GameObject mTowerObj;
	/// <summary>
	/// 出前オブジェクト
	/// </summary>
	public GameObject mDeliveryObj;
	/// <summary>
	/// 選択番号の親オブジェクト
	/// </summary>
	public GameObject mSelectNumObj;
	/// <summary>
	/// 名前ラベル
	/// </summary>
	public UILabel mName;
	/// <summary>
	/// 選択番号ラベル
	/// </summary>
	public UILabel mSelectNum;
	/// <summary>
	/// 美味しさラベル
	/// </summary>
	public UILabel mAbility;
	/// <summary>
	/// もてなしラベル
	/// </summary>
	public UILabel mMotenashi;
	/// <summary>
	/// アイコン親オブジェ
	/// </summary>
	public GameObject mIconObj;
	/// <summary>
	/// ItemLaborクラス
	/// </summary>
	private ItemLabor mItemLabor;
	/// <summary>
	/// 選択できるか
	/// </summary>
	public bool selectable;

	/// <summary>
	/// Enabled by Initialize only when at least one of the labor's skill ids matches a master skill
	/// whose IsConsumable is false.
	/// </summary>
	public GameObject skillIcon;
	/// <summary>
	/// Active only when cSkillList has entries; Initialize places it at the local origin when
	/// skillIcon is visible and at x 30 when it is not.
	/// </summary>
	public GameObject cSkillObj;
	/// <summary>
	/// Shows the cSkillList count; Initialize, IconLoad and Update colour it red once the count
	/// reaches 3, the same limit PushUnit uses to refuse a delivery.
	/// </summary>
	public UILabel cSkillLabel;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="itemLabor">ItemLaborインスタンス</param>
	public void Initialize(ItemLabor itemLabor)
	{
		// Reset to true on every Initialize; Update may change it in the all-select edit mode, and
		// PushUnit ignores taps while it is false.
		selectable = true;
		mItemLabor = itemLabor;
		skillIcon.SetActive(false);

		// Each skill id is found by a linear search of the master list; ids with no master entry
		// are skipped, and the loop stops at the first non-consumable match.
		List<ItemLaborSkill> itemLaborSkillList = StatusAccessor.Status.Master.LaborSkill;
		for (int i = 0; i < mItemLabor.Skills.Length; i++)
		{
			ItemLaborSkill itemLaborSkill;
			itemLaborSkill = itemLaborSkillList.Find(iItemLaborSkill => iItemLaborSkill.ItemId == mItemLabor.Skills[i]);
			if (itemLaborSkill != null)
			{
				if (!itemLaborSkill.IsConsumable)
				{
					skillIcon.SetActive(true);
					break;
				}
			}
		}

		if (mItemLabor.cSkillList.Count == 0)
		{
			cSkillObj.SetActive(false);
		}
		else
		{
			cSkillObj.SetActive(true);

			// skillIcon was set by the search above, so this reads its result: with the icon
			// hidden, the count badge shifts 30 units along x.
			if (skillIcon.activeSelf)
			{
				cSkillObj.transform.localPosition = Vector3.zero;
			}
			else
			{
				cSkillObj.transform.localPosition = new Vector3(30f, 0, 0);
			}

			cSkillLabel.text = mItemLabor.cSkillList.Count.ToString();

			if (mItemLabor.cSkillList.Count >= 3)
			{
				cSkillLabel.color = new Color(1f, 0f, 0f);
			}
		}
	
		// Every marker is hidden first, so only the ones chosen below for this rarity, attribute
		// and scene state end up visible, even when Initialize runs again on the same cell.
		for (int i = 0; i < mRarity.Length; i ++)
			mRarity[i].SetActive(false);

		for (int i = 0; i < mAttribute.Length; i++)
			mAttribute[i].SetActive(false);

		mAttendanceObj.SetActive(false);
		mMotenashiObj.SetActive(false);
		mTowerObj.SetActive(false);
		mDeliveryObj.SetActive(false);
		mSelectFrameObj.SetActive(false);
		mSelectNumObj.SetActive(false);

        // Names longer than 10 characters are cut to their first 9 plus an ellipsis, so a
        // 14-character name shows as 10 characters; a name of exactly 10 is kept whole.
        if (itemLabor.ItemName.Length > 10)
        {
            this.mName.text = itemLabor.ItemName.Remove(9) + "…";
        }
        else
        {
            this.mName.text = itemLabor.ItemName;
        }
		this.mAbility.text = itemLabor.Ability.ToString();
		this.mMotenashi.text = itemLabor.Motenashi.ToString();

        // IconLoad is passed as the completion callback of this load.
        TextureLoader.LoadTexture(this.mIconObj, itemLabor.IconURL, IconLoad,priority:1,canDefer:true);

		// Rarity and Attribute are 1-based: Rarity 1 shows mRarity[0] and Rarity 7 shows
		// mRarity[6]; a value of 0 or above the array length shows no marker.
		if (itemLabor.Rarity - 1 >= 0 && itemLabor.Rarity - 1 < mRarity.Length)
			mRarity[itemLabor.Rarity - 1].SetActive(true);

		if (itemLabor.Attribute - 1 >= 0 && itemLabor.Attribute - 1 < mAttribute.Length)
			mAttribute[itemLabor.Attribute - 1].SetActive(true);

		// The scene name picks which state markers apply; in any other scene the cell shows only
		// its basic data.
		if (Loader.Instance.CurrentScene.name == "LaborEditWorker")
		{
			// Select mode: the cell is framed if its labor is already placed on one of the edit
			// screen's icons, matched by InstanceId, and the active deck flag picks which marker
			// appears with the frame.
			if (LaborEditWorker.mInstance.mLaborEditSelectObj.activeSelf)
			{
				//酒場デッキ編集モードのとき
				//itemLaborのリストから、idが一致するアイコンがあるか探す
				for (int i = 0; i < LaborEditWorker.mInstance.mLaborEditWorkerIconList.Count; i ++)
				{
					//アイコンにItemLaborがあるとき
					if (
						LaborEditWorker.mInstance.mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor != null &&
						LaborEditWorker.mInstance.mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor.InstanceId == mItemLabor.InstanceId
						)
					{
						if (LaborEditWorker.mInstance.isShopDeck)
						{
							mAttendanceObj.SetActive(true);
						}
						else if (LaborEditWorker.mInstance.isMotenashiDeck)
						{
							mMotenashiObj.SetActive(true);
						}
						else if (LaborEditWorker.mInstance.isTowerDeck)
						{
							mTowerObj.SetActive(true);
						}
						mSelectFrameObj.SetActive(true);
						break;
					}
				}

				//出前勤務中はセット不可
				if (mItemLabor.Status == APIConstant.Labor_Status.WORK_DELIVERY && !mSelectFrameObj.activeSelf)
				{
					// A labor whose Status equals WORK_DELIVERY and is not already framed gets the
					// delivery marker and a frame.
					mDeliveryObj.SetActive(true);
					mSelectFrameObj.SetActive(true);
				}
			}
			else if(LaborEditWorker.mInstance.mLaborEditAllSelectObj.activeSelf)
			{
				//出前勤務中の場合
				if (mItemLabor.Status == APIConstant.Labor_Status.WORK_DELIVERY)
					mDeliveryObj.SetActive(true);

				//表示順変更フラグが立っていない場合
				if (LaborEditWorker.mInstance.mSortFlag == false)
				{
					//選択順に表示をつける
					for (int i = 0; i < LaborEditWorker.mInstance.mLaborEditWorkerIconList.Count; i ++)
					{
						//アイコンにItemLaborがあるとき
						if (
							LaborEditWorker.mInstance.mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor != null &&
							LaborEditWorker.mInstance.mLaborEditWorkerIconList[i].GetComponent<LaborEditWorkerIcon>().mItemLabor.InstanceId == mItemLabor.InstanceId &&
							!LaborEditWorker.mInstance.mSelectItemLaborList.ContainsKey(i)
							)
						{
							// Runs only while mSortFlag is false. The first icon index holding
							// this labor whose key is still free becomes its slot: it shows the
							// index plus 1 and is added to the shared map under that key. The
							// ContainsKey test keeps Add from throwing on a key that is already
							// taken. Example: a labor on icon index 2 with key 2 free shows 3 and
							// is stored under key 2.
							mSelectNumObj.SetActive(true);
							mSelectFrameObj.SetActive(true);
							mSelectNum.text = (i + 1).ToString();
							LaborEditWorker.mInstance.mSelectItemLaborList.Add(i, mItemLabor);
							break;
						}
					}
				}
			}
		}
		else if (Loader.Instance.CurrentScene.name == "LaborInfo" || Loader.Instance.CurrentScene.name == "DeliveryLaborSelect")
		{
			//基本的に出前勤務中のみ表示させないようにする
			if (mItemLabor.Status == APIConstant.Labor_Status.WORK_DELIVERY)
			{
				// Status is compared for equality here, so only the exact WORK_DELIVERY value
				// returns early, and the work markers below are skipped.
				mDeliveryObj.SetActive(true);
				return;
			}

			// Status is tested as bit flags. The combinations go from most bits to fewest, so a
			// labor set in several places matches its full combination first. Those cases stack
			// the markers at x -60 with 45 units between them, while single-flag cases keep the
			// markers' existing positions. Example: SHOP and TOWER set put the attendance marker
			// at y 15 and the tower marker at y -30.
			if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SHOP) > 0 &&
				(mItemLabor.Status & APIConstant.Labor_Status.WORK_SP_SHOP) > 0 &&
				(mItemLabor.Status & APIConstant.Labor_Status.WORK_TOWER) > 0)
			{
				//酒場勤務中、ＳＰ酒場勤務中、タワー勤務中
				mAttendanceObj.SetActive(true);
				mMotenashiObj.SetActive(true);
				mTowerObj.SetActive(true);

				mAttendanceObj.transform.localPosition = new Vector3(-60f, 45f, 0f);
				mMotenashiObj.transform.localPosition = new Vector3(-60f, 0f, 0f);
				mTowerObj.transform.localPosition = new Vector3(-60f, -45f, 0f);
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SP_SHOP) > 0 &&
					(mItemLabor.Status & APIConstant.Labor_Status.WORK_TOWER) > 0)
			{
				//ＳＰ酒場勤務中、タワー勤務中
				mMotenashiObj.SetActive(true);
				mTowerObj.SetActive(true);

				mMotenashiObj.transform.localPosition = new Vector3(-60f, 15f, 0f);
				mTowerObj.transform.localPosition = new Vector3(-60f, -30f, 0f);
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SHOP) > 0 &&
					(mItemLabor.Status & APIConstant.Labor_Status.WORK_TOWER) > 0)
			{
				//酒場勤務中、タワー勤務中
				mAttendanceObj.SetActive(true);
				mTowerObj.SetActive(true);

				mAttendanceObj.transform.localPosition = new Vector3(-60f, 15f, 0f);
				mTowerObj.transform.localPosition = new Vector3(-60f, -30f, 0f);
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_TOWER) > 0)
			{
				//タワー勤務中
				mTowerObj.SetActive(true);
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SHOP) > 0 &&
					(mItemLabor.Status & APIConstant.Labor_Status.WORK_SP_SHOP) > 0)
			{
				//酒場勤務中、ＳＰ酒場勤務中
				mAttendanceObj.SetActive(true);
				mMotenashiObj.SetActive(true);

				mAttendanceObj.transform.localPosition = new Vector3(-60f, 15f, 0f);
				mMotenashiObj.transform.localPosition = new Vector3(-60f, -30f, 0f);
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SP_SHOP) > 0)
			{
				//ＳＰ酒場勤務中
				mMotenashiObj.SetActive(true);
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SHOP) > 0)
			{
				//酒場勤務中
				mAttendanceObj.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Completion callback for the icon load started in Initialize. In the all-select edit mode it
	/// greys the loaded icon when this cell has no selection number and CheckAddable reports no
	/// room. In DeliveryLaborSelect it recolours the whole cell by eligibility and sets the labels
	/// black, with cSkillLabel red at 3 or more only when the labor is eligible.
	/// </summary>
	private void IconLoad(bool success, UnityEngine.Object obj)
	{
		if (Loader.Instance.CurrentScene.name == "LaborEditWorker")
		{
			if (LaborEditWorker.mInstance.mLaborEditAllSelectObj.activeSelf)
			{
				GameObject go = obj as GameObject;

				if (success == true && go != null)
				{
					if (mSelectNumObj.activeSelf == false && LaborEditWorker.mInstance.CheckAddable() == false)
					{
						ColoringUtil.UpdateColor(go, false);
					}
				}
			}
		}
		else if (Loader.Instance.CurrentScene.name == "DeliveryLaborSelect")
		{
			// isAbleFlag mirrors the checks PushUnit makes in the same scene. A delivery Attribute
			// of 0 accepts any labor attribute. A LABOR_REVERTING delivery accepts only the labor
			// whose ItemId equals its LaborId.
			bool isAbleFlag = true;
			//出前勤務の時、アトリビュートの一致を調べる
			if (DeliveryManager.Instance.SelectedDeliveryItem.Attribute != 0)
			{
				if (DeliveryManager.Instance.SelectedDeliveryItem.Attribute != mItemLabor.Attribute)
				{
					isAbleFlag = false;
				}
			}

			//出前のターゲット衆が決められている場合はそこにだけ出せる
			if(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryType == APIConstant.DeliveryType.LABOR_REVERTING)
			{
				if(mItemLabor.ItemId != DeliveryManager.Instance.SelectedDeliveryItem.LaborId)
				{
					isAbleFlag = false;
				}
			}

			//それ以外の状態の(勤務中など)の場合表示を黒くする
			if (mItemLabor.Status != APIConstant.Labor_Status.NONE || isAbleFlag == false)
			{
				// Any Status other than NONE greys the cell here, not only delivery work. These
				// names are passed with false to ColoringUtil.UpdateColor, while the eligible
				// branch calls it with true and no name list.
				string[] when =
				{
					"Bg", "SelectFrame", "AbilityLabel","MotenashiLabel","Ability","Motenashi","Delivery","Attendance","Tower"
				};
				ColoringUtil.UpdateColor(this.gameObject, false, when);
				this.mName.color = new Color(0f, 0f, 0f);
				this.mAbility.color = new Color(0f, 0f, 0f);
				this.mMotenashi.color = new Color(0f, 0f, 0f);
				cSkillLabel.color = new Color(0f, 0f, 0f);
			}
			else
			{
				ColoringUtil.UpdateColor(this.gameObject, true);
				this.mName.color = new Color(0f, 0f, 0f);
				this.mAbility.color = new Color(0f, 0f, 0f);
				this.mMotenashi.color = new Color(0f, 0f, 0f);

				if (mItemLabor.cSkillList.Count >= 3)
				{
					cSkillLabel.color = new Color(1f, 0f, 0f);
				}
				else
				{
					cSkillLabel.color = new Color(0f, 0f, 0f);
				}
			}
		}
	}

	/// <summary>
	/// UnitをタッチしたときにDialogBeitInfoを開く
	/// </summary>
	void PushUnit()
	{
		// Every later branch is skipped while selectable is false. Update sets it to false in the
		// all-select mode when CheckAddable fails for an unnumbered cell.
		if (selectable == false)
			return;

		if (Loader.Instance.CurrentScene.name == "LaborInfo")
		{
			// In LaborInfo a tap only opens the detail dialog, with no status checks.
			ShowDetail();
		}
		else if (Loader.Instance.CurrentScene.name == "DeliveryLaborSelect")
		{
			//出前勤務中は排除
			if (mItemLabor.Status == APIConstant.Labor_Status.WORK_DELIVERY)
				return;

			//出前勤務の時、アトリビュートの一致を調べる
			if (DeliveryManager.Instance.SelectedDeliveryItem.Attribute != 0)
			{
				if (DeliveryManager.Instance.SelectedDeliveryItem.Attribute != mItemLabor.Attribute)
				{
					return;
				}
			}

			//出前のターゲット衆が決められている場合はそこにだけ出せる
			if(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryType == APIConstant.DeliveryType.LABOR_REVERTING)
			{
				if(mItemLabor.ItemId != DeliveryManager.Instance.SelectedDeliveryItem.LaborId)
				{
					return;
				}
			}

			//消費スキルスロットが上限を超えていたらダイアログ
			if (mItemLabor.cSkillList.Count >= 3)
			{
				// From here each refusal shows DialogDeliveryNotSelect with a reason, unlike the
				// silent returns for delivery status, attribute and target above. The flag cases
				// follow the same order as in Initialize, so the message names every place the
				// labor is set.
				DialogDeliveryNotSelect.Show(mItemLabor, "消費スキルスロットが上限を超えています。");
				return;
			}

			//酒場、SP、タワーに配置されていたらダイアログを出して何もしない
			if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SHOP) > 0 &&
				(mItemLabor.Status & APIConstant.Labor_Status.WORK_SP_SHOP) > 0 &&
				(mItemLabor.Status & APIConstant.Labor_Status.WORK_TOWER) > 0)
			{
				DialogDeliveryNotSelect.Show(mItemLabor, "出勤、もてなし、タワー用に設定されています。");
				return;
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SP_SHOP) > 0 &&
					(mItemLabor.Status & APIConstant.Labor_Status.WORK_TOWER) > 0)
			{
				DialogDeliveryNotSelect.Show(mItemLabor, "もてなし、タワー用に設定されています。");
				return;
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SHOP) > 0 &&
					(mItemLabor.Status & APIConstant.Labor_Status.WORK_TOWER) > 0)
			{
				DialogDeliveryNotSelect.Show(mItemLabor, "出勤、タワー用に設定されています。");
				return;
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_TOWER) > 0)
			{
				DialogDeliveryNotSelect.Show(mItemLabor, "タワー用に設定されています。");
				return;
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SHOP) > 0 &&
					(mItemLabor.Status & APIConstant.Labor_Status.WORK_SP_SHOP) > 0)
			{
				DialogDeliveryNotSelect.Show(mItemLabor, "出勤、もてなしに設定されています。");
				return;
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SP_SHOP) > 0)
			{
				DialogDeliveryNotSelect.Show(mItemLabor, "もてなしに設定されています。");
				return;
			}
			else if ((mItemLabor.Status & APIConstant.Labor_Status.WORK_SHOP) > 0)
			{
				DialogDeliveryNotSelect.Show(mItemLabor, "出勤に設定されています。");
				return;
			}

			//店舗サイズが0(出前出来ない場合)はダイアログを出して終わり
			if (StatusAccessor.Status.MyStatus.ShopStatus.ShopSize <= 0)
			{
				// A ShopSize of 0 or less blocks delivery for any labor, and it is checked only
				// after the labor's own checks pass.
				DialogDeliveryNotSelect.Show(mItemLabor, "この店舗では出前は出来ません。");
				return;
			}

			//タッチしたやつのIdから開く
			GameObject dialog = DialogManager.Instance.CreateDialog("DialogDeliveryLaborSelect");
			DialogDeliveryLaborSelect result = dialog.GetComponent<DialogDeliveryLaborSelect>();

			result.Init();
			result.itemLabor = mItemLabor;
			result.Name = mItemLabor.ItemName;
			result.Ability = mItemLabor.Ability;
			result.Motenashi = mItemLabor.Motenashi;
			result.Description = mItemLabor.Description;
			result.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + mItemLabor.Rarity.ToString();
			result.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + mItemLabor.Attribute.ToString();

			List<ItemLaborSkill> itemLaborSkillList = StatusAccessor.Status.Master.LaborSkill;
			for (int i = 0; i < mItemLabor.Skills.Length; i++)
			{
				ItemLaborSkill itemLaborSkill;
				itemLaborSkill = itemLaborSkillList.Find(iItemLaborSkill => iItemLaborSkill.ItemId == mItemLabor.Skills[i]);
				if (itemLaborSkill != null)
				{
					result.SkillSet(itemLaborSkill);
				}
			}

			GameObject go = dialog.transform.FindChild("AvatarWindow").gameObject;
			Root root = go.GetComponent<Root>();
			AvatarBuilder.GetLaborAvatar(root, mItemLabor.ItemId, (Avatar iAvatar, bool iSuccess) =>
				{
					if (iSuccess == true)
					{
						iAvatar.Scale = 1.4f;
						iAvatar.SetFace("R");
						iAvatar.SetActDir("STAND", "F");
						Avatar.ScaleAndOffset(iAvatar, mItemLabor.OffsetX, mItemLabor.OffsetY, mItemLabor.Scale);
					}
				});
			DialogManager.Instance.Show(null, dialog);
		}
		else if (Loader.Instance.CurrentScene.name == "LaborEditWorker")
		{
			//出前勤務中なら排除
			if (mItemLabor.Status == APIConstant.Labor_Status.WORK_DELIVERY)
				return;

			//従業員選択モードの場合
			if (LaborEditWorker.mInstance.mLaborEditSelectObj.activeSelf)
			{
				//酒場勤務員として選択モードに入っている場合
				if (LaborEditWorker.mInstance.isShopDeck)
				{
					// In select mode a tap passes the labor to SelectLabor only when the active
					// deck's marker is hidden, meaning Initialize did not find it placed on that
					// deck. The return skips the later deck checks.
					if (!mAttendanceObj.activeSelf)
					{
						LaborEditWorker.mInstance.SelectLabor(mItemLabor);
					}
					return;
				}

				//もてなし従業員として選択モードに入っている場合
				if (LaborEditWorker.mInstance.isMotenashiDeck)
				{
					if (!mMotenashiObj.activeSelf)
					{
						LaborEditWorker.mInstance.SelectLabor(mItemLabor);
					}
					return;
				}

				//タワー従業員として選択モードに入っている場合
				if (LaborEditWorker.mInstance.isTowerDeck)
				{
					if (!mTowerObj.activeSelf)
					{
						LaborEditWorker.mInstance.SelectLabor(mItemLabor);
					}
				}
			}
			else if(LaborEditWorker.mInstance.mLaborEditAllSelectObj.activeSelf)
			{
				//酒場デッキ編集において、元々フレームがついていない時のみ、
				if (!mSelectNumObj.activeSelf)
				{
					//含める店舗サイズ分まで加えることが可能か確認
					if (LaborEditWorker.mInstance.CheckAddable())
					{
						//実行する前に現在時刻と照らし合わせて、勤務できるか調べる。
						long dateNow = APIBase.GetEpochMillsAdjustServer();
						// A labor is refused with a message when the server-adjusted current time
						// lies within its SupStartDate to SupEndDate window, inclusive at both
						// ends.
						if (mItemLabor.SupStartDate <= dateNow && dateNow <= mItemLabor.SupEndDate)
						{
							MessageDialog.ShowMessage(mItemLabor.ItemName + "\n\nは今は働くことが出来ないよ！");
							return;
						}

						// Both loops check every occupied key below LaborWorkSlot.Count. The first
						// refuses the labor if its ItemId is in a selected labor's SameCharIds.
						// The second refuses it if one of its own SameCharIds is a selected
						// labor's ItemId, so the exclusion holds whichever side lists it. After
						// both pass, the labor is stored at AddableIndex(), and Update then shows
						// its number and frame.
						for (int j = 0; j < StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; j++)
						{
							if (LaborEditWorker.mInstance.mSelectItemLaborList.ContainsKey(j))
							{
								for (int i = 0; i < LaborEditWorker.mInstance.mSelectItemLaborList[j].SameCharIds.Length; i++)
								{
									if (mItemLabor.ItemId == LaborEditWorker.mInstance.mSelectItemLaborList[j].SameCharIds[i])
									{
										MessageDialog.ShowMessage(mItemLabor.ItemName + "\n\nと\n\n" +
											LaborEditWorker.mInstance.mSelectItemLaborList[j].ItemName + "\n\nは一緒に働くことが出来ないよ！");
										return;
									}
								}
							}
						}
						for (int i = 0; i < mItemLabor.SameCharIds.Length; i++)
						{
							for (int j = 0; j < StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; j++)
							{
								if (LaborEditWorker.mInstance.mSelectItemLaborList.ContainsKey(j))
								{
									if (mItemLabor.SameCharIds[i] == LaborEditWorker.mInstance.mSelectItemLaborList[j].ItemId)
									{
										MessageDialog.ShowMessage(mItemLabor.ItemName + "\n\nと\n\n" +
											LaborEditWorker.mInstance.mSelectItemLaborList[j].ItemName + "\n\nは一緒に働くことが出来ないよ！");
										return;
									}
								}
							}
						}

						//下記をすべて通り抜けたらlist一覧に加える
						LaborEditWorker.mInstance.mSelectItemLaborList[LaborEditWorker.mInstance.AddableIndex()] = mItemLabor;
					}
				}
				else
				{
					//解除するときは詰める
					mSelectNumObj.SetActive(false);
					mSelectFrameObj.SetActive(false);

					// limitNum is the slot count for the active deck: the shop LaborCount, or the
					// SP or tower maximum plus its bonus while server time lies in [start, end).
					// Example: MaxSpLaborCount 3 with an active BonusSpLaborNum of 2 gives 5. With
					// no deck flag set it stays 0, and both loops below do nothing.
					int removeNum = 0;
					int limitNum = 0;
					//表示数を計算する。
					if (LaborEditWorker.mInstance.isShopDeck)
						limitNum = StatusAccessor.Status.MyStatus.ShopStatus.LaborCount;
					else if (LaborEditWorker.mInstance.isMotenashiDeck)
					{
						limitNum = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
						//ボーナスが有効な場合は、最大数を調整する
						if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() &&
							StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
						{
							limitNum += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum;
						}
					}
					else if (LaborEditWorker.mInstance.isTowerDeck)
					{
						limitNum = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
						//タワーボーナスが有効な場合は、最大数を調整する
						if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() &&
							StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
						{
							limitNum += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum;
						}
					}

					//選択リストから自身を取り除く
					for (int i = 0; i < limitNum; i++)
					{
						// The first key whose labor has this InstanceId is removed, and removeNum
						// keeps that key for the shift below.
						if (LaborEditWorker.mInstance.mSelectItemLaborList.ContainsKey(i))
						{
							if (LaborEditWorker.mInstance.mSelectItemLaborList[i].InstanceId == mItemLabor.InstanceId)
							{
								LaborEditWorker.mInstance.mSelectItemLaborList.Remove(i);
								removeNum = i;
								break;
							}
						}
					}

					//ここから下は、含める店舗サイズがずれた場合用の調整
					for (int i = 0; i < limitNum; i++)
					{
						// Keys above the removed one move down by one in ascending order, closing
						// the gap. Example: {0:A, 1:B, 2:C} with B removed gives removeNum 1; at i
						// 2, key 1 is absent, so C is added at 1 and key 2 is removed, leaving
						// {0:A, 1:C}. Update then renumbers the cells from the new keys.
						if (i > removeNum && LaborEditWorker.mInstance.mSelectItemLaborList.ContainsKey(i))
						{
							if (LaborEditWorker.mInstance.mSelectItemLaborList.ContainsKey(i - 1))
							{
								LaborEditWorker.mInstance.mSelectItemLaborList[i - 1] = LaborEditWorker.mInstance.mSelectItemLaborList[i];
							}
							else
							{
								LaborEditWorker.mInstance.mSelectItemLaborList.Add(i - 1, LaborEditWorker.mInstance.mSelectItemLaborList[i]);
								LaborEditWorker.mInstance.mSelectItemLaborList.Remove(i);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Opens DialogBeitInfo for this labor. It fills the text fields, the rarity and attribute
	/// sprites, and every skill id that resolves in the master LaborSkill list; ids with no master
	/// entry are skipped.
	/// </summary>
	private void ShowDetail()
	{
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogBeitInfo");
		DialogBeitInfo result = dialog.GetComponent<DialogBeitInfo>();

		result.Init();
		result.Name = mItemLabor.ItemName;
		result.itemLabor = mItemLabor;
		result.Ability = mItemLabor.Ability;
		result.Motenashi = mItemLabor.Motenashi;
		result.Description = mItemLabor.Description;
		result.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + mItemLabor.Rarity.ToString();
		result.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + mItemLabor.Attribute.ToString();

		List<ItemLaborSkill> itemLaborSkillList = StatusAccessor.Status.Master.LaborSkill;
		for (int i = 0; i < mItemLabor.Skills.Length; i++)
		{
			ItemLaborSkill itemLaborSkill;
			itemLaborSkill = itemLaborSkillList.Find(iItemLaborSkill => iItemLaborSkill.ItemId == mItemLabor.Skills[i]);
			if (itemLaborSkill != null)
			{
				result.SkillSet(itemLaborSkill);
			}
		}

		GameObject go = dialog.transform.FindChild("AvatarWindow").gameObject;
		Root root = go.GetComponent<Root>();
		// The avatar is scaled, faced and posed only when the callback reports success, then
		// adjusted by the labor's own offsets and scale.
		AvatarBuilder.GetLaborAvatar(root, mItemLabor.ItemId, (Avatar iAvatar, bool iSuccess) =>
			{
				if (iSuccess == true)
				{
					iAvatar.Scale = 1.4f;
					iAvatar.SetFace("R");
					iAvatar.SetActDir("STAND", "F");
					Avatar.ScaleAndOffset(iAvatar, mItemLabor.OffsetX, mItemLabor.OffsetY, mItemLabor.Scale);
				}
			});
		DialogManager.Instance.Show(null, dialog);
	}

	void Update()
	{
		// A positive local z is reset to 0 every frame; zero and negative z are left as they are.
		Vector3 temp = this.gameObject.transform.localPosition;
		if (temp.z > 0f)
		{
			temp = this.gameObject.transform.localPosition;
			temp.z = 0f;
			this.gameObject.transform.localPosition = temp;
		}

		//位置の状態から、背景を表示/非表示にする
		if (this.gameObject.transform.localPosition.x > 0 && mBg.activeSelf)
		{
			// The background is only hidden here, once the cell's local x becomes positive;
			// nothing in this class shows it again.
			mBg.SetActive(false);
		}

		//ワーカー選択モードだったら黒くするのを変える
		if (Loader.Instance.CurrentScene != null && Loader.Instance.CurrentScene.name == "LaborEditWorker" && LaborEditWorker.mInstance.mLaborEditAllSelectObj.activeSelf)
		{
			// Numbered cells are always made selectable so they can be tapped to deselect, and
			// they are recoloured once, when that flag flips.
			if (mSelectNumObj.activeSelf)
			{
				if (!selectable)
				{
					//更新処理でフラグを建てる
					selectable = true;
					ColoringUtil.UpdateColor(this.gameObject, true);
					this.mName.color = new Color(0f, 0f, 0f);
					this.mAbility.color = new Color(0f, 0f, 0f);
					this.mMotenashi.color = new Color(0f, 0f, 0f);
					
					if (mItemLabor.cSkillList.Count >= 3)
					{
						cSkillLabel.color = new Color(1f, 0f, 0f);
					}
					else
					{
						cSkillLabel.color = new Color(0f, 0f, 0f);
					}
				}
			}
			else if (LaborEditWorker.mInstance.CheckAddable() == !this.selectable)
			{
				// The test above is true when CheckAddable differs from selectable, so recolouring
				// happens only on a change. Unnumbered cells go to UpdateColor with false and the
				// name list when nothing more can be added, and with true when room returns.
				this.selectable = LaborEditWorker.mInstance.CheckAddable();
				string[] when = {
                                    "Bg", "SelectFrame", "AbilityLabel","MotenashiLabel","Ability","Motenashi"
                                };
				if (!LaborEditWorker.mInstance.CheckAddable())
				{
					ColoringUtil.UpdateColor(this.gameObject, false, when);
				}
				else
				{
					ColoringUtil.UpdateColor(this.gameObject, true);
				}
				this.mName.color = new Color(0f, 0f, 0f);
				this.mAbility.color = new Color(0f, 0f, 0f);
				this.mMotenashi.color = new Color(0f, 0f, 0f);

				if (mItemLabor.cSkillList.Count >= 3)
				{
					cSkillLabel.color = new Color(1f, 0f, 0f);
				}
				else
				{
					cSkillLabel.color = new Color(0f, 0f, 0f);
				}
			}

			// Same slot limit that PushUnit computes on deselect. It is recomputed each frame, so
			// a bonus window opening or closing changes how many keys are scanned.
			int limitNum = 0;
			//表示数を計算する。
			if (LaborEditWorker.mInstance.isShopDeck)
				limitNum = StatusAccessor.Status.MyStatus.ShopStatus.LaborCount;
			else if (LaborEditWorker.mInstance.isMotenashiDeck)
			{
				limitNum = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
				//ボーナスが有効な場合は、最大数を調整する
				if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() &&
					StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
				{
					limitNum += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum;
				}
			}
			else if (LaborEditWorker.mInstance.isTowerDeck)
			{
				limitNum = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
				//タワーボーナスが有効な場合は、最大数を調整する
				if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() &&
					StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
				{
					limitNum += StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum;
				}
			}

			// The shown number is refreshed each frame from this cell's key in the map, so shifts
			// from another cell's deselect and additions from PushUnit appear here. A cell with no
			// key keeps whatever markers it already has.
			for (int i = 0; i < limitNum; i++)
			{
				if (LaborEditWorker.mInstance.mSelectItemLaborList.ContainsKey(i))
				{
					if (LaborEditWorker.mInstance.mSelectItemLaborList[i].InstanceId == mItemLabor.InstanceId)
					{
						if (mSelectNumObj.activeSelf)
						{
							this.mSelectNum.text = (i + 1).ToString();
						}
						else
						{
							mSelectNumObj.SetActive(true);
							mSelectFrameObj.SetActive(true);
							this.mSelectNum.text = (i + 1).ToString();
						}
					}
				}
			}
		}
	}
}
