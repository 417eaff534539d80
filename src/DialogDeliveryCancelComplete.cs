/*
 * Confirmation shown after a delivery is cancelled. Show loads the prefab from Resources and fills
 * it through Initialize: a worker icon from the given id, plus the area image of the currently
 * selected delivery item. The dialog manager then displays it until OnClose hides it.
 */
using UnityEngine;

public class DialogDeliveryCancelComplete : BaseDialog {
	public LaborIcon laborIcon;
	public GameObject iconObj;

	public DialogDeliveryCancelComplete()
	{

	}

	// 表示処理
	public static GameObject
	Show(string cancelLaborId)
	{
		GameObject Instance = GameObject.Instantiate(Resources.Load("DialogDeliveryCancelComplete")) as GameObject;
		DialogDeliveryCancelComplete dialog = Instance.GetComponent<DialogDeliveryCancelComplete>();
		dialog.Initialize(cancelLaborId);
		DialogManager.Instance.Show( null, Instance, null);
		return Instance;
	}

	public void Initialize( string canceLaborlId )
	{
		laborIcon.Initialize(canceLaborlId, true);
		SGUtils.DestoroyChildrenAndLoadTexture(iconObj, URLs.DeliveryURL+"areabutton/s_"+DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId+".png", null, true);
	}

	public void OnClose()
	{
		DialogManager.Instance.Hide(this);
	}
}
