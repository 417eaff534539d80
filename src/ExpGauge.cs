/*
 * Shows a fill amount by narrowing a panel's clip width from its left edge. Start records the
 * authored clip range and then sets Value to 0; the Value setter relies on that stored panel and
 * range, so it must be used after Start.
 */
using UnityEngine;

[RequireComponent (typeof(UIPanel))]
public class ExpGauge : MonoBehaviour 
{
	private UIPanel _panel;
	private Vector4 _defaultRange;

    // Use this for initialization
    void Start()
    {
		_panel = gameObject.GetComponent<UIPanel>();
        Vector4 range = _panel.clipRange;
        _defaultRange = new Vector4(range.x, range.y, range.z, range.w);
        Value = 0;
    }

	private float _value = 1.0f;
	
	/// <summary>
	/// Value: 0 ≦ value ≦ 1
	/// </summary>
	/// <value>The value.</value>
	public float Value
	{
        get {
            return _value;
        }

        set {
            _value = value;
            // NaN and negatives become 0, and values above 1 become 1.
            if (_value < 0 || float.IsNaN(_value)) {
                _value = 0.0f;
            }
            if (_value > 1.0f) {
                _value = 1.0f;
            }

            float x;
            float w = _defaultRange.z * _value;
            if (w <= 0) {
                // Uses a tiny positive width instead of 0.
                w = 0.00001f;
            }
            // Recentres the narrowed range so its left edge stays at the default one: x 0, width
            // 400 and value 0.25 give width 100 and x −150, with the left edge at −200.
            x = _defaultRange.x - _defaultRange.z / 2 + w / 2;

            _panel.clipRange = new Vector4(x, _defaultRange.y, w, _defaultRange.w);
        }
	}
}
