using UnityEngine;

/// <summary>
/// Fades the scenario's background in (alpha 0 to 1) or out (1 to 0) through Scenario.SetBGAlpha.
/// The start alpha is set at once, so the background stays as it starts while the step loads.
/// </summary>
public class ScenarioAnimationBGFade : ScenarioAnimationTween
{
	private bool isFadeIn_;

	public void Initialize(UISprite iSprite, bool iIsWaitMes, object[] iProperties, bool iIsFadeIn)
	{
		Initialize(iSprite.gameObject, iIsWaitMes, iProperties);
		isFadeIn_ = iIsFadeIn;
		Scenario.SetBGAlpha(isFadeIn_ ? 0f : 1f);
	}

	protected override void UpdateTween(float iValue)
	{
		Scenario.SetBGAlpha(isFadeIn_ ? iValue : 1f - iValue);
	}
}
