/*
 * Offers to finish the selected delivery early for a coin price. Initialize works out the price
 * from the time and from unit sizes the server supplies, and writes it to priceText. PushRacoin
 * reads that text back, checks the player's coins and starts the shortening request.
 * APIEventHandler then chains the responses: shortening leads to a result request, a result leads
 * to a scene change or a list refresh, and a list refresh redraws the area and opens the result
 * dialog.
 */
using UnityEngine;
using System.Collections;

public class DialogDeliveryRacoin : BaseDialog, APIBase.IAPIBaseEventHandler {
	public LaborIcon laborIcon;
	public GameObject iconObj;
	public int price;

	public UILabel priceText;

	/// <summary>
	/// APIレスポンス中はボタンを殺しているつもり
	/// </summary>
	private bool isBusy = false;

	public DialogDeliveryRacoin()
	{

	}

	// 表示処理
	public static GameObject
	Show()
	{
		GameObject Instance = GameObject.Instantiate(Resources.Load("DialogDeliveryRacoin")) as GameObject;
		DialogDeliveryRacoin dialog = Instance.GetComponent<DialogDeliveryRacoin>();
		dialog.Initialize();
		DialogManager.Instance.Show( null, Instance, null, 0, true);
		return Instance;
	}

	public void Initialize()
	{
		laborIcon.Initialize(DeliveryManager.Instance.SelectedDeliveryItem.TaskLaborID, true);
		SGUtils.DestoroyChildrenAndLoadTexture(iconObj, URLs.DeliveryURL+"areabutton/s_"+DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId+".png", null, true);

		var item = DeliveryManager.Instance.SelectedDeliveryItem;

		// Remaining milliseconds until the delivery completes, measured against the
		// server-adjusted clock.
		long TimeStamp = item.CompletionTime - APIBase.GetEpochMillsAdjustServer();
		float deliveryTime = 0f;
		// Inside the Delivery scene the remaining time is used, elsewhere the full delivery
		// duration. Both are divided as integers before the float assignment, so minutes are
		// truncated: 125000 ms gives 2.
		if(Loader.Instance.CurrentScene.name == "Delivery")
			deliveryTime = TimeStamp / 1000 / 60;
		else
			deliveryTime = DeliveryManager.Instance.SelectedDeliveryItem.DeliveryTime / 1000 / 60;
		// Both unit sizes come from server status and default to 0 when the key is absent.
		float deli_warp_time_unit = StatusAccessor.Status.ServerStatus.GetInt("delivery_warp_time_unit",0);
		float deli_warp_cost_unit = StatusAccessor.Status.ServerStatus.GetInt("delivery_warp_cost_unit",0);

		// Price is the number of started time units times the cost per unit: 7 minutes with a
		// 5-minute unit and cost 10 gives Ceil(1.4)=2, so 20.
		price = (int)(Mathf.Ceil(deliveryTime / deli_warp_time_unit) * deli_warp_cost_unit);

		priceText.text = price.ToString();
	}
	public void PushRacoin()
	{
		if(!isBusy)
		{
			// The price is read back from the label Initialize filled, so Initialize must have run
			// first.
			int racoin = int.Parse(priceText.text);

			// ラーコイン確認
			if(StatusAccessor.Status.MyStatus.Coin >= racoin)
			{
				APIDeliveryDeliveryShortening.Exec(this, DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId, racoin);
				// After the request is sent, later presses on this instance are ignored.
				isBusy = true;
			}
			else
			{
				// With too few coins this dialog closes first, then the message box appears.
				DialogManager.Instance.Hide(this);
				MessageDialog.ShowMessage("ラーコインが足りません。");
			}
		}
	}

	public void OnClose()
	{
		DialogManager.Instance.Hide(this);
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if(iSuccess)
		{
			if(iSender is APIDeliveryDeliveryResult)
			{
				// 終了したので結果を取得する
				if(APIDeliveryDeliveryResult.IsSuccess){
					RamenPacket iPacket = new RamenPacket();
					Loader.Instance.PopAndPush("DeliveryStage", iPacket);
				} else {
					// A failed delivery in the Delivery scene refreshes the list in place, which
					// is handled by the list branch below. In other scenes the game switches to
					// Delivery with a result flag in the packet.
					if(Loader.Instance.CurrentScene.name == "Delivery")
						APIDeliveryDeliveryList.Exec(this);
					else
					{
						RamenPacket iPacket = new RamenPacket();
						iPacket.SetValue("key_delivery_result",true);

						Loader.Instance.PopAndPush("Delivery", iPacket);
					}
				}

				// Every dialog is cleared once a result is handled, including this one.
				DialogManager.Instance.Clear();
			}
			else if(iSender is APIDeliveryDeliveryShortening)
			{
				// Coins are set to the server's post-purchase value rather than reduced locally.
				// Training is paused before the result request.
				StatusAccessor.Status.MyStatus.Coin = APIDeliveryDeliveryShortening.AfterRacoin;
	        	TrainingObserver.Instance.Pause();
				APIDeliveryDeliveryResult.Exec(this, DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId);
			}
			else if(iSender is APIDeliveryDeliveryList)
			{
				// Redraws the selected area from the new list, then opens the result dialog, which
				// reads the stored result response.
				Delivery.Instance.GetDeliveryAreaUnitByDeliveryId(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId).InitializeView(APIDeliveryDeliveryList.GetDeliveryItemById(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId));
				DialogDeliveryResult.Show();
			}
		}
		else
		{
			// For result code 9631 a message box appears, and closing it calls GetResult. Any
			// other failure clears every dialog.
			if(iSender.ResultCode == 9631){
				MessageDialog.ShowMessage("出前はすでに完了しています。", GetResult);
			}else{
				DialogManager.Instance.Clear();
			}
		}
	}
	/// <summary>
	/// Close callback of that message box. It repeats the pause-then-request steps of the
	/// shortening branch, so the response comes back through APIEventHandler.
	/// </summary>
	void GetResult(Component aSender, System.Collections.Hashtable aData)
	{
		TrainingObserver.Instance.Pause();
		APIDeliveryDeliveryResult.Exec(this, DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId);
	}
}
