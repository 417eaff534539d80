// Stand-in for the Unity engine: the player loop (messages, frames, time, destruction) and the host's Player class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// time, deltaTime and realtimeSinceStartup move only by the step handed to Frame, so time and
	/// realtimeSinceStartup stay equal; in Unity, realtimeSinceStartup follows the wall clock and
	/// deltaTime follows the measured frame length.
	/// </summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	// What the host and the tests drive the engine with.
	public static class Player
	{
		public static float FrameTime { get; set; } = 1f / 30f;

		public static void Reset()
		{
			foreach (GameObject lObject in Scene.objects_.Where(o => o.transform.parent == null).ToArray()) {
				Scene.DestroyNow(lObject);
			}
			Scene.objects_.Clear();
			Scene.behaviours_.Clear();
			Scene.coroutines_.Clear();
			Scene.pending_.Clear();
			Scene.loads_.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			PlayerPrefs.Drop();
		}

		public static void LoadFirstScene(string iName)
		{
			Application.LoadLevel(iName);
			Scene.RunLoads();
		}

		public static void Step() { Step(FrameTime); }
		public static void Step(float iDeltaTime) { Scene.Frame(iDeltaTime); }

		public static void Run(float iSeconds)
		{
			float lEnd = Time.realtimeSinceStartup + iSeconds;
			while (Time.realtimeSinceStartup < lEnd) {
				WWW.WaitForPending();
				Step();
			}
		}

		public static bool RunUntil(Func<bool> iCondition, float iTimeoutSeconds)
		{
			float lEnd = Time.realtimeSinceStartup + iTimeoutSeconds;
			while (Time.realtimeSinceStartup < lEnd) {
				WWW.WaitForPending();
				Step();
				if (iCondition()) {
					return true;
				}
			}
			return false;
		}
	}

	// The loaded objects and the loop that runs them.
	static class Scene
	{
		internal static readonly List<GameObject> objects_ = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours_ = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines_ = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> pending_ = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Action> loads_ = new List<Action>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods_ = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static void Frame(float iDeltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = iDeltaTime;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += iDeltaTime;
			foreach (MonoBehaviour lBehaviour in behaviours_.ToArray()) {
				if (Runs(lBehaviour) && !lBehaviour.started_) {
					lBehaviour.started_ = true;
					Call(lBehaviour, "Start");
				}
				if (Runs(lBehaviour)) {
					Call(lBehaviour, "Update");
				}
			}
			foreach (Coroutine lCoroutine in coroutines_.ToArray()) {
				if (lCoroutine.Ready) {
					lCoroutine.Step();
				}
			}
			foreach (MonoBehaviour lBehaviour in behaviours_.ToArray()) {
				if (Runs(lBehaviour) && lBehaviour.started_) {
					Call(lBehaviour, "LateUpdate");
				}
			}
			foreach (var lPending in pending_.ToArray()) {
				if (lPending.Value <= Time.time) {
					pending_.Remove(lPending);
					DestroyNow(lPending.Key);
				}
			}
			RunLoads();
		}

		internal static void RunLoads()
		{
			foreach (Action lLoad in loads_.ToArray()) {
				loads_.Remove(lLoad);
				lLoad();
			}
		}

		static bool Runs(MonoBehaviour iBehaviour)
		{
			return !iBehaviour.destroyed_ && iBehaviour.awoken_ && iBehaviour.enabled && iBehaviour.gameObject_.activeInHierarchy;
		}

		// ---- messages by reflection ----
		internal static MethodInfo FindMethod(Type iType, string iName, bool iWithArgument)
		{
			if (methods_.TryGetValue((iType, iName, iWithArgument), out MethodInfo lFound)) {
				return lFound;
			}
			const BindingFlags lFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type lType = iType; lType != null && lType != typeof(MonoBehaviour) && lFound == null; lType = lType.BaseType) {
				MethodInfo[] lMethods = lType.GetMethods(lFlags).Where(m => m.Name == iName && !m.IsGenericMethodDefinition).ToArray();
				lFound = lMethods.FirstOrDefault(m => m.GetParameters().Length == (iWithArgument ? 1 : 0))
					?? lMethods.FirstOrDefault(m => m.GetParameters().Length <= 1);
			}
			methods_[(iType, iName, iWithArgument)] = lFound;
			return lFound;
		}

		static void Call(MonoBehaviour iBehaviour, string iName) { Invoke(iBehaviour, iName, null, false); }

		// Calls a message on a behaviour; a returned IEnumerator runs as a coroutine. Returns whether it had the method.
		internal static bool Invoke(MonoBehaviour iBehaviour, string iName, object iValue, bool iHasValue)
		{
			MethodInfo lMethod = FindMethod(iBehaviour.GetType(), iName, iHasValue && iValue != null);
			if (lMethod == null) {
				return false;
			}
			ParameterInfo[] lParameters = lMethod.GetParameters();
			object[] lArgs = null;
			if (lParameters.Length == 1) {
				Type lType = lParameters[0].ParameterType;
				if (iValue != null && !lType.IsInstanceOfType(iValue)) {
					Debug.LogError("Failed to call function " + iName + " of class " + iBehaviour.GetType().Name + ": the argument is a " + iValue.GetType().Name + ", not a " + lType.Name);
					return true;
				}
				lArgs = new[] { iValue ?? (lType.IsValueType ? Activator.CreateInstance(lType) : null) };
			}
			try {
				object lResult = lMethod.Invoke(iBehaviour, BindingFlags.DoNotWrapExceptions, null, lArgs, null);
				// Any message that returns an IEnumerator starts a coroutine here, Update and
				// LateUpdate included; Unity refuses to run Update as a coroutine and logs an
				// error.
				if (lResult is System.Collections.IEnumerator lRoutine) {
					iBehaviour.StartCoroutine(lRoutine, null);
				}
			} catch (Exception e) {
				Debug.LogException(e);
			}
			return true;
		}

		// ---- activation ----
		internal static void Wake(MonoBehaviour iBehaviour)
		{
			if (!behaviours_.Contains(iBehaviour)) {
				behaviours_.Add(iBehaviour);
			}
			if (!iBehaviour.awoken_) {
				iBehaviour.awoken_ = true;
				Call(iBehaviour, "Awake");
			}
			if (iBehaviour.enabled && !iBehaviour.destroyed_ && iBehaviour.gameObject_.activeInHierarchy) {
				Enable(iBehaviour);
			}
		}
		internal static void Enable(MonoBehaviour iBehaviour)
		{
			if (!iBehaviour.onEnableCalled_) {
				iBehaviour.onEnableCalled_ = true;
				Call(iBehaviour, "OnEnable");
			}
		}
		internal static void Disable(MonoBehaviour iBehaviour)
		{
			if (iBehaviour.onEnableCalled_) {
				iBehaviour.onEnableCalled_ = false;
				Call(iBehaviour, "OnDisable");
			}
		}

		// After iObject's active state (or parent) changed: wakes or disables its hierarchy accordingly.
		internal static void ActiveChanged(GameObject iObject, bool iWasActive)
		{
			bool lNow = iObject.activeInHierarchy;
			if (lNow == iWasActive) {
				return;
			}
			foreach (GameObject lObject in Subtree(iObject).ToArray()) {
				foreach (MonoBehaviour lBehaviour in lObject.Live().OfType<MonoBehaviour>().ToArray()) {
					if (lNow && lObject.activeInHierarchy && !lBehaviour.destroyed_) {
						Wake(lBehaviour);
					} else if (!lNow) {
						Disable(lBehaviour);
					}
				}
				if (!lNow) {
					StopCoroutines(c => c.owner_.gameObject_ == lObject);
				}
			}
		}
		static IEnumerable<GameObject> Subtree(GameObject iObject)
		{
			yield return iObject;
			foreach (Transform lChild in iObject.transform.children_.ToArray()) {
				if (lChild.gameObject_.activeSelf_) {
					foreach (GameObject lObject in Subtree(lChild.gameObject_)) {
						yield return lObject;
					}
				}
			}
		}

		internal static void StopCoroutines(Func<Coroutine, bool> iWhich)
		{
			foreach (Coroutine lCoroutine in coroutines_.Where(iWhich).ToArray()) {
				lCoroutine.Stop();
			}
		}

		// ---- destruction ----
		internal static void DestroyLater(Object iObject, float iDelay)
		{
			pending_.Add(new KeyValuePair<Object, float>(iObject, Time.time + iDelay));
		}

		internal static void DestroyNow(Object iObject)
		{
			if (iObject.destroyed_) {
				return;
			}
			if (iObject is GameObject lObject) {
				foreach (Transform lChild in lObject.transform.children_.ToArray()) {
					DestroyNow(lChild.gameObject_);
				}
				foreach (Component lComponent in lObject.components_.ToArray()) {
					if (!(lComponent is Transform)) {
						DestroyNow(lComponent);
					}
				}
				lObject.transform.destroyed_ = true;
				lObject.transform.SetParentRaw(null);
				objects_.Remove(lObject);
			} else if (iObject is MonoBehaviour lBehaviour) {
				if (lBehaviour.gameObject_.activeInHierarchy) {
					Disable(lBehaviour);
				}
				if (lBehaviour.awoken_) {
					Call(lBehaviour, "OnDestroy");
				}
				StopCoroutines(c => c.owner_ == lBehaviour);
				behaviours_.Remove(lBehaviour);
			}
			if (iObject is Component lComponent2 && lComponent2.gameObject_ != null) {
				lComponent2.gameObject_.components_.Remove(lComponent2);
			}
			iObject.destroyed_ = true;
		}

		// Live objects of a type: GameObjects and components on active GameObjects.
		internal static IEnumerable<Object> FindObjects(Type iType)
		{
			foreach (GameObject lObject in objects_.ToArray()) {
				if (lObject.destroyed_ || !lObject.activeInHierarchy) {
					continue;
				}
				if (iType.IsInstanceOfType(lObject)) {
					yield return lObject;
				}
				foreach (Component lComponent in lObject.GetComponents(iType)) {
					yield return lComponent;
				}
			}
		}
	}
}
