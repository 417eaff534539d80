// What Unity does at the start: the first scene, "Loader", with what the code finds in it (the UI
// camera, the Loader's voice loader, the training observer, the "Purchase" object, the sprite
// loader), and a tap as NGUI delivers it. The tests start the game through here too.
using UnityEngine;

public static class FirstScene
{
	public static void Load()
	{
		Player.LoadFirstScene(Loader.SceneLoader);
		GameObject lLoader = GameObject.Find("/" + Loader.SceneLoader);
		GameObject lCamera = Add(lLoader, "UICamera");
		lCamera.AddComponent<Camera>();
		lCamera.AddComponent<UICamera>();
		lLoader.GetComponent<Loader>().voiceLoader = Add(lLoader, "VoiceLoader").AddComponent<VoiceLoader>();
		Add(lLoader, "TrainingObserver").AddComponent<TrainingObserver>();
		GameObject lPurchase = Add(lLoader, "Purchase");
		lPurchase.AddComponent<RamenIAB>();
		lPurchase.AddComponent<RamenStoreKit>();
		Add(lLoader, "SpriteLoader").AddComponent<SpriteLoader>();
	}

	// Runs the loop until Loader has put up the title (its Start pushes it; the load takes a few
	// frames), where the player's first tap goes.
	public static bool ShowTitle()
	{
		return Player.RunUntil(() => Loader.IsTitle, 10);
	}

	static GameObject Add(GameObject iParent, string iName)
	{
		GameObject lChild = new GameObject(iName);
		lChild.transform.parent = iParent.transform;
		return lChild;
	}

	// Sends iMethod to the object at iPath, as NGUI does for a touch on its collider; false when
	// there is no such object or its collider is off.
	public static bool Tap(string iPath, string iMethod, string iArg)
	{
		GameObject lTarget = GameObject.Find(iPath);
		if (lTarget == null)
		{
			Debug.LogWarning("No object at " + iPath);
			return false;
		}
		Collider lCollider = lTarget.GetComponent<Collider>();
		if (lCollider != null && !lCollider.enabled)
		{
			Debug.LogWarning(iPath + " takes no touch");
			return false;
		}
		UICamera.currentCamera = UICamera.mainCamera;
		UICamera.lastTouchPosition = Vector2.zero;
		if (iArg == null)
		{
			lTarget.SendMessage(iMethod);
		}
		else
		{
			lTarget.SendMessage(iMethod, iArg);
		}
		return true;
	}
}
