// Stand-in for the NGUI plug-in (2.x): UIFilledSprite, a sprite drawn filled up to fillAmount.
using UnityEngine;

public class UIFilledSprite : UISprite
{
	[SerializeField] float mFillAmount = 1f;

	public override UISprite.Type type { get { return UISprite.Type.Filled; } }

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
