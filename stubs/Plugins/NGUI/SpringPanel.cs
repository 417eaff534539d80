// Stand-in for the NGUI plug-in (2.x): SpringPanel, which springs a clipped panel to a position.
using UnityEngine;

/// <summary>
/// Moves the panel's localPosition towards target each frame and shifts its clipRange the other
/// way, so that the clip area stays where it is on screen and the content slides under it.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		bool done = (after - target).magnitude < 0.01f;
		if (done) after = target;
		Move(after - before);

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	void Move(Vector3 offset)
	{
		transform.localPosition = transform.localPosition + offset;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector4 cr = panel.clipRange;
			cr.x -= offset.x;
			cr.y -= offset.y;
			panel.clipRange = cr;
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
