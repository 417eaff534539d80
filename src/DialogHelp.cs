/*
 * Shows a help dialog with a gold amount and closes it on a button press. Show loads the prefab
 * from Resources, writes the amount into the label and queues the dialog with DialogManager under
 * the manager itself; OnPressButton asks the manager to hide it.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BaseDialog))]
public class DialogHelp : MonoBehaviour
{
    public UILabel labelGold;

    //--------------------------------------------------
    // events
    //--------------------------------------------------
    public static GameObject Show(long gold = 0)
    {
        // If the prefab fails to load or cast, go is null, nothing is shown, and null is returned
        // to the caller.
        GameObject go = Instantiate(Resources.Load("Dialogs/DialogHelp")) as GameObject;
        if (go != null)
        {
            DialogHelp modelCpt = go.GetComponent<DialogHelp>();

            modelCpt.labelGold.text = gold.ToString();

            DialogManager.Instance.Show(null, go);
        }
        return go;
    }
    public void OnPressButton(System.Object value)
    {
        DialogManager.Instance.Hide(this);
    }
}
