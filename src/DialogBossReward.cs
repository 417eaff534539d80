/*
 * Shows the treasure image for a defeated boss. initializeDialog clears the attach point and asks
 * TextureLoader for an image whose URL is built from the resource base and the given ID. onLoaded
 * then fits the parent's collider to the loaded object.
 */
using UnityEngine;


/*
 * ボスを倒した時に表示されるお宝の表示ダイアログ.
 */
public class DialogBossReward : MonoBehaviour {

		
    void Start ()
    {		
		
    }
	
    void Update ()
    {
		
    }
	
    void OnClickCloseButton() 
	{
		DialogManager.Instance.Hide(this, null);
    }
	
	
	//=========================================================
	//	 ダイアログの情報初期化
	//********************************************************/
    public void initializeDialog(string iRBID) 
	{

		GameObject attach = SGUtils.FindRecursive(gameObject, "Attach_BossReward");
		SGUtils.DestroyChildren(attach);
				
		TextureLoader.LoadTexture (attach, URLs.ResURL+"imagedata/boss/bossreward"+ iRBID + ".png", onLoaded, 1);
		
	}

	public void onLoaded(bool iSuccess, UnityEngine.Object iObject)
	{

		if(iObject is GameObject)
		{
			GameObject go = iObject as GameObject;
			if(go != null)
			{
				// The collider takes the image's scale and is shifted down by half its height,
				// which matches the top pivot set below; a height of 300 puts the center at y
				// -150.
				go.transform.parent.GetComponent<BoxCollider>().size = go.transform.localScale;
				go.transform.parent.GetComponent<BoxCollider>().center = new Vector3(0,-go.transform.localScale.y*0.5f ,0);
				UITexture texture = go.GetComponent<UITexture>();
				texture.pivot = UIWidget.Pivot.Top;
				go.transform.localPosition  =Vector3.zero;
				
			}
			
		}
		
	}

	
}
