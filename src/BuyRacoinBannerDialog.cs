/*
 * Pop-up opened by the shop banner; it loads an info image, chosen by product pattern id, into its
 * Banner child and hides through DialogManager.
 */
using UnityEngine;

public class BuyRacoinBannerDialog : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		string bannerURL = URLs.ResURL + "imagedata/info/" + "buyracoininfo" + APIPlatformSaGetProducts.MaxPatternId + ".png";
		TextureLoader.LoadTexture(SGUtils.FindRecursive(this.gameObject, "Banner"), bannerURL, null, 1, true);
	}

	public void OnCloseClick()
	{
		DialogManager.Instance.Hide(this, null);
	}
}
