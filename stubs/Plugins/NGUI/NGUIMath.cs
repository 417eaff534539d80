// Stand-in for the NGUI plug-in (2.x): NGUIMath, NGUI's layout arithmetic.
using UnityEngine;

public static class NGUIMath
{
	/// <summary>
	/// The bounds of the active widgets at and below trans, in trans's own space.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}

	/// <summary>
	/// The bounds of the active widgets at and below child, in root's space. A widget covers its
	/// relativeSize, placed by its pivot, under its transform (whose scale is its size).
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);

		Bounds b = new Bounds();
		bool first = true;
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			Vector2 size = w.relativeSize;
			Vector2 po = w.pivotOffset;
			float x0 = po.x * size.x, x1 = (po.x + 1f) * size.x;
			float y0 = (po.y - 1f) * size.y, y1 = po.y * size.y;
			Vector3[] corners = { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
			for (int j = 0; j < corners.Length; ++j)
			{
				Vector3 p = root.InverseTransformPoint(w.cachedTransform.TransformPoint(corners[j]));
				if (first)
				{
					b = new Bounds(p, Vector3.zero);
					first = false;
				}
				else
				{
					b.Encapsulate(p);
				}
			}
		}
		return b;
	}
}
