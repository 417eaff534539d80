// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObject_;

		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_?.transform; } }
		internal override string GetName() { return gameObject_ != null ? gameObject_.name : base.GetName(); }
		internal override void SetName(string iName)
		{
			if (gameObject_ != null) {
				gameObject_.name = iName;
			} else {
				base.SetName(iName);
			}
		}
		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject_.GetComponentsInChildren<T>(false); }

		public void SendMessage(string methodName) { gameObject_.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject_.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject_.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object parameter) { gameObject_.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObject_.BroadcastMessage(methodName, parameter, options); }

		// legacy shortcuts
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		bool enabled_ = true;

		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (value == enabled_) {
					return;
				}
				enabled_ = value;
				if (this is MonoBehaviour lBehaviour && gameObject_ != null && gameObject_.activeInHierarchy && !destroyed_) {
					if (value) {
						Scene.Enable(lBehaviour);
					} else {
						Scene.Disable(lBehaviour);
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken_;
		[NonSerialized] internal bool onEnableCalled_;
		[NonSerialized] internal bool started_;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo lMethod = Scene.FindMethod(GetType(), methodName, value != null);
			if (lMethod == null || !typeof(IEnumerator).IsAssignableFrom(lMethod.ReturnType)) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] lArgs = lMethod.GetParameters().Length == 1 ? new[] { value } : null;
			return StartCoroutine((IEnumerator)lMethod.Invoke(this, BindingFlags.DoNotWrapExceptions, null, lArgs, null), methodName);
		}
		internal Coroutine StartCoroutine(IEnumerator iRoutine, string iMethodName)
		{
			if (iRoutine == null) {
				throw new NullReferenceException("routine is null");
			}
			if (gameObject_ == null || !gameObject_.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var lCoroutine = new Coroutine(this, iRoutine, iMethodName);
			Scene.coroutines_.Add(lCoroutine);
			lCoroutine.Step();
			return lCoroutine;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine lCoroutine in Scene.coroutines_.Where(c => c.owner_ == this && c.methodName_ == methodName).ToArray()) {
				lCoroutine.Stop();
			}
		}
	}
}
