using UnityEngine;

public class SynthBabble : MonoBehaviour {

	public float dx;
	public float dy;
	public UISprite sprite;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// dy shrinks every frame, so the sprite arcs downward while fading by 0.035 a frame,
		// invisible after about 29 frames.
		dy -= 0.5f;
		sprite.alpha -= 0.035f;
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x + dx, pos.y + dy, pos.z);
	}
}
