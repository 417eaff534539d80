/*
 * Confirms cancelling the delivery selected in DeliveryManager. Initialize fills in the labor
 * icon, the area image and the message, and PushCancel calls the cancel API with this as handler.
 * A successful cancel chains to a delivery list reload. When that reload succeeds, all dialogs are
 * cleared, the completion dialog opens for the saved labor id and the area view is refreshed from
 * the new list. Failed calls leave the dialog open.
 */
using UnityEngine;

public class DialogDeliveryCancel : BaseDialog, APIBase.IAPIBaseEventHandler {
    public LaborIcon laborIcon;
    public GameObject iconObj;
    public UILabel description;

    public string cancelId;

    public static GameObject Show()
    {
        GameObject dlg = Instantiate(Resources.Load("DialogDeliveryCancel")) as GameObject;
        dlg.GetComponent<DialogDeliveryCancel>().Initialize();
        DialogManager.Instance.Show(null, dlg, null, 0, true);
        return dlg;
    }

    public void Initialize()
    {
        // Kept so the completion dialog still gets the labor id after the list reload.
        cancelId = DeliveryManager.Instance.SelectedDeliveryItem.TaskLaborID;
        laborIcon.Initialize(DeliveryManager.Instance.SelectedDeliveryItem.TaskLaborID,true);

        SGUtils.DestoroyChildrenAndLoadTexture(iconObj, URLs.DeliveryURL + "areabutton/s_" + DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId + ".png");
        ItemLabor item = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", cancelId);

        description.text = "現在出前中の" + item.ItemName + "を呼び戻して、出前をキャンセルしますか？\n\n※経験値やキンカ、スキルは得られません。";
    }

    /// <summary>
    /// 出前キャンセルボタンを押したときの処理
    /// </summary>
    public void PushCancel()
    {
        APIDeliveryDeliveryCancel.Exec(this, DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId);
    }

    /// <summary>
    /// 閉じるボタンを押したときの処理
    /// </summary>
    public void PushClose()
    {
        DialogManager.Instance.Hide(this, null);
    }

    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        if (iSuccess)
        {
            if (iSender is APIDeliveryDeliveryCancel)
            {
                APIDeliveryDeliveryList.Exec(this);
            }
            else if (iSender is APIDeliveryDeliveryList)
            {
                // Dialogs are cleared before the completion dialog opens, so the clear does not
                // remove it.
                DialogManager.Instance.Clear();

                DialogDeliveryCancelComplete.Show(cancelId);

                Delivery.Instance.GetDeliveryAreaUnitByDeliveryId(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId).InitializeView( APIDeliveryDeliveryList.GetDeliveryItemById(DeliveryManager.Instance.SelectedDeliveryItem.DeliveryId));
            }
        }
    }
}
