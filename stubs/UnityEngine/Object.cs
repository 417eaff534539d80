// Stand-in for the Unity engine: UnityEngine.Object, the base of everything the engine owns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId_;
		[NonSerialized] internal int id_ = ++nextId_;
		[NonSerialized] internal bool destroyed_;
		[NonSerialized] internal bool dontDestroyOnLoad_;
		[NonSerialized] string name_ = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}
		internal virtual string GetName() { return name_; }
		internal virtual void SetName(string iName) { name_ = iName; }

		internal Object Copy()
		{
			var lCopy = (Object)MemberwiseClone();
			lCopy.id_ = ++nextId_;
			lCopy.dontDestroyOnLoad_ = false;
			return lCopy;
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object iOther) { return this == (iOther as Object) && (iOther == null || iOther is Object); }
		public override int GetHashCode() { return id_; }

		static bool Alive(Object iObject) { return (object)iObject != null && !iObject.destroyed_; }

		public static bool operator ==(Object a, Object b)
		{
			// Two different destroyed objects compare equal here, because both count as null;
			// Unity compares two non-null references by instance ID, so it holds them unequal.
			if (!Alive(a) || !Alive(b)) {
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object iObject) { return Alive(iObject); }

		// ---- Instantiate ----
		public static Object Instantiate(Object original)
		{
			if ((object)original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			return Cloner.Clone(original, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			return Cloner.Clone(original, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		// ---- Destroy ----
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) {
				return;
			}
			if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Scene.DestroyLater(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject lObject = target as GameObject ?? (target as Component)?.gameObject;
			if (lObject != null) {
				// For a child object, its root is marked here; Unity applies DontDestroyOnLoad
				// only to root objects or components on them, and logs a warning for a child.
				lObject.transform.root.gameObject.dontDestroyOnLoad_ = true;
			} else if ((object)target != null) {
				target.dontDestroyOnLoad_ = true;
			}
		}

		// ---- Find ----
		public static Object FindObjectOfType(Type type) { return Scene.FindObjects(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Scene.FindObjects(typeof(T)).Cast<T>().ToArray(); }
	}

	// Instantiate's copy: the GameObject hierarchy with its components; serialized fields copied as the
	// engine serializes them, references into the copied hierarchy pointing at the clones.
	static class Cloner
	{
		public static Object Clone(Object iOriginal, Vector3? iPosition, Quaternion? iRotation)
		{
			GameObject lSource = iOriginal as GameObject ?? (iOriginal as Component)?.gameObject;
			if (lSource == null) {
				// Anything that is neither a GameObject nor a component gets a shallow memberwise
				// copy here, which shares lists, arrays and class fields with the original; Unity
				// copies such objects through its serializer.
				Object lCopy = iOriginal.Copy();
				lCopy.name = iOriginal.name + "(Clone)";
				return lCopy;
			}
			var lMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject lClone = CreateHierarchy(lSource, null, lMap);
			foreach (var lPair in lMap) {
				if (lPair.Key is Component && !(lPair.Key is Transform)) {
					CopyFields(lPair.Key, lPair.Value, lMap);
				}
			}
			lClone.name = lSource.name + "(Clone)";
			Transform lTransform = lClone.transform;
			if (iPosition.HasValue) {
				lTransform.position = iPosition.Value;
				lTransform.rotation = iRotation.Value;
			} else {
				lTransform.localPosition = lSource.transform.position;
				lTransform.localRotation = lSource.transform.rotation;
			}
			lTransform.localScale = lSource.transform.localScale;
			lClone.Activate();
			return iOriginal is Component ? lMap[iOriginal] : lClone;
		}

		static GameObject CreateHierarchy(GameObject iSource, Transform iParent, Dictionary<Object, Object> iMap)
		{
			var lObject = new GameObject(iSource.name, true);
			lObject.activeSelf_ = iSource.activeSelf_;
			lObject.tag = iSource.tag;
			lObject.layer = iSource.layer;
			iMap[iSource] = lObject;
			Transform lTransform = lObject.transform;
			iMap[iSource.transform] = lTransform;
			if (iParent != null) {
				lTransform.SetParentRaw(iParent);
				lTransform.localPosition = iSource.transform.localPosition;
				lTransform.localRotation = iSource.transform.localRotation;
				lTransform.localScale = iSource.transform.localScale;
			}
			foreach (Component lComponent in iSource.components_) {
				if (lComponent is Transform) {
					continue;
				}
				var lCopy = (Component)Activator.CreateInstance(lComponent.GetType(), true);
				lCopy.gameObject_ = lObject;
				lObject.components_.Add(lCopy);
				iMap[lComponent] = lCopy;
			}
			foreach (Transform lChild in iSource.transform.children_) {
				CreateHierarchy(lChild.gameObject, lTransform, iMap);
			}
			return lObject;
		}

		static bool Serialized(FieldInfo iField)
		{
			if (iField.IsStatic || iField.IsInitOnly || iField.IsLiteral || iField.IsDefined(typeof(NonSerializedAttribute))) {
				return false;
			}
			if (iField.DeclaringType.Assembly == typeof(Object).Assembly) {
				return true;
			}
			return (iField.IsPublic || iField.IsDefined(typeof(SerializeField))) && SerializableType(iField.FieldType);
		}

		static bool SerializableType(Type iType)
		{
			if (iType.IsArray) {
				return SerializableType(iType.GetElementType());
			}
			if (iType.IsGenericType && iType.GetGenericTypeDefinition() == typeof(List<>)) {
				return SerializableType(iType.GetGenericArguments()[0]);
			}
			return iType.IsPrimitive || iType.IsEnum || iType == typeof(string) || typeof(Object).IsAssignableFrom(iType)
				|| iType.Assembly == typeof(Object).Assembly
				|| (iType.IsDefined(typeof(SerializableAttribute)) && !typeof(Delegate).IsAssignableFrom(iType) && !iType.IsGenericType);
		}

		static IEnumerable<FieldInfo> Fields(Type iType)
		{
			for (Type lType = iType; lType != null && lType != typeof(Object); lType = lType.BaseType) {
				foreach (FieldInfo lField in lType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					yield return lField;
				}
			}
		}

		static void CopyFields(object iFrom, object iTo, Dictionary<Object, Object> iMap)
		{
			foreach (FieldInfo lField in Fields(iFrom.GetType())) {
				if (Serialized(lField)) {
					lField.SetValue(iTo, CopyValue(lField.GetValue(iFrom), iMap));
				}
			}
		}

		static object CopyValue(object iValue, Dictionary<Object, Object> iMap)
		{
			// A null field stays null here; Unity's serializer gives a null field of a plain
			// serializable class a new default instance in the copy.
			if (iValue == null || iValue is string || iValue.GetType().IsPrimitive || iValue.GetType().IsEnum) {
				return iValue;
			}
			if (iValue is Object lObject) {
				return iMap.TryGetValue(lObject, out Object lClone) ? lClone : lObject;
			}
			if (iValue is Array lArray) {
				var lCopy = Array.CreateInstance(lArray.GetType().GetElementType(), lArray.Length);
				for (int i = 0; i < lArray.Length; i++) {
					lCopy.SetValue(CopyValue(lArray.GetValue(i), iMap), i);
				}
				return lCopy;
			}
			if (iValue is IList lList && iValue.GetType().IsGenericType) {
				var lCopy = (IList)Activator.CreateInstance(iValue.GetType());
				foreach (object lItem in lList) {
					lCopy.Add(CopyValue(lItem, iMap));
				}
				return lCopy;
			}
			if (iValue.GetType().IsValueType || iValue.GetType().Assembly == typeof(Object).Assembly) {
				return iValue;
			}
			object lResult = Activator.CreateInstance(iValue.GetType(), true);
			CopyFields(iValue, lResult, iMap);
			return lResult;
		}
	}
}
