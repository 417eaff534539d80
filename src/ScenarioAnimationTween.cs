using System;
using UnityEngine;

/// <summary>
/// A scenario animation that moves its target with a TweenGameObject. The properties are
/// name/value pairs ("localScaleX", w, "localScaleY", h) that the target's local scale goes to
/// from where it is at the start. A tap ends the tween at its end value. When the tween ends the
/// animation removes itself from the scenario.
/// </summary>
public class ScenarioAnimationTween : ScenarioAnimation
{
	private const float TWEEN_TIME = 0.5f;

	protected GameObject target_;
	protected float time_;
	protected iTween.EaseType easeType_;
	private object[] properties_;
	private Vector3 fromScale_;
	private TweenGameObject tween_;

	public void Initialize(GameObject iTarget, bool iIsWaitMes, object[] iProperties)
	{
		target_ = iTarget;
		IsWaitMes = iIsWaitMes;
		properties_ = iProperties;
		time_ = TWEEN_TIME;
		easeType_ = iTween.EaseType.linear;
	}

	protected override void OnStartAnimation()
	{
		fromScale_ = target_.transform.localScale;
		// The tween gets an object of its own: its handlers are reached by message, and the
		// spotlight and the fade share one target.
		GameObject tweenObject = new GameObject("ScenarioTween");
		tweenObject.transform.parent = transform;
		tween_ = tweenObject.AddComponent<TweenGameObject>();
		tween_.InitializeTween(new object[] { "time", time_, "easetype", easeType_ });
		tween_.onUpdateTweenAnimation = UpdateTween;
		tween_.onEndTweenAnimation = EndTween;
		tween_.StartTween();
	}

	protected virtual void UpdateTween(float iValue)
	{
		Vector3 scale = target_.transform.localScale;
		for (int i = 0; i + 1 < properties_.Length; i += 2)
		{
			float to = Convert.ToSingle(properties_[i + 1]);
			switch ((string)properties_[i])
			{
				case "localScaleX":
					scale.x = fromScale_.x + (to - fromScale_.x) * iValue;
					break;
				case "localScaleY":
					scale.y = fromScale_.y + (to - fromScale_.y) * iValue;
					break;
			}
		}
		target_.transform.localScale = scale;
	}

	private void EndTween()
	{
		Scenario.RemoveScenarioAnimation(this);
	}

	public override void OnClickStage()
	{
		if (tween_ != null)
		{
			tween_.ForceEndTween();
		}
	}

	public override void FinalizeTween()
	{
		if (tween_ != null)
		{
			tween_.FinalizeTween();
			tween_.onEndTweenAnimation = null;
			Destroy(tween_.gameObject);
			tween_ = null;
		}
	}
}
