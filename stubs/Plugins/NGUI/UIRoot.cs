// Stand-in for the NGUI plug-in (2.x): UIRoot, which scales the UI so that manualHeight pixels fill the screen's height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	void Awake()
	{
		UpdateScale();
	}

	void Update()
	{
		UpdateScale();
	}

	/// <summary>
	/// The UI camera's view is two units high, so one pixel is 2 / manualHeight units.
	/// </summary>
	void UpdateScale()
	{
		if (manualHeight <= 0) return;
		float size = 2f / manualHeight;
		Vector3 ls = transform.localScale;
		if (ls.x != size || ls.y != size || ls.z != size) transform.localScale = new Vector3(size, size, size);
	}
}
