/*
 * Shows a login information dialog with an embedded web view fitted inside its WebRect sprite.
 * Show blocks input, creates the dialog, and keeps it in a static field for the shown callback. It
 * sets callbacks for shown and hidden, and records IsShow and Instance. On shown, it scales
 * WebRect to the screen, works out web view insets in pixels, lifts the input blocker, and opens
 * WebDialog. On hidden, it closes the web view and clears IsShow.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(BaseDialog))]
public class DialogLoginInformation : MonoBehaviour
{
    public UILabel labelTitle;
    public UILabel labelInformation;

    /// <summary>
    /// Shared between Show and the static callbacks, so only the most recent dialog is tracked.
    /// </summary>
    private static GameObject dialog;
    public  static bool       IsShow;
    public  static DialogLoginInformation Instance;

    //--------------------------------------------------
    // events
    //--------------------------------------------------
    public static GameObject Show(string title, string information)
    {
        Disabler.Show(true, true);
        dialog = Instantiate(Resources.Load("Dialogs/DialogLoginInformation")) as GameObject;
        if (dialog != null)
        {
            dialog.GetComponent<BaseDialog>().OnShownDialog = OnShownDialogLoginInformation;
            
            DialogManager.Instance.Show(null, dialog);

            // Set after DialogManager.Show because that call overwrites OnHidden with its own
            // callback argument, which is null here.
            dialog.GetComponent<BaseDialog>().OnHidden = OnHiddenDialogLoginInformation;
            
            IsShow = true;

            Instance = dialog.GetComponent<DialogLoginInformation>();
        }
        return dialog;
    }

    public static void OnShownDialogLoginInformation()
    {
        NetLog.Log.d("DialogLoginInformation.OnShown");
        
        // Fails if the prefab has no WebRect child with a UISprite.
        UISprite webRect = SGUtils.FindRecursive(dialog, "WebRect").GetComponent<UISprite>();
        
        var ww = (float)Screen.width / 720f;
        var wh = (float)Screen.height / 1280f;
        var wr = 1280f / Screen.height;
        // Scales the rect to full screen width in a 1280-high reference space. Example: on 1080 ×
        // 1920, wr ≈ 0.667, so x = 720 and y = 1280.
        webRect.transform.localScale = new Vector3(Screen.width * wr, 1280, webRect.transform.localScale.z);
        // Converts the rect back to pixels. Continuing the example, wh = 1.5 gives 1080 × 1920, so
        // both centring margins are 0 and the vertical insets are shifted by 1.5 × the rect's
        // local y.
        float vw = webRect.transform.localScale.x * wh;
        float vh = webRect.transform.localScale.y * wh;
        int iLocY_SP = (int)(webRect.transform.localPosition.y * wh);
        int wPos1 = (int)((Screen.width - vw) * 0.5f);
        int wPos2 = (int)((Screen.height - vh) * 0.5f);
        // The input blocker from Show is lifted only here, just before the web view opens.
        Disabler.Hide();
        // Epoch milliseconds are added to the request, so each opening asks for a distinct URL.
        WebDialog.Show("http://sp.game.example/news/info.html?t=" + APIBase.GetEpochMills(),
            wPos1,
            wPos2 - iLocY_SP,
            wPos1, 
            wPos2 + iLocY_SP,
            null);
    }

    public static void OnHiddenDialogLoginInformation(Component iSender, Hashtable aData)
    {
        NetLog.Log.d("DialogLoginInformation.OnHidden");
        WebDialog.Hide();
        IsShow = false;
    }

    /// <summary>
    /// Load callback for a texture prefab. The parent's collider takes the prefab's scale as its
    /// size and centres half a height below the origin. With the pivot moved to Top and the prefab
    /// reset to the origin, the image hangs downward over that collider. Example: a height of 400
    /// puts the collider centre at y −200.
    /// </summary>
    public static void onLoaded(bool iSuccess, UnityEngine.Object iObject)
    {
        if (iObject is GameObject)
        {
            var prefab = iObject as GameObject;
            if (prefab != null)
            {
                prefab.transform.parent.GetComponent<BoxCollider>().size   = prefab.transform.localScale;
                prefab.transform.parent.GetComponent<BoxCollider>().center = new Vector3(0, -prefab.transform.localScale.y*0.5f, 0);
                var texture = prefab.GetComponent<UITexture>();
                texture.pivot  = UIWidget.Pivot.Top;
                prefab.transform.localPosition = Vector3.zero;
            }
        }
    }

    public void OnPressButton(System.Object value)
    {
        DialogManager.Instance.Hide(this);
    }

    /// <summary>
    /// Steps the web view back through its page history.
    /// </summary>
    void PushBack()
    {
        WebDialog.Back();
    }
}
