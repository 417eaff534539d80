/*
 * Static singleton that shows or hides its own object, like Disabler but without the background,
 * indicator or companion.
 */
using UnityEngine;

public class Disabler_Boss : MonoBehaviour {

    static Disabler_Boss instance_ = null;
    static public bool isShown
    {
        get {
            if (instance_ == null) return false;
            return instance_.gameObject.activeSelf;
        }
    }
	// Use this for initialization
    void Awake () {
        // Show and Hide do nothing until an Awake here has registered an instance.
        if (instance_ == null) {
            instance_ = this;
        }
    }
	/// <summary>
	/// Starting hidden means the object is visible only after a later Show call.
	/// </summary>
	void Start () {
		Hide();
	}
	
    static public void Show () {
        if (instance_ != null)
        {
            instance_.gameObject.SetActive(true);
        }
    }
    static public void Hide()
    {
        if (instance_ != null)
        {
            instance_.gameObject.SetActive(false);
        }
    }
}
