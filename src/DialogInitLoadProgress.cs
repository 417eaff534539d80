/*
 * Runs a bulk asset download behind a cancellable progress dialog. Show creates the dialog, queues
 * it with DialogManager at priority 0, and sets OnShown as its shown callback. OnShown raises
 * mContinue, calls APIMasterspGetResourceList.SetForce, and starts a ListedAssetLoader that
 * reports each step to OnLoad. OnLoad draws the count and progress bar until an index past count
 * marks the end. OnCancelClick clears mContinue, which freezes the display and makes the next
 * OnLoad close the dialog.
 */
using UnityEngine;

public class DialogInitLoadProgress : BaseDialog
{
	private UIPanel progressPanel;
	private UILabel messageLabel;
	/// <summary>
	/// clipWidth is declared here but never read or written.
	/// </summary>
	private int clipWidth;
    /// <summary>
    /// Shared cancel flag: OnShown sets it, OnCancelClick clears it, and OnLoad, SetMessage and
    /// SetProgress all read it.
    /// </summary>
    private bool mContinue;


    public static void Show()
	{
		GameObject dialog = Instantiater.Create("DialogInitLoadProgress");
		DialogManager.Instance.Show(dialog, null, 0);

		DialogInitLoadProgress dialogcpt = dialog.GetComponent<DialogInitLoadProgress>();
		
		dialogcpt.OnShownDialog = dialogcpt.OnShown;
	}

	new public void Start ()
	{
		// These lookups happen in Start, so SetMessage and SetProgress need Start to have run
		// before OnLoad first calls them.
		progressPanel = SGUtils.FindRecursive<UIPanel>(gameObject, "ProgressPanel");
		messageLabel  = SGUtils.FindRecursive<UILabel >(gameObject, "Message");
    }

    private void OnShown()
    {
        mContinue = true;

        APIMasterspGetResourceList.SetForce();

        ListedAssetLoader loader = ListedAssetLoader.Create();
        loader.Exec(OnLoad);
    }

    /// <summary>
    /// Loader callback: the return value tells the loader whether to go on. index greater than
    /// count is the final call, and success then picks between three end messages.
    /// </summary>
    public bool OnLoad(string url, int index, int count, bool success)
    {
        if (index > count)
        {
            DialogManager.Instance.Hide(this);

            if (success)
            {
                MessageDialog.ShowMessage("ロードが完了しました！");
            }
            else if( mContinue )
            {
                MessageDialog.ShowMessage("ロードが完了しました！\n\nいくつかのファイルがダウンロードできなかった可能性があります。");
            }else{
                MessageDialog.ShowMessage("キャンセルされました");
            }

            return true;
        }

        // After a cancel, the next progress call closes the dialog and returns false to stop the
        // loader.
        if (!mContinue)
        {
            DialogManager.Instance.Hide(this);

            return false;
        }

        // Example: index 3 of count 12 shows "3 / 12" and a fill of 0.25.
        SetMessageAndProgress( "ローディング中... " + index + " / " + count, (float)index / (float)count );

        return mContinue;
    }

    public void OnCancelClick()
    {
        mContinue = false;
    }


	
	
	public void SetMessageAndProgress(string iMsg, float iParsent)
	{
		SetMessage(iMsg);
		SetProgress(iParsent);
	}
	public void SetMessage(string iMsg)
	{
        if (!mContinue)
        {
            return;
        }

        messageLabel.text = iMsg;
	}
	public void SetProgress(float iParsent)
	{
        if (!mContinue)
        {
            return;
        }

        if (iParsent>1.0f){ iParsent = 1.0f;}
		Vector4 clip = progressPanel.clipRange;
		// The bar works by sliding the panel's clip window left. Example: with clip.z = 400, a
		// value of 0.25 gives x = 100 − 400 = −300, a value of 1 gives 0 (fully shown), and 0
		// gives −400. Values above 1 are clamped, but negative values are not.
		clip.x = clip.z*iParsent-clip.z;
		progressPanel.clipRange = clip;
	}
}
