/*
 * Keeps a child UIPanel's clip rectangle inside the clip rectangle of its nearest clipping
 * ancestor panel. Start stores the child's own clipRange as a base and finds that ancestor once.
 * Update then rebuilds the child's clipRange every frame from the base, the child's localPosition
 * and the ancestor's current clipRange. It also copies the ancestor's softness.
 */
using UnityEngine;

// Purpose : 親PanelのClipRangeに収まるように子供のPanelをClipする
// Note    : 自身がPanelコンポーネントを持っていることが前提
//           継承階層上の親で最初に見つかったclipping属性を持つUIPanel=親とする
public class PanelInPanelClip : MonoBehaviour
{
    UIPanel mParentPanel;       // 親のUIPanel
    UIPanel mPanel;             // 自身のUIPanel
    /// <summary>
    /// Every frame's result is derived from this copy rather than the current clipRange, so
    /// shrinking never accumulates and the range grows back when the panel moves inside again.
    /// </summary>
    Vector4 mPanelBaseRange ;   // 本来の範囲
    
    void Start()
    {
        mPanel = transform.GetComponent<UIPanel>();

        // Without a UIPanel neither field is set, so Update never calls RefreshRange.
        if (mPanel != null)
        {
            mPanelBaseRange = new Vector4(mPanel.clipRange.x,mPanel.clipRange.y,mPanel.clipRange.z,mPanel.clipRange.w);
            mParentPanel = ReferenceParentPanel();
        }
    }

    void Update()
    {
        if (mParentPanel != null)
        {
            RefreshRange();
        }
    }

    private UIPanel ReferenceParentPanel()
    {
        Transform lTransform = mPanel.transform.parent;
        UIPanel lPanel = null;

        // Walks up from the direct parent and skips panels whose clipping is None. If no ancestor
        // clips it returns null, which turns the per-frame refresh off.
        while (lTransform != null)
        {
            lPanel = lTransform.GetComponent<UIPanel>();
            if (lPanel != null && lPanel.clipping != UIDrawCall.Clipping.None)
            {
                return lPanel;
            }

            lTransform = lTransform.parent;
        }
        return null;
    }
    
