// Stand-in for the NGUI plug-in (2.x): UIButtonMessage, which sends functionName to its target when its trigger fires.
using UnityEngine;

/// <summary>
/// OnPressHandler and OnClickHandler are this project's own addition to the plug-in: whoever sets
/// them hears of every press and click that reaches an enabled UIButtonMessage.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public delegate void ButtonHandler();

	public static ButtonHandler OnPressHandler { get; set; }
	public static ButtonHandler OnClickHandler { get; set; }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)) Send();
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send();
		if (isPressed && OnPressHandler != null) OnPressHandler();
	}

	void OnClick()
	{
		if (!enabled) return;
		if (trigger == Trigger.OnClick) Send();
		if (OnClickHandler != null) OnClickHandler();
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
