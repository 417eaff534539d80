// Stand-in for the Unity engine: GameObject, its components, active state, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components_ = new List<Component>();
		[NonSerialized] internal bool activeSelf_ = true;
		[NonSerialized] Transform transform_;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, true) {}
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type lType in components) {
				AddComponent(lType);
			}
		}
		internal GameObject(string iName, bool iUnused)
		{
			name = iName;
			transform_ = new Transform { gameObject_ = this };
			components_.Add(transform_);
			Scene.objects_.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return transform_; } }
		/// <summary>
		/// Any string is kept as the tag here; Unity throws a UnityException when the tag is not
		/// one defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here; Unity accepts only layers 0 to 31 and logs an error
		/// for any other value.
		/// </summary>
		public int layer { get; set; }

		// ---- active state ----
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get { return activeSelf_ && !destroyed_ && (transform_.parent_ == null || transform_.parent_.gameObject_.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (value == activeSelf_ || destroyed_) {
				return;
			}
			bool lWas = activeInHierarchy;
			activeSelf_ = value;
			Scene.ActiveChanged(this, lWas);
		}
		// Awake and OnEnable for the part of this hierarchy that is active (Instantiate, new scene roots).
		internal void Activate() { Scene.ActiveChanged(this, false); }

		// ---- components ----
		public Component AddComponent(Type componentType)
		{
			// Transform passes these checks, so a second Transform can be added to an object here;
			// Unity keeps one Transform per object and will not add another.
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract) {
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			foreach (RequireComponent lRequire in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type lType in new[] { lRequire.m_Type0, lRequire.m_Type1, lRequire.m_Type2 }) {
					if (lType != null && GetComponent(lType) == null) {
						AddComponent(lType);
					}
				}
			}
			var lComponent = (Component)Activator.CreateInstance(componentType, true);
			lComponent.gameObject_ = this;
			components_.Add(lComponent);
			if (lComponent is MonoBehaviour lBehaviour && activeInHierarchy) {
				Scene.Wake(lBehaviour);
			}
			return lComponent;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		static bool NameMatches(Type iType, string iName)
		{
			for (Type lType = iType; lType != null && lType != typeof(Component); lType = lType.BaseType) {
				if (lType.Name == iName) {
					return true;
				}
			}
			return false;
		}
		internal IEnumerable<Component> Live() { return components_.Where(c => !c.destroyed_); }

		public Component GetComponent(Type type) { return Live().FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return Live().FirstOrDefault(c => NameMatches(c.GetType(), type)); }
		public Component[] GetComponents(Type type) { return Live().Where(c => type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return Live().OfType<T>().ToArray(); }

		internal IEnumerable<GameObject> Hierarchy(bool iIncludeInactive)
		{
			if (!iIncludeInactive && !activeInHierarchy) {
				yield break;
			}
			yield return this;
			foreach (Transform lChild in transform_.children_.ToArray()) {
				foreach (GameObject lObject in lChild.gameObject_.Hierarchy(iIncludeInactive)) {
					yield return lObject;
				}
			}
		}
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return Hierarchy(includeInactive).SelectMany(o => o.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Hierarchy(includeInactive).SelectMany(o => o.GetComponents<T>()).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		// legacy shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		// ---- Find ----
		public static GameObject Find(string name)
		{
			if (name.Contains('/')) {
				bool lRooted = name.StartsWith("/");
				string[] lParts = name.Trim('/').Split('/');
				string lRest = string.Join("/", lParts.Skip(1));
				foreach (GameObject lObject in Scene.objects_.ToArray()) {
					if (lObject.destroyed_ || lObject.name != lParts[0] || (lRooted && lObject.transform_.parent_ != null)) {
						continue;
					}
					Transform lFound = lRest.Length == 0 ? lObject.transform_ : lObject.transform_.Find(lRest);
					if (lFound != null && lFound.gameObject_.activeInHierarchy) {
						return lFound.gameObject_;
					}
				}
				return null;
			}
			return Scene.objects_.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		// ---- messages ----
		public void SendMessage(string methodName) { Deliver(new[] { this }, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Deliver(new[] { this }, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Deliver(new[] { this }, methodName, value, true, options); }
		public void BroadcastMessage(string methodName, object parameter) { Deliver(Hierarchy(false).ToArray(), methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Deliver(Hierarchy(false).ToArray(), methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Deliver(Hierarchy(false).ToArray(), methodName, parameter, true, options); }

		static void Deliver(GameObject[] iObjects, string iMethod, object iValue, bool iHasValue, SendMessageOptions iOptions)
		{
			bool lReceived = false;
			foreach (GameObject lObject in iObjects) {
				if (!lObject.activeInHierarchy) {
					continue;
				}
				foreach (MonoBehaviour lBehaviour in lObject.Live().OfType<MonoBehaviour>().ToArray()) {
					lReceived |= Scene.Invoke(lBehaviour, iMethod, iValue, iHasValue);
				}
			}
			if (!lReceived && iOptions == SendMessageOptions.RequireReceiver && iObjects.Length > 0 && iObjects[0].activeInHierarchy) {
				Debug.LogError("SendMessage " + iMethod + " has no receiver!");
			}
		}
	}
}
