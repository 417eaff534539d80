using UnityEngine;

/// <summary>
/// Opens the hole in the scenario's background: the centre piece grows to the given width and
/// height and the four sides follow it through Scenario.SetBGCircle, keeping the centre.
/// </summary>
public class ScenarioAnimationSpotlight : ScenarioAnimationTween
{
	protected override void UpdateTween(float iValue)
	{
		base.UpdateTween(iValue);
		Vector3 scale = target_.transform.localScale;
		Scenario.SetBGCircle(0f, 0f, scale.x, scale.y, true);
	}
}
