/*
 * Offers the choice between a bulk download and per-item loading, after checking that a bulk
 * download is allowed. Show blocks input and opens a processing dialog whose callback is OnShown.
 * OnShown either runs the resource-list API or, if called again too soon, clears the blockers and
 * shows a retry-later message. The API handler clears the blockers and creates this dialog.
 * OnAllClick then hands off to DialogInitLoadProgress.
 */
using UnityEngine;

public class DialogListedAssetLoader : BaseDialog
{
    //--------------------------------------------------
    // dialog event
    //--------------------------------------------------
	private static void HideDisabler()
	{
        Disabler.Hide();
        DialogApiProcessing.Hide();
	}

    private class Handler : APIBase.IAPIBaseEventHandler
    {
        /// <summary>
        /// Runs whether the API succeeded or not, so the choice dialog opens in both cases.
        /// </summary>
        public void APIEventHandler(APIBase iSender, bool iSuccess )
        {
            HideDisabler();
            GameObject go = Instantiater.Create("DialogListedAssetLoader");
            DialogManager.Instance.Show(go, null, 0 );
        }
    }

    public static void OnShown()
    {
        if( APIMasterspGetResourceList.checkInterval() )
        {
            APIMasterspGetResourceList.Exec(new Handler(), true);
        }
        else
        {
            HideDisabler();
            MessageDialog.ShowMessage("一括ダウンロードは連続でできません。\nしばらく経ってからお試し下さい。");
        }
    }

    public static void Show()
    {
        Disabler.Show(false, true);
        DialogApiProcessing.Show(OnShown, "確認中...");
    }
    
    public void OnAllClick()
    {
        // The progress dialog is queued before this one is hidden. While this dialog is still in
        // DialogManager's list, the new one is inserted inactive, and Hide's ShowNext then
        // activates it.
        DialogInitLoadProgress.Show();
        DialogManager.Instance.Hide(this);
    }
    public void OnEachClick()
    {
        DialogManager.Instance.Hide(this);
    }
}
