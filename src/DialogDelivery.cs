/*
 * Shows the detail dialog for one delivery area and lets the player start, collect or cancel a
 * delivery. Show creates the prefab and calls Initialize, which chooses one of three modes from
 * CompletionTime. Zero means not started: it shows the duration, a start button and any blocking
 * warning. A time already reached means the reward is ready to collect. Any other value means in
 * progress, and Update counts down until it switches to collect mode. Collecting calls
 * APIDeliveryDeliveryResult with this dialog as handler, and APIEventHandler then either opens the
 * DeliveryStage scene or reloads the list and shows the result dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogDelivery : BaseDialog, APIBase.IAPIBaseEventHandler
{
    public static GameObject Show(APIDeliveryDeliveryList.DeliveryItem item)
    {
		GameObject dialog = (GameObject)GameObject.Instantiate(Resources.Load("DialogDelivery"));
		dialog.GetComponent<DialogDelivery>().Initialize(item);
		DialogManager.Instance.Show(null, dialog, null, 0, false);
		return dialog;
    }

	public APIDeliveryDeliveryList.DeliveryItem deliveryItem = null;
	public GameObject titleObj = null;
	public GameObject areaObj = null;
	public GameObject charaObj = null;
	public GameObject limitedObj = null;
	public GameObject warningObj = null;
	public GameObject getButtonObj = null;
	public GameObject deliveryButtonObj = null;
	public GameObject laborButtonObj = null;
	public UILabel order = null;
	public UILabel description = null;
	public List<ItemLaborSkill> skillList = new List<ItemLaborSkill>();
	public UILabel skillLabel = null;
	public UILabel warningLabel = null;
	public UILabel timeLabel = null;
	public UISprite timeLabelSprite = null;
	public UIFilledSprite bonusBar = null;
	public UILabel bonusLabel = null;
	public GameObject content = null;
	public GameObject rewardItemPanelPrefab = null;

	void Update ()
	{
		// The countdown reads the completion time of DeliveryManager's selected item, not
		// deliveryItem. For example, 90500 ms remaining becomes 90 s through integer division.
		if (isDelivery)
		{
			long remaining = (long)(DeliveryManager.Instance.SelectedDeliveryItem.CompletionTime - APIBase.GetEpochMillsAdjustServer());
			
			if (remaining > 0)
			{
				timeLabel.text = SGUtils.getDeliveryTimeStringBySeconds(remaining/1000);
			}
			else
			{
				// At zero or below the dialog switches to collect mode once: the timer text clears
				// and the get button replaces the labor button.
				isDelivery = false;
				timeLabel.text = string.Empty;
				getButtonObj.SetActive(true);
				laborButtonObj.SetActive(false);
				timeLabelSprite.spriteName = "de_text1";
				timeLabelSprite.MakePixelPerfect();
			}
		}
	}

	private bool isDelivery = false;
	
	public void Initialize(APIDeliveryDeliveryList.DeliveryItem item)
	{
		deliveryItem = item;
		
		warningObj.SetActive(false);
		limitedObj.SetActive(item.GetIsSpecial());
		deliveryButtonObj.SetActive(false);
		getButtonObj.SetActive(false);
		laborButtonObj.SetActive(false);
		
		// Ready to collect only when a completion time is set and the last server time has reached
		// it; a CompletionTime of 0 means the delivery was never started.
		bool toBeGotten = item.CompletionTime != 0 && APIBase.LastReceivedTime >= item.CompletionTime;
		
		timeLabel.text = string.Empty;
		
		if (toBeGotten)
		{
			getButtonObj.SetActive(true);
			timeLabelSprite.spriteName = "de_text1";
			timeLabelSprite.MakePixelPerfect();
		}
		else if (item.CompletionTime == 0)
		{
			timeLabel.text = SGUtils.getTimeStringBySeconds(item.DeliveryTime / 1000, true, true, true);
			deliveryButtonObj.SetActive(true);
			
			// A special area that is not enabled is blocked with a reason chosen by DeliveryType;
			// other types show no warning here.
			if (item.GetIsSpecial() &&
			    item.IsEnable == false)
			{
				if (item.DeliveryType == ((int)APIDeliveryDeliveryList.DeliveryItem.DeliveryTypeDef.Range) ||
				    item.DeliveryType == ((int)APIDeliveryDeliveryList.DeliveryItem.DeliveryTypeDef.Updated))
				{
					warningObj.SetActive(true);
					deliveryButtonObj.GetComponent<SGButton>().isEnabled = false;
					warningLabel.text = "このエリアは出前できないよ\n（有効期限が切れています）";
				}
				else if (item.DeliveryType == ((int)APIDeliveryDeliveryList.DeliveryItem.DeliveryTypeDef.Specific))
				{
					warningObj.SetActive(true);
					deliveryButtonObj.GetComponent<SGButton>().isEnabled = false;
					ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", item.LaborId);
					if (labor != null)
					{
						warningLabel.text = "このエリアを出前するには\n" + labor.ItemName + "が必要だよ！";
					}
					else
					{
						warningLabel.text = "このエリアの出前に必要なバイトを所持していません。";
					}
				}
			}
			
			// Checked after the special-area warnings, so a level lock or the concurrent-task
			// limit overwrites their text. For example, a locked special area shows the level
			// message.
			if (item.GetIsLevelLock())
			{
				warningObj.SetActive(true);
				deliveryButtonObj.GetComponent<SGButton>().isEnabled = false;
				warningLabel.text = "このエリアを出前するにはレベル" + item.ReleaseLevel + "必要だよ！";
			}
			else if (APIDeliveryDeliveryList.TaskNum >= APIDeliveryDeliveryList.ConcurentNum)
			{
				warningObj.SetActive(true);
				deliveryButtonObj.GetComponent<SGButton>().isEnabled = false;
				warningLabel.text = "出前できるバイトの上限数を超えています";
			}
		}
		else
		{
			timeLabelSprite.spriteName = "de_text7";
			timeLabelSprite.MakePixelPerfect();
			// Moves the timer label for the in-progress layout; Update fills its text from the
			// next frame on.
			timeLabel.transform.localPosition = new Vector3(175,0,0);
			isDelivery = true;
			laborButtonObj.SetActive(true);
		}
		
		SGUtils.DestoroyChildrenAndLoadTexture(titleObj, URLs.DeliveryURL + ("areatitle/p_" + item.DeliveryId + "_l.png"), null, true, false);
		SGUtils.DestoroyChildrenAndLoadTexture(areaObj, URLs.DeliveryURL + ("areabutton/s_" + item.DeliveryId + ".png"), null, true, false);
		
		order.text = item.OrderText.Replace("<br />", "\n");
		description.text = item.Description.Replace("<br />", "\n");
		// BonusGauge is read out of 100; for example, 40 gives a fill of 0.4 and the text
		// "40/100".
		bonusBar.fillAmount = (float)item.BonusGauge / 100.0f;
		bonusLabel.text = item.BonusGauge.ToString() + "/100";
		
		skillLabel.text = string.Empty;
		for (int i=0; i<item.SkillItems.Length; i++)
		{
			// Skill IDs are matched as strings against the master list; unmatched IDs are skipped.
			// skillList is appended to and not cleared here, and PushDetail passes it on.
			ItemLaborSkill skill = StatusAccessor.Status.Master.LaborSkill.Find(iItemLaborSkill => iItemLaborSkill.ItemId == item.SkillItems[i].SkillId.ToString());
			if (skill != null)
			{
				skillList.Add(skill);
				skillLabel.text += skill.ItemName + "\n";
			}
		}
		
		for (int i=0; i<item.RewardItems.Length; i++)
		{
			// One panel per reward, parented under content at its local origin with its IsGotten
			// flag.
			GameObject itemPanel = (GameObject)GameObject.Instantiate(rewardItemPanelPrefab);
			itemPanel.transform.SetParent(content.transform);
			itemPanel.transform.localPosition = new Vector3(0, 0, 0);
			itemPanel.GetComponent<DeliveryItemGetPanel>().SetItemEx(item.RewardItems[i].TypeId, item.RewardItems[i].ItemId, item.RewardItems[i].Num, false, false, item.RewardItems[i].IsGotten);
		}
	}
	
	// API実行後処理
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		// A failed call changes nothing here.
		if (iSuccess)
		{
			if (iSender is APIDeliveryDeliveryResult)
			{
				// The dialog closes, then a successful delivery plays the DeliveryStage scene;
				// otherwise the list is fetched again and its response comes back here.
				DialogManager.Instance.Hide(this, null);
				
				if (APIDeliveryDeliveryResult.IsSuccess)
				{
					Loader.Instance.PushScene("DeliveryStage", new RamenPacket("", null));
				}
				else
				{
					APIDeliveryDeliveryList.Exec(this);
				}
			}
			else if (iSender is APIDeliveryDeliveryList)
			{
				// Refreshes the area unit for the selected delivery with the reloaded item and
				// then shows the result dialog.
				Delivery.Instance.GetDeliveryAreaUnitByDeliveryId(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId).InitializeView(APIDeliveryDeliveryList.GetDeliveryItemById(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId));
				DialogDeliveryResult.Show();
			}
		}
	}
	
	public void PushDelivery ()
	{
		Loader.Instance.PushScene("DeliveryLaborSelect", new RamenPacket("", null));
		DialogManager.Instance.Hide( this, null );
		// A pending level-up flag is cleared before the slot check runs, so the check runs only
		// once; PushClose does the same.
		if (APIDeliveryDeliveryResult.IsUserLvUp)
		{
			APIDeliveryDeliveryResult.IsUserLvUp = false;
			APIOperationCheckSlot.Exec(Loader.Instance.Main.GetComponent<Main>(), "-1");
		}
	}
	
	public void PushRewardGet ()
	{
		// Pauses TrainingObserver before the result request; this dialog handles the response in
		// APIEventHandler.
		TrainingObserver.Instance.Pause();
		APIDeliveryDeliveryResult.Exec(this, deliveryItem.DeliveryId);
	}
	
	public void PushClose ()
	{
		DialogManager.Instance.Hide( this, null );
		if (APIDeliveryDeliveryResult.IsUserLvUp)
		{
			APIDeliveryDeliveryResult.IsUserLvUp = false;
			APIOperationCheckSlot.Exec(Loader.Instance.Main.GetComponent<Main>(), "-1");
		}
	}

	public void PushCancel ()
	{
		DialogDeliveryCancel.Show();
	}
	
	public void PushDetail ()
	{
		DialogSkillDetail.Show(this.skillList, "DialogConsumeSkillDetail", deliveryItem);
	}
	
	public void PushRacoin ()
	{
		DialogDeliveryRacoin.Show ();
	}
}
