/*
 * Removes the effect sprite once its first child clip reaches its final frame; LateUpdate checks
 * this every frame using the parent and child cached in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Sprite))]
public class GoldClip : MonoBehaviour
{
    private Sprite parent_;
    private Sprite child_;
    // Use this for initialization
    void Start()
    {
        Sprite Parent = gameObject.GetComponent<Sprite>();
        parent_ = Parent;
        child_ = Parent.GetChildAt(0) as Sprite;
        DebugUtils.Assert(parent_ != null && child_ != null, string.Empty);
    }

    void LateUpdate()
    {
        if (child_.CurrentFrame == child_.TotalFrames)
        {
            parent_.Remove(true, true);
        }
    }
}
