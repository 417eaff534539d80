using UnityEngine;

/// <summary>
/// Shows a not-enough-gold notice that only closes.
/// </summary>
public class DialogGoldNotEnought : BaseDialog 
{
	/// <summary>
	/// Called when the close button is Clickされたとき
	/// </summary>
	public void OnCloseClick()
	{
		DialogManager.Instance.Hide(this);
	}

}
