/*
 * Shows the reward info image in a dialog and closes it through DialogManager. Once the image
 * loads, its parent's box collider is resized to the image, and the image is pinned by its top
 * edge at the parent's origin.
 */
using UnityEngine;

public class DialogConcentrationReward : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        initializeDialog();
    }
	
	// Update is called once per frame
	void Update()
	{
	
	}

    void OnClickCloseButton()
    {
        DialogManager.Instance.Hide(this);
    }

    private void initializeDialog()
    {
		GameObject laAttachObj = SGUtils.FindRecursive(gameObject, "Attach_ConcentrationReward");
		SGUtils.DestroyChildren(laAttachObj);
		
		SGUtils.DestoroyChildrenAndLoadTexture(laAttachObj, URLs.ResURL + "imagedata/conc/concreward.png",
		                                     onLoaded);
    }
    
    public void onLoaded(bool iSuccess, UnityEngine.Object iObject)
    {
        if (iObject is GameObject)
        {
            GameObject go = iObject as GameObject;
            if (go != null)
            {
                go.transform.parent.GetComponent<BoxCollider>().size = go.transform.localScale;
                // The collider's centre moves down by half the height so that it covers the image
                // hanging below the top pivot.
                go.transform.parent.GetComponent<BoxCollider>().center = new Vector3(0,-go.transform.localScale.y/2,0);
				UITexture lTexture = go.GetComponent<UITexture>();
				lTexture.pivot = UIWidget.Pivot.Top;
				go.transform.localPosition = Vector3.zero;
            }
        }
    }
}
