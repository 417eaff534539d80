/*
 * Singleton queue that decides which dialog is visible and keeps the input-blocking DialogDisabler
 * in step. Show ranks each dialog by priority into dialogList_: the first dialog, or any isFront
 * one, is shown at once, and others are deactivated to wait. Hide destroys the sender and, unless
 * a retry or fatal error dialog is up, calls ShowNext to activate the head of the list. While
 * those error dialogs are up, aborting is left set and Update calls ShowNext once both are gone.
 * Clear destroys everything, and Exists searches by the prefab name that CreateDialog records.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DialogManager : MonoBehaviour
{
    /// <summary>
    /// Callback signature shared by BaseDialog.OnHidden and the onHidden arguments of Show.
    /// </summary>
    public delegate void DialogManagerDelegate( Component aSender, Hashtable aData );

    //--------------------------------------------------
    // singleton
    //--------------------------------------------------
	private static DialogManager instance_;

    /// <summary>
    /// Set by Hide when an error dialog defers ShowNext. Update polls it, and ShowNext clears it.
    /// </summary>
    private bool aborting;
	
	void Awake()
	{
		// An existing instance is kept, so a second manager's Awake does not replace the first.
		if (instance_ == null)	{ instance_ = this; }
        IsShow = false;
    }

    public bool IsShow { get; private set; }

    /// <summary>
    /// Creates a bare "Dialog Manager" object on first use if none has awakened yet. Such a manager
    /// has no ribbon prefab assigned.
    /// </summary>
    public static DialogManager Instance
	{
		get
		{
			if (instance_ == null)
			{
				GameObject go = new GameObject ("Dialog Manager");
				instance_ = go.AddComponent<DialogManager>();
			}
			return instance_;
		}
	}

	public void ShowRibbon()
	{
		// Without a ribbon prefab, nothing is shown. Otherwise the copy is parented here at y 640,
		// z −200.
		if (ribbon != null)
		{
			GameObject go = Instantiate(ribbon) as GameObject;
			if (go != null)
			{
				go.transform.parent = gameObject.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = new Vector3(0,640,-200);
			}
		}
	}

    //--------------------------------------------------
    // dialog list
    //--------------------------------------------------
    private List<GameObject> dialogList_ = new List<GameObject>();
    public int               DialogCount { get { return dialogList_.Count; } }
	public  GameObject		 ribbon;		// リボン

    /// <summary>
    /// Exceptions while destroying are swallowed, so the list is still emptied and the disabler
    /// hidden.
    /// </summary>
    public void Clear()
    {
        try
        {
            foreach (var go in dialogList_)
            {
                GameObject.Destroy(go);
            }
            if (current_ != null)
            {
                GameObject.Destroy(current_);
            }
        }catch{}
        IsShow = false;
        dialogList_.Clear();
        
        DialogDisabler.Hide();
    }

    /// <summary>
    /// Recording PrefabName here is what lets Exists find this dialog later. The prefab must carry
    /// a BaseDialog.
    /// </summary>
    public GameObject CreateDialog(string prefabName)
    {
        GameObject go            = Instantiate(Resources.Load(prefabName)) as GameObject;
        go.GetComponent<BaseDialog>().PrefabName = prefabName;
        return go;
    }
    
    //--------------------------------------------------
    // show dialog
    //--------------------------------------------------
    private GameObject parent_;
	public  GameObject Parent
	{
		get { return parent_; }
        set { parent_ = value; }
	}

	private GameObject current_;
    public GameObject Current { get { return current_; } }
	
	/// <summary>
	/// Keeps the list ordered by descending priority: the dialog goes before the first one with a
	/// lower priority. Equal priorities stay first-in first-out. Example: [5, 0, 0] plus 3 gives
	/// [5, 3, 0, 0], and plus 0 appends at the end.
	/// </summary>
	protected void InsertDialog(GameObject dialog, int priority = 0)
	{
        int index = dialogList_.FindIndex((go) => {
            var baseDialog = go.GetComponent<BaseDialog>();
            DebugUtils.Assert(baseDialog != null);
            return (baseDialog.Priority < priority);
        });

		if( index < 0 )
		{
			index = dialogList_.Count;
        }

        dialogList_.Insert(index, dialog);
    }

    /// <summary>
    /// A null parent makes this manager the parent and brings up the disabler. The dialog's
    /// OnHidden is always replaced by onHiddenCallback, even when that is null.
    /// </summary>
    public GameObject Show(GameObject parent, GameObject gameObj, DialogManagerDelegate onHiddenCallback = null, int priority = 0, bool isFront = false)
	{
        IsShow = true;
        DebugUtils.Assert(gameObj != null);

		if( parent == null )
		{
			parent = gameObject;
            DialogDisabler.Show();
        }

        BaseDialog dialog = gameObj.GetComponent<BaseDialog>();
        dialog.OnHidden   = onHiddenCallback;
        dialog.Parent     = parent;
        DebugUtils.Assert(dialog != null);
        dialog.Priority = priority;
		
		if( isFront ){
			// Pushes the disabler in front of the dialogs already queued. Example: with 2 in the
			// list, z = −200 + 2 × −300 = −800.
			DialogDisabler.SetPosition( new Vector3( 0f, 0f, (-200 + (dialogList_.Count) * -300) ) );
		}

        // Only the first dialog or an isFront one is shown now. Others wait inactive until
        // ShowNext reaches them at the head of the list.
        if ((dialogList_.Count == 0) || isFront)
        {
			dialog.isFront = isFront;
            dialog.Show(parent);
            current_ = gameObj;
        }
        else
        {
            gameObj.SetActive(false);
        }

        InsertDialog(gameObj, priority);
        
        return gameObj;
    }

    public GameObject Show(GameObject gameObj, DialogManagerDelegate onHiddenCallback = null, int priority = 0)
    {
        return Show(null, gameObj, onHiddenCallback, priority);//isFront:false
    }
    
    /// <summary>
    /// Instantiates from a path under the given parent, then passes a null parent on, so the
    /// manager itself becomes the dialog's recorded Parent.
    /// </summary>
    [Obsolete("Show is deprecated. use Another Show", false)]
    public GameObject Show(GameObject parent, string path, DialogManagerDelegate onHiddenCallback = null)
	{
		GameObject dialog = null;

		if( parent == null )
		{
			return null;
		}

        dialog = Instantiate(Resources.Load(path)) as GameObject;

		Transform cpt = dialog.transform;
		cpt.parent = parent.transform;
		cpt.localPosition = Vector3.zero;
		cpt.localScale = Vector3.one;

        return Show(dialog, onHiddenCallback);
    }

    //--------------------------------------------------
    // hide dialog
    //--------------------------------------------------
	public void Hide(Component iSender, Hashtable aData = null )
	{
        // A null sender only hides the disabler; the list and current dialog are left unchanged.
        if (iSender == null)
        {
            DialogDisabler.Hide();
            return;
        }
        
		GameObject	go		   = iSender.gameObject;
        BaseDialog  baseDialog = go.GetComponent<BaseDialog>();
        DebugUtils.Assert(baseDialog != null);
        baseDialog.Hide(iSender, aData);
        dialogList_.Remove(go);

		Destroy(go);
		
		current_ = null;

        // While a retry or fatal error dialog is shown, the next queued dialog is held back, and
        // Update resumes it later.
        aborting = RetryDialog.Shown || FatalErrorDialog.Shown;
        if (aborting)
        {
            return;
        }

        ShowNext();
    }

    /// <summary>
    /// Activates the head dialog if it was waiting, calling BaseDialog.Show with its stored Parent,
    /// and makes it current. If the second entry is isFront, the disabler moves in front of all but
    /// one. Example: 3 dialogs give z = −200 + 2 × −300 = −800. Otherwise the disabler returns to
    /// zero, and an empty list hides it and clears IsShow.
    /// </summary>
    private void ShowNext()
    {
        if (dialogList_.Count > 0)
        {
            GameObject dialog = dialogList_[0];
            if (!dialog.activeSelf)
            {
                dialog.SetActive(true);
                BaseDialog baseDialog = dialogList_[0].GetComponent<BaseDialog>();
                if (baseDialog != null)
                {
                    baseDialog.Show(baseDialog.Parent);
                }
            }
            current_ = dialog;

            if (dialogList_.Count <= 1)
            {
                DialogDisabler.SetPosition( Vector3.zero );
            }
            else if (dialogList_[1].GetComponent<BaseDialog>().isFront)
            {
                DialogDisabler.SetPosition(new Vector3(0f, 0f, (-200 + (dialogList_.Count - 1) * -300)));
            }
            else
            {
                DialogDisabler.SetPosition(Vector3.zero);
            }
        }
        else
        {
            DialogDisabler.SetPosition( Vector3.zero );
            DialogDisabler.Hide();
            IsShow = false;
        }
        aborting = false;
	}

    /// <summary>
    /// Polls each frame while aborting, and calls ShowNext once neither error dialog is shown.
    /// </summary>
    public void Update()
    {
        if (aborting)
        {
            if (RetryDialog.Shown || FatalErrorDialog.Shown)
            {
                return;
            }
            if (!FatalErrorDialog.Shown)
            {
                ShowNext();
            }
        }
    }

    /// <summary>
    /// Compares names recorded by CreateDialog. Dialogs created some other way have whatever
    /// PrefabName their BaseDialog holds.
    /// </summary>
    public bool Exists(string prefabName)
    {
        bool isExists = false;
        foreach (var dialog in dialogList_)
        {
            if (dialog.GetComponent<BaseDialog>().PrefabName == prefabName)
            {
                isExists = true;
                break;
            }
        }
        return isExists;
    }
}
