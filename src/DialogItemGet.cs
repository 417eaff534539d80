/*
 * Shows a dialog announcing one received item. Show loads the prefab, fills its ItemGetPanel with
 * the category, id, count and new flag, then queues it with DialogManager under the manager
 * itself. OnPressButton hides it again.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BaseDialog))]
public class DialogItemGet : MonoBehaviour
{
    public ItemGetPanel itemGetPanel;

    //--------------------------------------------------
    // events
    //--------------------------------------------------
    public static GameObject Show(string categoryId, string itemId, int count, bool isNew)
    {
        GameObject go = Instantiate(Resources.Load("Dialogs/DialogItemGet")) as GameObject;
        if (go != null)
        {
            DialogItemGet modelCpt = go.GetComponent<DialogItemGet>();

            // The two trailing false arguments are fixed here for every item shown by this dialog.
            modelCpt.itemGetPanel.SetItemEx(categoryId, itemId, count, isNew, false, false);
            
            DialogManager.Instance.Show(null, go);
        }
        return go;
    }
    public void OnPressButton(System.Object value)
    {
        DialogManager.Instance.Hide(this);
    }
}
