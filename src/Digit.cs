using UnityEngine;

[RequireComponent (typeof(UISprite))]

/// <summary>
/// Digit class is being used by the Digits class.
/// </summary>
public class Digit : MonoBehaviour
{
    private UISprite sprite_;
    private string baseName_;
    private int num_;

    /// <summary>
    /// The sprite name's last character is taken as the digit, so "num_0" gives the base "num_".
    /// The name must not be empty.
    /// </summary>
    void Awake ()
    {
        sprite_ = gameObject.GetComponent<UISprite> (); 
        DebugUtils.Assert (sprite_ != null, "");
        baseName_ = sprite_.spriteName.Substring (0, sprite_.spriteName.Length - 1);
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>The value.</value>
    public int Value {
        get {
            return num_;
        }
        // A setter that receives the current value does nothing, so a new sprite starting at 0
        // keeps its original image when it is first set to 0.
        set {
            if (num_ != value) {
                DebugUtils.Assert (!(value < 0 || 9 < value), "");
                num_ = value;
                sprite_.spriteName = baseName_ + num_.ToString ();
                sprite_.MakePixelPerfect ();
            }
        }
    }
}
