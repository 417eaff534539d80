/*
 * Forwards scene lifecycle events to the RamenGachaRoot singleton. Showing initializes it, pushing
 * hides its parent object, popping shows the parent again and clears the dialog flag, and hiding
 * tears the root down.
 */
using UnityEngine;

public class RamenGachaSceneController : SceneController {

	public static RamenGachaSceneController instance;

	void Awake(){
		// Each new controller replaces the static reference, so the latest one wins.
		instance = this;
	}

	protected override string GetSoundName() { return "bgm05_shop_roughmix"; }

	/// <summary>
	/// 画面演出開始
	/// </summary>
	public override void OnShowScene(RamenPacket packet){
				RamenGachaRoot.instance.initialize2();
	}

	public override void OnPushScene(RamenPacket packet){
		RamenGachaRoot.instance.transform.parent.gameObject.SetActive(false);
	}

	public override void OnPopScene(RamenPacket packet){
		RamenGachaRoot.instance.transform.parent.gameObject.SetActive(true);
		RamenGachaRoot.instance.isNowOpenDialog =false;
	}

	public override void OnHideScene(RamenPacket packet){
		RamenGachaRoot.instance.OnDestroy();
	}

	public override void ClearStatus(){
		RamenGachaRoot.instance.clearedFLG = true;
	}

	/// <summary>
	/// Back is ignored while a dialog is open or an API call is in progress.
	/// </summary>
	public override void PressBack(){
		if(RamenGachaRoot.instance.isNowOpenDialog)return;
		if(RamenGachaRoot.instance.isNowAccessingAPI)return;
		base.PressBack();
	}

	public override void PresentBoxReceived(){
		 RamenGachaRoot.instance.reloadScroll();
	}

}
