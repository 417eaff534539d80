// Stand-in for the Unity engine: Transform, the parent/child hierarchy with positions, rotations and scales.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parent_;
		[NonSerialized] internal List<Transform> children_ = new List<Transform>();
		Vector3 localPosition_ = Vector3.zero;
		Quaternion localRotation_ = Quaternion.identity;
		Vector3 localScale_ = Vector3.one;

		internal Transform() {}

		public Vector3 localPosition { get { return localPosition_; } set { localPosition_ = value; } }
		public Quaternion localRotation { get { return localRotation_; } set { localRotation_ = value; } }
		public Vector3 localScale { get { return localScale_; } set { localScale_ = value; } }
		public Vector3 position
		{
			get { return parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_); }
			set { localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation_ : parent_.rotation * localRotation_; }
			set { localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		/// <summary>
		/// Multiplies local scales down the chain and ignores rotation, so under a rotated child of
		/// a non-uniformly scaled parent this can differ from Unity, which derives lossyScale from
		/// the world matrix.
		/// </summary>
		public Vector3 lossyScale { get { return parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_); } }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 lPoint = localPosition_ + localRotation_ * Vector3.Scale(localScale_, position);
			return parent_ == null ? lPoint : parent_.TransformPoint(lPoint);
		}
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 lPoint = parent_ == null ? position : parent_.InverseTransformPoint(position);
			return Divide(Quaternion.Inverse(localRotation_) * (lPoint - localPosition_), localScale_);
		}
		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		// ---- hierarchy ----
		public Transform parent
		{
			get { return parent_; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == parent_) {
				return;
			}
			for (Transform lCheck = parent; lCheck != null; lCheck = lCheck.parent_) {
				if (lCheck == this) {
					Debug.LogError("Cannot make a transform a child of itself or of its own child.");
					return;
				}
			}
			Vector3 lPosition = position;
			Quaternion lRotation = rotation;
			Vector3 lScale = lossyScale;
			bool lWasActive = gameObject_.activeInHierarchy;
			SetParentRaw(parent);
			if (worldPositionStays) {
				position = lPosition;
				rotation = lRotation;
				localScale_ = parent == null ? lScale : Divide(lScale, parent.lossyScale);
			}
			Scene.ActiveChanged(gameObject_, lWasActive);
		}
		internal void SetParentRaw(Transform iParent)
		{
			parent_?.children_.Remove(this);
			parent_ = iParent;
			iParent?.children_.Add(this);
		}

		public Transform root
		{
			get
			{
				Transform lRoot = this;
				while (lRoot.parent_ != null) {
					lRoot = lRoot.parent_;
				}
				return lRoot;
			}
		}
		public int childCount { get { return children_.Count; } }
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children_.Count) {
				throw new UnityException("Transform child out of bounds");
			}
			return children_[index];
		}
		// A child by name, or a path of names separated by '/'; inactive children too.
		public Transform Find(string name)
		{
			Transform lCurrent = this;
			foreach (string lPart in name.Split('/')) {
				if (lPart.Length == 0) {
					continue;
				}
				Transform lNext = null;
				foreach (Transform lChild in lCurrent.children_) {
					if (lChild.name == lPart && !lChild.destroyed_) {
						lNext = lChild;
						break;
					}
				}
				if (lNext == null) {
					return null;
				}
				lCurrent = lNext;
			}
			return lCurrent;
		}
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children_.Count; i++) {
				yield return children_[i];
			}
		}
	}
}
