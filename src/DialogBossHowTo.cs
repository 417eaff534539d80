/*
 * Shows the boss how-to image in a dialog. On start it clears the attach point and loads the image
 * from the resource URL. When the loaded GameObject arrives, it sizes the parent's BoxCollider to
 * the image and pins the image to the top.
 */
using UnityEngine;
using System;

public class DialogBossHowTo : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		initializeDialog();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClickCloseButton()
	{
		DialogManager.Instance.Hide(this, null);
	}
	
	private void initializeDialog()
	{
		GameObject attachBossHowTo = SGUtils.FindRecursive(gameObject, "Attach_BossHowTo");
		SGUtils.DestroyChildren(attachBossHowTo);

		TextureLoader.LoadTexture(attachBossHowTo, URLs.ResURL + "imagedata/boss/bosshowto.png", new TextureLoader.OnTextrueLoadedDelegate(onLoaded), 1, true);
	}
    /// <summary>
    /// Ignores anything that is not a GameObject. The collider centre sits half the image height
    /// below the origin, because a Top pivot draws the image downward from it.
    /// </summary>
    public void onLoaded(bool iSuccess, UnityEngine.Object iObject)
    {
        if (iObject is GameObject)
        {
            GameObject sp = iObject as GameObject;
            if (sp != null)
            {
                sp.transform.parent.GetComponent<BoxCollider>().size = sp.transform.localScale;
                sp.transform.parent.GetComponent<BoxCollider>().center = new Vector3(0, -sp.transform.localScale.y * 0.5f, 0);
                UITexture tex = sp.GetComponent<UITexture>();
                tex.pivot = UIWidget.Pivot.Top;
                sp.transform.localPosition = Vector3.zero;
            }

        }
    }
	}
