/*
 * Shows or hides the left and right scroll arrows from this scroll view's horizontal position,
 * comparing it with the start position and with the width taken up by the grid's active cells.
 * Start scales the origin and the view width by the screen aspect relative to 720:1280, and Update
 * re-evaluates only when x has changed.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour
{
	public GameObject leftArrow;
	public GameObject rightArrow;
	public UIGrid grid;
	
    private Transform trans_;
    private Transform gridTrans_;
	private float origin_;
	private float lastX_;
	private float width_; //!< scroll view width.

    private void Start()
    {
		trans_ = transform;
		origin_ = trans_.localPosition.x;
		lastX_ = origin_;
		
        gridTrans_ = grid.transform;
        leftArrow.SetActive(false);

        float ratio = 1280.0f * Screen.width / (720.0f * Screen.height);
        width_ = 720.0f * ratio;
        origin_ = origin_ * ratio;
    }

    private void Update()
    {
		float nowX = trans_.localPosition.x;
		// Arrows change only after the view moves, so until then the left arrow stays hidden and
		// the right one keeps its scene state.
		if (nowX != lastX_) {
	        leftArrow.SetActive((nowX + grid.cellWidth * 0.5f) < origin_);
			// With origin 0, width 720, cellWidth 200 and 5 active cells, x 0 gives 900 and shows
			// the arrow, while x −200 gives 700 and hides it.
			rightArrow.SetActive((-origin_ + nowX + (GetActiveChildCount() - 0.5f) * grid.cellWidth) > width_);
			lastX_ = nowX;
		}
    }
	
	private int GetActiveChildCount()
	{
		int num = gridTrans_.childCount;
        for (int i = 0, max = gridTrans_.childCount; i < max; i++) {
            if (! gridTrans_.GetChild(i).gameObject.activeSelf) {
                num--;
            }
        }
        return num;
	}
}
