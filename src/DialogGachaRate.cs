/*
 * Loads the gacha rate dialog from resources and fills its list adapter with every entry of the
 * gacha content item probabilities. It then hands the dialog to the dialog manager, and closing it
 * simply hides it.
 */
using UnityEngine;

public class DialogGachaRate : BaseDialog
{
    public GachaRateAdapter adapter;
    public static GameObject Show()
    {
        GameObject go = (GameObject)Instantiate(Resources.Load ("Dialogs/DialogGachaRate"));
        go.GetComponent<DialogGachaRate>().Initialize();
        DialogManager.Instance.Show(null, go, null, 0, false);
        return go;
    }
    
    public void Initialize()
    {
        // Clearing first means a repeated Initialize replaces the probability rows instead of
        // appending to them.
        adapter.items.Clear();
        for (int i = 0; i < APIGacha2GetGachaContent.ItemProbabilities.Length; ++i)
        {
            adapter.items.Add(APIGacha2GetGachaContent.ItemProbabilities[i]);
        }
        adapter.ReloadItems();
    }
    public void CloseClicked()
    {
        DialogManager.Instance.Hide(this);
    }
    
}
