using UnityEngine;

public class RamenFriendsTransButton : SGButton 
{

	/// <summary>
	/// Both the normal and the disabled colour are fully transparent, so the button itself is never
	/// tinted visibly.
	/// </summary>
	public override Color NewDefColor ()
	{
		return new Color (0, 0, 0, 0);
	}

	public override Color NewDisableColor ()
	{
		return NewDefColor ();
	}
}
