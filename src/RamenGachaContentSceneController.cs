/*
 * Scene lifecycle hooks for the gacha content screen. Showing passes the packet to the root's
 * initialize2, pushing another scene hides the root's parent object, popping back reactivates it,
 * and hiding calls the root's OnDestroy. Each Awake overwrites the static instance.
 */
using UnityEngine;

public class RamenGachaContentSceneController : SceneController
{
	public static RamenGachaContentSceneController instance;
	
	void Awake()
	{
		instance = this;
	}
	
	//音声の設定
	protected override string GetSoundName() {
		return "bgm05_shop_roughmix";
	}
	
	override public void OnShowScene(RamenPacket packet) {
		RamenGachaContentRoot.instance.initialize2(packet);
	}
	
	override public void OnPushScene(RamenPacket packet) {
		RamenGachaContentRoot.instance.transform.parent.gameObject.SetActive(false);
	}
	
	override public void OnPopScene(RamenPacket packet) {
		RamenGachaContentRoot.instance.transform.parent.gameObject.SetActive(true);
	}
	
	override public void OnHideScene(RamenPacket packet) {
		RamenGachaContentRoot.instance.OnDestroy();
	}
	
	public override void ClearStatus() {
		
	}
}
