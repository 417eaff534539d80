/*
 * Fades its UISprite in or out by 0.02 alpha per frame. FadeInStart and FadeOutStart choose the
 * direction and cancel each other, and Destroy removes the parent object.
 */
using UnityEngine;

public class SynthCloudAnime : MonoBehaviour {

	private bool fadeIn;
	private bool fadeOut;
	private UISprite sprite = null;
	
	// Use this for initialization
	void Start () {
		sprite = transform.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if (fadeIn) {
			sprite.alpha += 0.02f;
		}
			if (fadeOut) {
				sprite.alpha -= 0.02f;
			}
	}
	
	public void FadeInStart() {
		fadeIn = true;
		fadeOut = false;
	}
	public void FadeOutStart() {
		fadeIn = false;
	fadeOut = true;
	}
	
	public void Destroy() {
		Destroy(transform.parent.gameObject);
	}
}
