// Stand-in for the NGUI plug-in (2.x): UIDraggablePanel, a clipped panel whose content the player scrolls.
using UnityEngine;

/// <summary>
/// Drags can't reach it here, so it only keeps its state (the momentum) and makes the moves that
/// put the content back inside the clip area. IsDraggable turns dragging off for every panel.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public static bool IsDraggable = true;

	public Vector3 currentMomentum = Vector3.zero;

	/// <summary>
	/// The panel has no scroll bars here, so there is nothing to update.
	/// </summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>
	/// Puts the content's top-left corner at the clip area's top-left corner.
	/// </summary>
	public void ResetPosition()
	{
		currentMomentum = Vector3.zero;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		if (b.size == Vector3.zero) return;
		Vector4 clip = ClipArea();
		MoveRelative(new Vector3(clip.x - b.min.x, clip.w - b.max.y, 0f));
	}

	/// <summary>
	/// Moves the content back inside the clip area (at once, or with a SpringPanel); true when
	/// it was outside.
	/// </summary>
	public bool RestrictWithinBounds(bool instant)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		if (b.size == Vector3.zero) return false;
		Vector4 clip = ClipArea();
		Vector3 offset = new Vector3(Constrain(b.min.x, b.max.x, clip.x, clip.z), Constrain(b.min.y, b.max.y, clip.y, clip.w), 0f);
		if (offset.sqrMagnitude < 0.0001f) return false;

		if (instant)
		{
			MoveRelative(offset);
			currentMomentum = Vector3.zero;
		}
		else
		{
			SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
		}
		return true;
	}

	/// <summary>
	/// The clip area as (left, bottom, right, top) in the panel's space, less the soft edge.
	/// </summary>
	Vector4 ClipArea()
	{
		UIPanel p = GetComponent<UIPanel>();
		Vector4 cr = p.clipRange;
		Vector2 soft = p.clipping == UIDrawCall.Clipping.SoftClip ? p.clipSoftness : Vector2.zero;
		float hw = Mathf.Max(0f, cr.z * 0.5f - soft.x);
		float hh = Mathf.Max(0f, cr.w * 0.5f - soft.y);
		return new Vector4(cr.x - hw, cr.y - hh, cr.x + hw, cr.y + hh);
	}

	/// <summary>
	/// The shift along one axis that brings [min, max] inside [areaMin, areaMax], or, when it is
	/// the larger, makes it cover the area.
	/// </summary>
	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		bool larger = (max - min) > (areaMax - areaMin);
		if (larger ? min > areaMin : min < areaMin) return areaMin - min;
		if (larger ? max < areaMax : max > areaMax) return areaMax - max;
		return 0f;
	}

	/// <summary>
	/// Moves the panel and its clip area the other way, so the content slides under the clip.
	/// </summary>
	void MoveRelative(Vector3 offset)
	{
		transform.localPosition = transform.localPosition + offset;
		UIPanel p = GetComponent<UIPanel>();
		Vector4 cr = p.clipRange;
		cr.x -= offset.x;
		cr.y -= offset.y;
		p.clipRange = cr;
	}
}
