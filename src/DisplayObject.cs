using UnityEngine;

/// <summary>
/// An element of the SWF display list (a Sprite or a Shape). Its place, scale and rotation are its
/// transform's local values; depth orders it among its parent's children, and a higher depth lies
/// further back.
/// </summary>
public class DisplayObject : MonoBehaviour {
	public interface ISizeProvider {
		float GetWidth();
		float GetHeight();
	}

	private const float PRIORITY_Z = 0.01f;

	public int depth = 0;

	private float rotation_ = 0f;
	private float alpha_ = 1f;
	private bool visible_ = true;

	public float X {
		get { return transform.localPosition.x; }
		set { Vector3 p = transform.localPosition; p.x = value; transform.localPosition = p; }
	}

	public float Y {
		get { return transform.localPosition.y; }
		set { Vector3 p = transform.localPosition; p.y = value; transform.localPosition = p; }
	}

	public float Z {
		get { return transform.localPosition.z; }
		set { Vector3 p = transform.localPosition; p.z = value; transform.localPosition = p; }
	}

	public float ScaleX {
		get { return transform.localScale.x; }
		set { Vector3 s = transform.localScale; s.x = value; transform.localScale = s; }
	}

	public float ScaleY {
		get { return transform.localScale.y; }
		set { Vector3 s = transform.localScale; s.y = value; transform.localScale = s; }
	}

	public float Rotation {
		get { return rotation_; }
		set { rotation_ = value; transform.localRotation = Quaternion.Euler(0, 0, value); }
	}

	public float Alpha {
		get { return alpha_; }
		set { alpha_ = value; }
	}

	public bool Visible {
		get { return visible_; }
		set { visible_ = value; }
	}

	public string Name {
		get { return name; }
	}

	public int ZIndex { get; protected set; }

	public int ZIndexOffset { get; set; }

	public DisplayObject parent {
		get {
			Transform t = transform.parent;
			return (t != null) ? t.GetComponent<DisplayObject>() : null;
		}
	}

	/// <summary>
	/// The nearest Root above this object, this object included.
	/// </summary>
	public Root root {
		get {
			for (Transform t = transform; t != null; t = t.parent) {
				Root r = t.GetComponent<Root>();
				if (r != null) {
					return r;
				}
			}
			return null;
		}
	}

	public float Width {
		get { Rect r = GetBounds(); return r.width; }
	}

	public float Height {
		get { Rect r = GetBounds(); return r.height; }
	}

	/// <summary>
	/// The area of the shapes below this object, in its parent's space (y up).
	/// </summary>
	public Rect GetBounds() {
		Transform space = transform.parent;
		bool found = false;
		float xMin = 0, yMin = 0, xMax = 0, yMax = 0;
		foreach (Shape shape in GetComponentsInChildren<Shape>()) {
			Rect b = shape.Bounds;
			Vector3[] corners = {
				new Vector3(b.x, -b.y, 0), new Vector3(b.x + b.width, -b.y, 0),
				new Vector3(b.x, -b.y - b.height, 0), new Vector3(b.x + b.width, -b.y - b.height, 0),
			};
			foreach (Vector3 c in corners) {
				Vector3 p = shape.transform.TransformPoint(c);
				if (space != null) {
					p = space.InverseTransformPoint(p);
				}
				if (!found) {
					xMin = xMax = p.x;
					yMin = yMax = p.y;
					found = true;
				} else {
					xMin = Mathf.Min(xMin, p.x);
					xMax = Mathf.Max(xMax, p.x);
					yMin = Mathf.Min(yMin, p.y);
					yMax = Mathf.Max(yMax, p.y);
				}
			}
		}
		return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
	}

	/// <summary>
	/// Gives this object the next draw order of a sort pass: a higher index draws further in front.
	/// z is set against the parent's index, so nested objects add up to their own index.
	/// </summary>
	public void SetPriority(ref int index) {
		DisplayObject p = parent;
		SetPriority(ref index, (p != null) ? p.ZIndex + p.ZIndexOffset : 0);
	}

	internal virtual void SetPriority(ref int index, int baseIndex) {
		ZIndex = index++;
		Z = (baseIndex - ZIndex - ZIndexOffset) * PRIORITY_Z;
	}

	/// <summary>
	/// Takes this object off its parent. Destroyed objects go back to the SWF pool when their root
	/// pools and isPooling is set.
	/// </summary>
	public void Remove(bool isDestroy = true, bool isPooling = true) {
		Root r = root;
		transform.SetParent(null, false);
		if (!isDestroy) {
			return;
		}
		if (isPooling && r != null && r != this && r.Pooling) {
			ToPool();
		} else {
			Destroy(gameObject);
		}
	}

	internal virtual void ToPool() {
		Destroy(gameObject);
	}

	/// <summary>
	/// Puts the object back as new, for reuse from the pool; its depth is set again where it is
	/// placed.
	/// </summary>
	public virtual void Clear() {
		rotation_ = 0f;
		alpha_ = 1f;
		visible_ = true;
		ZIndex = 0;
		ZIndexOffset = 0;
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		transform.localRotation = Quaternion.identity;
	}
}
