/*
 * Keeps one overlay object as a static singleton that the static Show and Hide toggle. Hide also
 * resets and activates a companion Disabler_ object, which then switches itself off after a few
 * frames.
 */
using UnityEngine;

public class Disabler : MonoBehaviour
{

    static Disabler instance_ = null;
    static public bool isShown
    {
        get {
            if (instance_ == null) return false;
            return instance_.gameObject.activeSelf;
        }
    }

    public GameObject backGround;
    public GameObject indicator;
    public GameObject disabler_;

    void Awake () {
        // Only the first Awake registers, and instance_ is never cleared, so the static calls act
        // on that first instance and later copies are ignored.
        if (instance_ == null) {
            instance_ = this;
        }
    }
    // Use this for initialization
    void Start ()
    {
        Hide();
    }
    
    static public void Show(bool indicator = true, bool bg = true)
    {
        if (instance_ != null)
        {
            instance_.gameObject.SetActive(true);
            instance_.backGround.SetActive(bg);
            instance_.indicator.SetActive(indicator);
        }
    }
    static public void Hide()
    {
        if (instance_ != null)
        {
            instance_.gameObject.SetActive(false);
            // The timer is reset before activation so that the companion counts its frames afresh
            // from this Hide.
            instance_.disabler_.GetComponent<Disabler_>().Init();
            instance_.disabler_.SetActive(true);
        }
    }
}
