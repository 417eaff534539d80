// Stand-in for the NGUI plug-in (2.x): UIButtonScale, which scales its button while it is pressed.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);

	Vector3 mScale;
	bool mStarted = false;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		mScale = transform.localScale;
	}

	void OnDisable()
	{
		if (mStarted) transform.localScale = mScale;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Start();
		transform.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
	}
}
