using UnityEngine;

/// <summary>
/// Zooms a loaded balloon or character image (ZOOM option) from nothing to its own size. It is
/// hidden from the moment it is set up until the step starts.
/// </summary>
public class ScenarioAnimationBalloon : ScenarioAnimationTween
{
	public const float ZOOM_TIME = 0.3f;

	private Vector3 scale_;

	public void Initialize(GameObject iTarget)
	{
		Initialize(iTarget, false, null);
		time_ = ZOOM_TIME;
		easeType_ = iTween.EaseType.easeOutBack;
		scale_ = iTarget.transform.localScale;
		iTarget.transform.localScale = Vector3.zero;
	}

	protected override void UpdateTween(float iValue)
	{
		target_.transform.localScale = scale_ * iValue;
	}
}
