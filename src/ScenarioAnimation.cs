using UnityEngine;

/// <summary>
/// One animation of a scenario step, added to its object by Scenario.AddScenarioAnimation.
/// Scenario starts every animation when the step is shown, calls UpdateAnimation each frame and
/// OnClickStage on a tap, and calls FinalizeTween before it destroys the component. An animation
/// flagged IsWaitMes does not start until Scenario.StopScenarioAnimation clears the flag when the
/// message has been read.
/// </summary>
public class ScenarioAnimation : MonoBehaviour
{
	public bool IsWaitMes { get; set; }

	protected bool IsStarted { get; private set; }

	public void StartAnimation()
	{
		if (IsWaitMes || IsStarted)
		{
			return;
		}
		IsStarted = true;
		OnStartAnimation();
	}

	protected virtual void OnStartAnimation()
	{
	}

	public virtual void UpdateAnimation()
	{
	}

	public virtual void OnClickStage()
	{
	}

	public virtual void FinalizeTween()
	{
	}
}
