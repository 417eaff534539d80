/*
 * Shows the outcome of a delivery from the static fields of the last result response: the text,
 * sales, experience, earned skills and one panel per reward. On success it records the delivery
 * for missions, copies the returned level and experience into the player status and adds sales to
 * gold. On failure it swaps the title sprite. A success or failure voice plays once the dialog is
 * shown. OnRepeat reopens the delivery dialog for the same item, and OnClose runs a slot check
 * when a level-up was flagged.
 */
using UnityEngine;

public class DialogDeliveryResult : BaseDialog {
	public UILabel description;
	public UILabel skillLabel;
	public UILabel sellLabel;
	public UILabel expLabel;
	public GameObject areaIconObj;
	public GameObject content;
	public GameObject rewardItemPanelPrefab;
	public GameObject limitedIconObj;
	public UISprite titleSprite;

	public DialogDeliveryResult()
	{

	}

	// 表示処理
	public static GameObject
	Show()
	{
		GameObject Instance = GameObject.Instantiate(Resources.Load("DialogDeliveryResult")) as GameObject;
		DialogDeliveryResult dialog = Instance.GetComponent<DialogDeliveryResult>();
		dialog.Initialize();
		DialogManager.Instance.Show( null, Instance, null);
		return Instance;
	}

	public void Initialize()
	{
		// Cleared first because skill names are appended to it below.
		skillLabel.text = string.Empty;

		// The server text uses HTML line breaks, and these become label newlines.
		description.text = APIDeliveryDeliveryResult.ResultText.Replace("<br />", "\n");
		sellLabel.text = APIDeliveryDeliveryResult.Sales.ToString();
		expLabel.text = APIDeliveryDeliveryResult.Exp.ToString();

		// アイコン（積荷アイコン）
		SGUtils.DestoroyChildrenAndLoadTexture(areaIconObj, URLs.DeliveryURL+"areabutton/s_"+DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId+".png", null, true);

		// 獲得スキル
		for ( int i=0; i<APIDeliveryDeliveryResult.SkillLists.Length; i++)
		{
			// Each earned skill id is looked up in the master labor skill list, and ids with no
			// match add nothing to the label.
			var item = StatusAccessor.Status.Master.LaborSkill.Find(iItemLaborSkill=>{return iItemLaborSkill.ItemId == APIDeliveryDeliveryResult.SkillLists[i].SkillId;});
			if(item != null)
			{
				skillLabel.text += item.ItemName + "\n";
			}
		}

		// 報酬
		for(int rewardIndex=0; rewardIndex<APIDeliveryDeliveryResult.RewardLists.Length; rewardIndex++)
		{
			// One reward panel is created per reward entry under the content object.
			GameObject iPanel = GameObject.Instantiate(rewardItemPanelPrefab) as GameObject;
			// Every reward panel is parented under content and placed at its local origin.
			iPanel.transform.SetParent(content.transform);
			iPanel.transform.localPosition = new Vector3(0,0,0);

			iPanel.GetComponent<DeliveryItemGetPanel>().SetItemEx(APIDeliveryDeliveryResult.RewardLists[rewardIndex].TypeId, APIDeliveryDeliveryResult.RewardLists[rewardIndex].ItemId, APIDeliveryDeliveryResult.RewardLists[rewardIndex].Num, false, false, true);
		}

		// The limited marker is visible only when the selected item reports itself as special.
		limitedIconObj.SetActive(DeliveryManager.Instance.SelectedDeliveryItem.GetIsSpecial());

		if(APIDeliveryDeliveryResult.IsSuccess)
		{
			// Kpi登録
			Mission.Instance.Delivered(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId);

			// 成功の場合は経験値も獲得
			titleSprite.spriteName = "de_label3";

			// ステ反映
			StatusAccessor.Status.MyStatus.Exp = APIDeliveryDeliveryResult.UserExp;
			StatusAccessor.Status.MyStatus.BaseExp = APIDeliveryDeliveryResult.UserBaseExp;
			StatusAccessor.Status.MyStatus.NextExp = APIDeliveryDeliveryResult.UserNextExp;
			// Level and experience fields are overwritten with server values, whereas gold below
			// is increased by Sales.
			StatusAccessor.Status.MyStatus.Level = APIDeliveryDeliveryResult.UserLevel;

			//ゴールドも獲得
			StatusAccessor.Status.MyStatus.Gold += APIDeliveryDeliveryResult.Sales;

		}
		else
		{
			titleSprite.spriteName = "de_label5";
			// The failure title also gets a fixed scale of 257 by 43.
			titleSprite.transform.localScale = new Vector3(257, 43, 1);
		}

		// Voice playback waits until the dialog manager reports the dialog as shown.
		OnShownDialog = PlayVoice;
	}

	private void
	PlayVoice()
	{
		if(APIDeliveryDeliveryResult.IsSuccess){
			Loader.Instance.voiceLoader.Play("DELIVERY_RESULT_SUCCESS");
		}else{
			Loader.Instance.voiceLoader.Play("DELIVERY_RESULT_FAILED");
		}
	}

	public void OnRepeat()
	{
		DialogManager.Instance.Hide(this);

		// Replaces the selected item with its entry in the last list response, found by the same
		// id, before reopening the delivery dialog.
		DeliveryManager.Instance.SelectedDeliveryItem = APIDeliveryDeliveryList.GetDeliveryItemById(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId);
		DialogDelivery.Show(DeliveryManager.Instance.SelectedDeliveryItem);
	}
	public void OnClose()
	{
		DialogManager.Instance.Hide(this);
			
		// レベルアップした場合はクエストスロット解放判定をかける
		if(APIDeliveryDeliveryResult.IsUserLvUp){
			// The flag is reset before the slot check so that a later close does not run it again.
			APIDeliveryDeliveryResult.IsUserLvUp = false;
			APIOperationCheckSlot.Exec(Loader.Instance.Main.GetComponent<Main>(), "-1");
		}
	}
	/// <summary>
	/// Back behaves like close, including the level-up slot check.
	/// </summary>
	public override void PressBack()
	{
		OnClose();
	}
}
