/*
 * Confirms that a delivery has started. It shows the selected worker and area, and a message
 * naming the worker, the destination and a return time. That time is the device's local time plus
 * the delivery duration. OnRacoin opens the coin-shortening dialog, and closing or pressing back
 * reloads the Delivery scene.
 */
using UnityEngine;
using System;

public class DialogDeliveryStart : BaseDialog {
	public LaborIcon laborIcon;
	public GameObject areaIconObj;
	public UILabel description;

	public DialogDeliveryStart()
	{

	}

	// 表示処理
	public static GameObject
	Show()
	{
		GameObject Instance = GameObject.Instantiate(Resources.Load("DialogDeliveryStart")) as GameObject;
		DialogDeliveryStart dialog = Instance.GetComponent<DialogDeliveryStart>();
		dialog.Initialize();
		DialogManager.Instance.Show( null, Instance, null);
		return Instance;
	}

	public void Initialize()
	{
		laborIcon.Initialize(DeliveryManager.Instance.SelectedLaborId, true);
		SGUtils.DestoroyChildrenAndLoadTexture(areaIconObj, URLs.DeliveryURL+"areabutton/s_"+DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId+".png", null, true);

		// The worker's master item supplies the name used in the message.
		ItemLabor iLabor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", DeliveryManager.Instance.SelectedLaborId);

		DateTime time = new DateTime();
		DateTime now = DateTime.Now;
		// Return time is local now plus DeliveryTime milliseconds: 14:50 plus 1800000 ms gives
		// 15時20分. Minutes are not zero-padded, so 15:05 shows as 15時5分.
		time = now.AddMilliseconds(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryTime);

		string strTime = time.Hour + "時" + time.Minute + "分";

		description.text = iLabor.ItemName + "が" + DeliveryManager.Instance.SelectedDeliveryItem.MissionName + "へ出前に行きました。\n戻り時間は[FF0000]"+strTime+"[000000]頃となります。";
	}

	public void OnRacoin()
	{
		DialogDeliveryRacoin.Show();
	}

	public void OnClose()
	{
		// The scene switch is requested before this dialog is hidden.
		Loader.Instance.PopAndPush("Delivery", new RamenPacket());
		DialogManager.Instance.Hide(this);
	}
	public override void PressBack()
	{
		OnClose();
	}
}
