// Stand-in for the NGUI plug-in (2.x): UIDrawCall, the batch a panel draws; here only its clipping modes.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		HardClip,
		AlphaClip,
		SoftClip,
	}
}
