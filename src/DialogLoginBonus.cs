/*
 * Shows the login bonus notice and then opens the present box. Show loads the prefab, builds a
 * message from APISessionLoginBonus flags, sets the present title sprite, hides the item icon, and
 * queues the dialog with a ribbon. Closing it by button or back press hides it and shows the
 * present box dialog.
 */
using UnityEngine;

public class DialogLoginBonus : BaseDialog
{
	public UISprite	    title;
	public ItemGetPanel itemIcon;
	public UILabel	    message;
	private bool		isLoginBonus_;
	/// <summary>
	/// Show resets this to 0, and nothing else in this class changes it.
	/// </summary>
	public int  itemCount = 0;

    static string SpriteLoginBonus = "unei_ui_label_bonus";
    static string SpritePresent    = "unei_ui_label_present0";

    //--------------------------------------------------
    // events
    //--------------------------------------------------
    public static GameObject Show()
    {
        GameObject go = Instantiate(Resources.Load("Dialogs/DialogLoginBonus")) as GameObject;
        if (go != null)
        {
            DialogLoginBonus modelCpt = go.GetComponent<DialogLoginBonus>();
			modelCpt.itemCount = 0;
            
            string	msg = string.Empty;
            // The two messages stack: both flags give two lines, only IsReached gives one, and
            // neither gives an empty message.
            if (APISessionLoginBonus.IsFirstLogin)
            {
                msg = "ログインボーナスが届いています。\n";
            }
            if (APISessionLoginBonus.IsReached)
            {
                msg += "特別ボーナスが届いています。";
            }
            
            if (modelCpt != null)
            {
                modelCpt.title.spriteName = SpritePresent;
                if (modelCpt.message != null)
                {
                    modelCpt.message.text = msg;
                }
                if (modelCpt.itemIcon != null)
                {
					modelCpt.itemIcon.gameObject.SetActive(false);
                }
            }

			// The title sprite is changed just above, so the widget is resized to the new sprite's
			// native size.
			modelCpt.title.MakePixelPerfect();
			
			go.GetComponent<BaseDialog>().hasRibbon = true;
			
            DialogManager.Instance.Show(null, go);
            
        }
        return go;
    }

    public void OnPressButton()
    {
        // Hiding first empties this dialog's slot, so when the queue is otherwise empty, the
        // present box (priority 0, not in front) is shown at once.
        DialogManager.Instance.Hide(this);

		GameObject dialog = Instantiate (Resources.Load ("RamenPresentBoxDialog")) as GameObject;
		DialogManager.Instance.Show (null, dialog, null, 0, false);
    }

    /// <summary>
    /// The back key does the same as the button, so the present box opens either way.
    /// </summary>
    public override void PressBack()
    {
        this.OnPressButton();
    }
}
