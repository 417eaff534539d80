/*
 * Holds one topping slot's sprite. loadSozai starts the load and clears Attached; OnAssetLoaded
 * sets Attached after scaling the slot and rotating each child. RamenRendererRoot reads these
 * flags to decide when a put is done.
 */
using UnityEngine;

public class RamenRendererToppingObject : MonoBehaviour
{
	public bool Loaded;
	public bool Attached;
	public int Rotation;
	public int PlaceNumber;

	public float toppingScale = 1.23f;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public void loadSozai(UserItemTopping tdata){
		this.Loaded = true;
		this.Attached = false;
		SpriteLoader.LoadSprite(this, tdata.Topping.URL,OnAssetLoaded,true);
	}

	public void OnAssetLoaded(bool success, UnityEngine.Object obj){
		if(success == false){
			this.Attached = true;
			return;
		}
		transform.localScale = new Vector3(toppingScale,toppingScale,1);
		int children = gameObject.transform.childCount;
		for(int i = 0; i < children; ++i)
		{
			UISprite us = gameObject.transform.GetChild(i).GetComponent<UISprite>();
			if(us != null){
				us.MakePixelPerfect();
			}
			// Rotation counts 45-degree steps, so Rotation 2 gives 90 degrees around z.
			gameObject.transform.GetChild(i).transform.rotation = Quaternion.Euler(0, 0, 45 * this.Rotation);
		}
		this.Attached = true;
	}

}
