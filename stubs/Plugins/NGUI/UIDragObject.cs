// Stand-in for the NGUI plug-in (2.x): UIDragObject, which moves its target along with drags.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public Transform target;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
}
