/*
 * Base class for stacked scenes that a loader drives through show, push, hide and pop calls.
 * Showing or popping makes the scene the static active one and starts its background music. Hiding
 * or popping may first run a screen transition; packet_ holds the packet until the transition
 * callback needs it. Removal shows the transition, then asks the loader to pop the scene by its
 * root object's name.
 */
using System.Collections;
using UnityEngine;

public abstract class SceneController : MonoBehaviour, Loader.PressBackEventHandler {

	public bool isDontDestroy = true;
	RamenPacket packet_;

	public static SceneController ActiveScene { get; private set; }
	/// <summary>
	/// Returns an empty string until a scene has been shown, so callers never need a null check.
	/// </summary>
	public static string ActiveSceneName {
		get {
			if (ActiveScene == null) {
				return string.Empty;
			}
			return ActiveScene.name;
		}
	}

	protected abstract string GetSoundName();
	protected virtual void PlayBGM() {
		string name = GetSoundName();
		SoundManager.Play(name);
		NetLog.Log.d("SceneController.PlayBGM: ", name);
	}

	/// <summary>
	/// On pause every sound stops; on resume the scene's own music starts again.
	/// </summary>
	public void OnApplicationPause(bool isPause) {
		if (isPause) {
			SoundManager.StopAll();
		} else {
			PlayBGM();
		}
	}
	
	public virtual void DoShowScene(RamenPacket iPacket)
	{
		NetLog.Log.d("DoShowScene: this = ", name);
		
		ActiveScene = this;
		PlayBGM();

		OnShowScene(iPacket);
	}
	
	public virtual void DoPushScene(RamenPacket iPacket)
	{
		OnPushScene(iPacket);
	}
	
	public virtual void DoHideScene(RamenPacket iPacket)
	{
		NetLog.Log.d("SceneController.HideScene: ", this);
		// When scenes are stacked, only the transition is shown and OnHideScene is not called
		// here; otherwise the hook runs at once.
		if (Loader.Initialized  && Loader.Instance.SceneStack.Count > 0) {
			packet_ = iPacket;
			Transition.Show(ShownEvent);
		} else {
			OnHideScene(iPacket);
		}
	}
	
	public virtual void DoPopScene(RamenPacket iPacket)
	{

		// A popped-back scene becomes active and restarts its music before any transition runs.
		ActiveScene = this;
		PlayBGM();

		NetLog.Log.d("SceneController.PopScene: ", this);
		if (Loader.Initialized) {
			packet_ = iPacket;
			// シーンを横断する場合はエフェクトなし
			if(!iPacket.GetBoolValue("is_traverse", false))
			{
				// 条件を満たせば画面効果をスキップ
				if (iPacket.ContainsKey("friend_rid") || iPacket.GetBoolValue("didbossattack", false) || iPacket.GetBoolValue("is_closed_stage", false) || iPacket.ContainsKey("key_is_popall")) {
					// Friend, boss attack, closed stage and pop-all packets skip the fade. Other
					// pops fade out first, and HiddenEvent calls the hook. With is_traverse set,
					// OnPopScene is not called here.
					OnPopScene(packet_);
				} else {
					Transition.Hide(HiddenEvent, 0L);
				}
			}
		} else {
			OnPopScene(iPacket);
		}
	}

	/// <summary>
	/// iSuccess is ignored; the packet stored by DoPopScene is passed on.
	/// </summary>
	private void HiddenEvent(bool iSuccess) {
		NetLog.Log.d("SceneController.OnHidden: ", this);
		OnPopScene(packet_);
	}

	private void ShownEvent(bool iSuccess) {
		NetLog.Log.d("SceneController.OnShown: ", this);
	}
	
	public virtual void OnShowScene(RamenPacket packet)
	{
	}
	
	public virtual void OnPushScene(RamenPacket packet)
	{
	}
	
	public virtual void OnHideScene(RamenPacket packet)
	{
	}
	
	public virtual void OnPopScene(RamenPacket packet)
	{
	}
	
	public virtual void OnPushOther(SceneController scene)
	{
	}
	
	public virtual void OnPopOther(SceneController scene)
	{
	}
	
	public virtual void ClearStatus()
	{
	}


	protected GameObject GetRootGameObject()
	{
		Transform t = transform;
		// Climbs until there is no parent, so a top-level object returns itself.
		while (t.parent) {
			t = t.parent;
		}
		return t.gameObject;
	}

	public string GetSceneName()
	{
		return this.GetRootGameObject().name;
	}
	
	public void RemoveSelf(RamenPacket packet=null)
	{
		StartCoroutine(RemoveSelfCoroutine(this.GetSceneName(), packet));
	}

	public static void RemoveSelf(string name, RamenPacket packet=null)
	{
		// A null packet becomes an empty one, so the loader always receives a packet.
		if (packet == null) {
			packet = new RamenPacket("", null);
		}
		Loader.Instance.PopSceneWithName(packet, name);
	}

	public virtual void PressBack() {
		RemoveSelf();
	}

	public IEnumerator RemoveSelfCoroutine(string name, RamenPacket packet)
	{
		Transition.Show(null);
		// Waits two frames after showing the transition, then pops by the name captured at start.
		yield return 0;
		yield return 0;
		RemoveSelf(name, packet);
	}

	public virtual void PresentBoxReceived() {}
}

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	private static T instance;
	public static T Instance {
		get {			
			if (instance == null) {
				// The search repeats on each access while nothing is found; a destroyed instance
				// compares equal to null and is looked up again.
				instance = (T) FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
