/*
 * Renders a ramen built from slot data into a supplied render texture through its own camera, then
 * sets the camera viewport from the screen orientation. Destroy removes the whole object.
 */
using UnityEngine;

public class RamenUIRoot : MonoBehaviour {

	public RamenBuilder mRamenBulder;
	public Camera mCamera;
	public bool mLoadEnd;

	public void Initialize(SlotItemRamen slotItemRamen, RenderTexture renderTexture)
	{
		// The builder gets its data before the single manual Render call, so that frame draws the
		// assembled ramen into renderTexture.
		mCamera.targetTexture = renderTexture;
		mRamenBulder.SetData(slotItemRamen, true);
		RenderTexture.active = renderTexture;
		mCamera.Render();
		if (Screen.width < Screen.height)
		{
			mCamera.rect = new Rect(0.0f, 0.0f, 1 * (Screen.height / Screen.width), 1.0f);
		} 
		else
		{
			mCamera.rect = new Rect(0.0f, 0.0f, 1.0f, 1 * (Screen.width / Screen.height));	
		}
	}

	public void Destroy()
	{
		Destroy(this.gameObject);
	}
}
