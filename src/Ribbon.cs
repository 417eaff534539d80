/*
 * Destroys the ribbon object once the first child Sprite of this object's Sprite plays its last
 * frame.
 */
using UnityEngine;

public class Ribbon : MonoBehaviour {
	public GameObject ribbon;
	// Use this for initialization
	void Start () {
		
		Sprite sprite = this.gameObject.GetComponent<Sprite>();
        if( sprite != null && sprite.NumChildren > 0 )
		{
			Sprite child = sprite.GetChildAt(0) as Sprite;
			if( child != null )
			{
				child.OnEnterFrame = OnEnterFrame;
			}
		}
	}
	
	public void OnEnterFrame( Sprite sp )
	{
		if( sp.TotalFrames == sp.CurrentFrame )
		{
			Destroy( ribbon );
		}
	}
}
