/*
 * On start, widens a soft-clipping panel's clip width by the screen aspect relative to 720:1280,
 * keeping the edge chosen by side fixed. Other clipping modes, and a screen of exactly that
 * aspect, are left unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class ClippingBinder : MonoBehaviour
{
    public Side side = Side.Center;

    void Start()
    {
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        if (panel.clipping == UIDrawCall.Clipping.SoftClip) {
            float ratio = 1280.0f * Screen.width / (720.0f * Screen.height);
            if (ratio != 1.0f) {
                Vector4 range = panel.clipRange;
                if (side == Side.Right) {
                    // Right keeps the left edge: x 0, width 720 and ratio 1.5 give x 180 and width
                    // 1080, with the left edge still at −360.
                    panel.clipRange = new Vector4(
                        range.x + range.z * (ratio - 1.0f) / 2.0f,
                        range.y, range.z * ratio, range.w);
                } else if (side == Side.Left) {
                    panel.clipRange = new Vector4(
                        range.x - range.z * (ratio - 1.0f) / 2.0f,
                        range.y, range.z * ratio, range.w);
                } else {
                    panel.clipRange = new Vector4(
                        range.x, range.y, range.z * ratio, range.w);
                }
            }
        }
    }

    public enum Side
    {
        Left = 1,
        Right = 2,
        /// <summary>
        /// Center is 3, and any value other than Left or Right widens symmetrically.
        /// </summary>
        Center = (Left | Right)
    }
}
