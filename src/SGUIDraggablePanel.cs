/*
 * Extends UIDraggablePanel so that whenever bounds restriction reports a correction, didFinish is
 * set as the SpringPanel's onFinished callback.
 */
using UnityEngine;

public class SGUIDraggablePanel : UIDraggablePanel
{
	public void	didFinish()
	{
		SpringPanel p = GetComponent<SpringPanel>();
		if (p != null)
		{
		}
	}
	
	/// <summary>
	/// Declared with new rather than as an override, so calls through a UIDraggablePanel reference
	/// reach the base method instead.
	/// </summary>
	public new bool RestrictWithinBounds(bool instant)
	{
		bool restrict = base.RestrictWithinBounds(instant);
		if (restrict)
		{
			SpringPanel p = GetComponent<SpringPanel>();
			if (p != null)
			{
				p.onFinished = this.didFinish;
			}
		}
		return restrict;
	}
}
