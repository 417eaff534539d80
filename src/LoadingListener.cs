/*
 * Relays DidOpen and DidClose to an optional target through SendMessage; with no target both calls
 * do nothing.
 */
using UnityEngine;

public class LoadingListener : MonoBehaviour {

	public GameObject target;

	public void DidOpen() {
		if (target == null) return;
		target.SendMessage("DidOpen");
	}

	public void DidClose() {
		if (target == null) return;
		target.SendMessage("DidClose");
	}
}
