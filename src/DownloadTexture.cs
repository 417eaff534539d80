using UnityEngine;

/// <summary>
/// Shows the image at url on this object once it starts: set url right after AddComponent.
/// </summary>
public class DownloadTexture : MonoBehaviour
{
	public string url;

	private void Start()
	{
		TextureLoader.LoadTexture(gameObject, url);
	}
}