    // 親のClipRangeに応じて自身のClipRangeを制御
    private void RefreshRange()
    {
        // 親と子のRect矩形判定
        // 子供の境界ボックスが親の境界ボックスに収まっていない場合ClipRangeを調整する。         
        
        Vector4 lParentRange = mParentPanel.clipRange;
        // Despite the name, this is the child panel's own localPosition, used as the offset of its
        // clip rectangle.
        Vector3 lParentPosition = mPanel.transform.localPosition;

        // clipRange holds centre x, centre y, width and height, and these two compare the child's
        // upper and lower x edges with the parent's. Example: base (0,0,100,·), position x 30,
        // parent (0,0,100,·) gives lUpDiff = 30+50−50 = 30 and lDownDiff = −20−(−50) = 30, so only
        // the upper edge overflows.
        float lUpDiff = (lParentPosition.x + (mPanelBaseRange.z / 2f)+mPanelBaseRange.x)- ((lParentRange.z / 2f)+lParentRange.x);        // 正ならはみ出している
        float lDownDiff = (lParentPosition.x - (mPanelBaseRange.z / 2f)+mPanelBaseRange.x)- ((-lParentRange.z / 2f)+lParentRange.x) ;        // 負ならはみ出している

        // The same comparison along y, using the base height instead of the width.
        float lRightDiff = (lParentPosition.y + (mPanelBaseRange.w / 2f)+mPanelBaseRange.y)- ((lParentRange.w / 2f )+lParentRange.y);
        float lLeftDiff = (lParentPosition.y - (mPanelBaseRange.w / 2f)+mPanelBaseRange.y)- ((-lParentRange.w / 2f )+lParentRange.y);

        if (lUpDiff > 0 && lDownDiff < 0)
        {
            // 両側ではみ出しているので親の範囲に合わせる。
            mPanel.clipRange = new Vector4(-lParentPosition.x+lParentRange.x,mPanel.clipRange.y, lParentRange.z, mPanel.clipRange.w );
        }
        else if (lUpDiff > 0)
        {
            // If even the lower edge is past the parent's upper edge, the panel collapses to a
            // 0.0001 square. Otherwise the width shrinks by the overflow and the centre moves back
            // by half of it. In the example above this gives centre −15 and width 70, spanning
            // −20..50 after the 30 offset.
            mPanel.clipRange = ((lParentPosition.x - (mPanelBaseRange.z / 2f) + mPanelBaseRange.x) > (lParentRange.z / 2f) + lParentRange.x) ? new Vector4(mPanelBaseRange.x, mPanelBaseRange.y, 0.0001f, 0.0001f) : new Vector4(mPanelBaseRange.x - lUpDiff/ 2f, mPanelBaseRange.y, mPanelBaseRange.z - lUpDiff, mPanelBaseRange.w);
        }
        else if (lDownDiff < 0)
        {
            mPanel.clipRange = ((lParentPosition.x + (mPanelBaseRange.z / 2f) + mPanelBaseRange.x) < (-lParentRange.z / 2f) + lParentRange.x) ? new Vector4(mPanelBaseRange.x, mPanelBaseRange.y, 0.0001f, 0.0001f) : new Vector4(mPanelBaseRange.x - lDownDiff / 2f, mPanelBaseRange.y, mPanelBaseRange.z + lDownDiff, mPanelBaseRange.w);
        }
        else
        {
            // Inside on both sides, so the base x and width are restored.
            mPanel.clipRange = new Vector4(mPanelBaseRange.x, mPanelBaseRange.y, mPanelBaseRange.z, mPanelBaseRange.w);
        }

        // The exact comparison holds because the same 0.0001f literal was assigned. Returning here
        // also skips the softness copy.
        if (mPanel.clipRange.z == 0.0001f && mPanel.clipRange.w == 0.0001f)
            return;         //もう消えてるのでこれ以上の計算は行う必要はない

        if (lRightDiff > 0 && lLeftDiff < 0)
        {
            // 両側ではみ出しているので親の範囲に合わせる。
            mPanel.clipRange = new Vector4(mPanel.clipRange.x, -lParentPosition.y+lParentRange.y, mPanel.clipRange.z, lParentRange.w);
        }
        else if (lRightDiff > 0)
        {
            // The y pass keeps the x results from above and writes only centre y and height,
            // except that full exclusion collapses both sizes.
            mPanel.clipRange = ((lParentPosition.y - (mPanelBaseRange.w / 2f) + mPanelBaseRange.y) > (lParentRange.w / 2f) + lParentRange.y) ? new Vector4(mPanel.clipRange.x, mPanel.clipRange.y, 0.0001f, 0.0001f) : new Vector4(mPanel.clipRange.x, mPanelBaseRange.y - lRightDiff / 2f, mPanel.clipRange.z, mPanelBaseRange.w - lRightDiff);
        }
        else if (lLeftDiff < 0)
        {
            mPanel.clipRange = ((lParentPosition.y + (mPanelBaseRange.w / 2f) + mPanelBaseRange.y) < (-lParentRange.w / 2f) + lParentRange.y) ? new Vector4(mPanel.clipRange.x, mPanel.clipRange.y, 0.0001f, 0.0001f) : new Vector4(mPanel.clipRange.x, mPanelBaseRange.y - lLeftDiff / 2f, mPanel.clipRange.z, mPanelBaseRange.w + lLeftDiff);
        }
        else
        {
            mPanel.clipRange = new Vector4(mPanel.clipRange.x, mPanelBaseRange.y, mPanel.clipRange.z, mPanelBaseRange.w);
        }

        // ソフトネスも同じにしておく
        mPanel.clipSoftness = mParentPanel.clipSoftness;

    }
}
