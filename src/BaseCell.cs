/*
 * Base for slot cells that turns a short press and release into a tap. It records the pointer
 * position on press and, on release, calls the overridable DidPress and plays a sound if the
 * pointer moved less than 24 pixels and the map is not being tapped.
 */
using UnityEngine;

public class BaseCell : MonoBehaviour
{
    public GameObject Icon;
    protected SlotManager manager_;
    protected bool selected_;

    private Vector3 lastPosition_;

    public int SlotNo
    {
        get;
        set;
    }

    public SlotManager Manager
    {
        get {
            return manager_;
        }
        set {
            if (manager_ != value) {
                manager_ = value;
            }
        }
    }

    public void OnPress(bool isPress)
    {
        if (isPress) {
            Vector3 mousePosition = Input.mousePosition;
            lastPosition_ = new Vector3(mousePosition.x, mousePosition.y, mousePosition.z);
        } else {
            float distance = Vector3.Distance(Input.mousePosition, lastPosition_);
            // The distance is in screen pixels, so a drag of 24 or more cancels the tap.
            if (distance < 24.0f && ! Map.Instance.tapMap) {
                DidPress();
                SoundManager.PlaySE("se1");
            }
        }
    }

    /// <summary>
    /// Subclasses override this; OnPress ignores the return value.
    /// </summary>
    protected virtual bool DidPress()
    {
        return true;
    }

    public bool IsSelected
    {
        get {
            return selected_;
        }
    }
}
