// Stand-in for the NGUI plug-in (2.x): UIButton, which tints its target widget on hover/press and greys it out when disabled.
using UnityEngine;

/// <summary>
/// The colours are set on the tweenTarget's widget at once; duration is kept but not waited for.
/// A button is enabled while its collider is (or, having none, while it was last set so).
/// </summary>
public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
	public Color pressed = Color.grey;
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	Color mDefaultColor = Color.white;
	bool mHaveDefault = false;
	bool mEnabled = true;

	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; }
	}

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return col != null ? col.enabled : mEnabled;
		}
		set
		{
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			UpdateColor(value);
		}
	}

	/// <summary>
	/// Makes c the button's normal colour and shows it.
	/// </summary>
	public void SetColor(Color c)
	{
		defaultColor = c;
		UpdateColor(isEnabled);
	}

	void Awake()
	{
		Init();
	}

	void OnEnable()
	{
		if (mHaveDefault) UpdateColor(isEnabled);
	}

	void OnHover(bool isOver)
	{
		if (isEnabled) Apply(isOver ? hover : defaultColor);
	}

	void OnPress(bool isPressed)
	{
		if (isEnabled) Apply(isPressed ? pressed : defaultColor);
	}

	void Init()
	{
		if (mHaveDefault) return;
		mHaveDefault = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mDefaultColor = w.color;
	}

	void UpdateColor(bool shouldBeEnabled)
	{
		Apply(shouldBeEnabled ? defaultColor : disabledColor);
	}

	void Apply(Color c)
	{
		Init();
		if (tweenTarget == null) return;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) w.color = c;
	}
}
