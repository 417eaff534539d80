// Stand-in for the NGUI plug-in (2.x): UICamera, the component on a camera that NGUI delivers input through.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each UICamera registers the Camera on its GameObject. Whoever delivers an event (OnPress,
/// OnClick, ... sent to the touched object) sets currentCamera to the camera it came through and
/// lastTouchPosition to its screen position first.
/// </summary>
[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	static List<UICamera> mList = new List<UICamera>();

	/// <summary>
	/// The camera the current event came through.
	/// </summary>
	public static Camera currentCamera = null;

	/// <summary>
	/// Screen position of the last touch or click.
	/// </summary>
	public static Vector2 lastTouchPosition = Vector2.zero;

	Camera mCam;

	Camera cachedCamera { get { if (mCam == null) mCam = GetComponent<Camera>(); return mCam; } }

	/// <summary>
	/// The first registered UI camera's Camera.
	/// </summary>
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < mList.Count; ++i)
			{
				if (mList[i] != null && mList[i].cachedCamera != null) return mList[i].cachedCamera;
			}
			return null;
		}
	}

	void Awake()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	void OnDestroy()
	{
		mList.Remove(this);
		if (currentCamera != null && currentCamera == mCam) currentCamera = null;
	}
}
