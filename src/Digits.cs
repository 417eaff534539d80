/*
 * Shows a non-negative number across its child Digit objects, one child per decimal place. The
 * most significant place is child 0. The number of children, read once in Awake, fixes the
 * capacity.
 */
using UnityEngine;

/// <summary>
/// display html digits.
/// </summary>
public class Digits : MonoBehaviour
{
    public bool paddingZero = false;
    private long value_;
    private long maxValue_;
    private Transform trans_;
    private int digits_;

    void Awake ()
    {
        trans_ = transform;
        digits_ = trans_.childCount;
        // For example, 3 children give a maximum of 999.
        maxValue_ = (long)Mathf.Pow (10, digits_) - 1;
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    public long Value {
        get {
            return value_;
        }
        set {
            value_ = value;

            // Values are clamped into 0..maxValue_ before display, and the stored value is the
            // clamped one.
            if (value_ < 0) {
                value_ = 0;
            }
            
            if (value_ >= maxValue_) {
                value_ = maxValue_;
            }
            
            string strValue = value_.ToString (); 
            int strDigits = strValue.Length;
            
            for (int i = 0; i < digits_; i++) {
                Transform child = trans_.GetChild (i);
                Digit digit = child.GetComponent<Digit> ();
                DebugUtils.Assert (digit != null, "");

                // Right-aligns the digits. With 4 children and the value 42, children 0 and 1 get
                // index -2 and -1 and show zero or are hidden, while children 2 and 3 show 4 and
                // 2.
                int strIndex = i - (digits_ - strDigits);
                if (0 <= strIndex && strIndex < strDigits) {
                    digit.gameObject.SetActive (true);
                    digit.Value = int.Parse (strValue.Substring (strIndex, 1));
                } else {
                    if (paddingZero) {
                        digit.gameObject.SetActive (true);
                        digit.Value = 0;
                    } else {
                        digit.gameObject.SetActive (false);
                    }
                }
            }
        }
    }
}
