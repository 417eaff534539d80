// Stand-in for the NGUI plug-in (2.x): UIPanel, which gathers the widgets below it and clips them.
using UnityEngine;

/// <summary>
/// clipRange is the clip area in the panel's local space: centre (x, y), size (z, w).
/// </summary>
public class UIPanel : MonoBehaviour
{
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = Vector4.zero;
	[SerializeField] Vector2 mClipSoftness = new Vector2(40f, 40f);

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }

	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }
}
