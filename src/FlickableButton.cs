/*
 * Turns a short press-and-release on this object into a SendMessage call. The call is sent only
 * when the pointer moved less than kDistance screen pixels between press and release and the Map
 * instance's tapMap flag is false, so a drag or flick is not treated as a tap. Start flattens any
 * UIButton colour feedback, and isEnabled switches the collider and the colour state together.
 */
using UnityEngine;

public class FlickableButton : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public bool includeChildren;

    private void Start()
    {
        // Hover, pressed and default colours all get the same value with a zero duration, so
        // pressing shows no colour change.
        UIButton lineGetButton = gameObject.GetComponent<UIButton>();
        if (null != lineGetButton)
        {
            lineGetButton.tweenTarget = gameObject;
            lineGetButton.hover = ColoringUtil.NewDefColor();
            lineGetButton.pressed = ColoringUtil.NewDefColor();
            lineGetButton.disabledColor = ColoringUtil.NewDisableColor();
            lineGetButton.duration = 0f;
            lineGetButton.defaultColor = ColoringUtil.NewDefColor();
        }
    }

    public bool isEnabled
    {
        get
        {
            Collider lcCollider = collider;
            return lcCollider && lcCollider.enabled;
        }
        set
        {
            Collider lcCollider = collider;
            if (!lcCollider) return;

            // Only a real change touches the collider and recolours, so assigning the current
            // value again does nothing.
            if (lcCollider.enabled != value)
            {
                lcCollider.enabled = value;
                ColoringUtil.UpdateColor(gameObject, value, null);
            }
        }
    }

    private Vector3 lastPosition_;
    /// <summary>
    /// For example, a release 30 pixels away from the press position sends nothing.
    /// </summary>
    private float kDistance = 24.0f;

    private void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (isPressed)
            {
                Vector3 lc_pos = Input.mousePosition;
                lastPosition_ = new Vector3(lc_pos.x, lc_pos.y, lc_pos.z);
            }
            else if (Vector3.Distance(lastPosition_, Input.mousePosition) < kDistance && !Map.Instance.tapMap)
                Send();
        }
    }

    private void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        // With no target set, the message goes to this object itself. The argument is always this
        // object, and objects without a receiver are skipped.
        if (target == null) target = gameObject;
        if (includeChildren)
        {
            Transform[] trs = target.GetComponentsInChildren<Transform>();

            for (int i = 0, imax = trs.Length; i < imax; ++i)
            {
                Transform t = trs[i];
                (t.gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
        else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
