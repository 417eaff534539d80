/*
 * Makes pure-black pixels transparent by copying a texture row by row into a new Texture2D; one
 * overload swaps the result into a UITexture, the other returns it, and the source texture is left
 * unchanged.
 */
using UnityEngine;

public class TextureEditer : MonoBehaviour {
	public static void BlackToAlpha(UITexture uiTexture) {
		Texture2D orgTexture = (Texture2D)uiTexture.mainTexture;
		int width = orgTexture.width;
		int height = orgTexture.height;
		Texture2D newTexture = new Texture2D(orgTexture.width, orgTexture.height);
		
		for (int y = 0; y < height; y++) {
			Color[] pixels = orgTexture.GetPixels(0, y, width, 1);
			for (int x=0; x < pixels.Length; x++) {
				// Only exact black (0,0,0) is changed; near-black pixels and all other colours
				// keep their alpha.
				if (pixels[x].r == 0 && pixels[x].g == 0 && pixels[x].b == 0) {
					pixels[x].a = 0;
				}
			}
			newTexture.SetPixels(0, y, width, 1, pixels);
		}
		// Without Apply the SetPixels changes never reach the GPU.
		newTexture.Apply();
		
		uiTexture.mainTexture = newTexture;
	}
	
	public static Texture2D BlackToAlpha(Texture2D image) {
		int width = image.width;
		int height = image.height;
		Texture2D newTexture = new Texture2D(image.width, image.height);
		
		for (int y = 0; y < height; y++) {
			Color[] pixels = image.GetPixels(0, y, width, 1);
			for (int x=0; x < pixels.Length; x++) {
				if (pixels[x].r == 0 && pixels[x].g == 0 && pixels[x].b == 0) {
					pixels[x].a = 0;
				}
			}
			newTexture.SetPixels(0, y, width, 1, pixels);
		}
		newTexture.Apply();
		
		return newTexture;
	}
}
