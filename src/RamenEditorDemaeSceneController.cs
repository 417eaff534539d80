/*
 * Runs the delivery-mode ramen editor scene. On show it sets the editor usage to DEMAE before
 * initializing RamenEditorDemaeRoot. Hiding the scene and clearing status both tear that root
 * down, and a received present box makes the root reload.
 */
using UnityEngine;

// エディタのシーンクラス
public class RamenEditorDemaeSceneController : SceneController
{
	public static RamenEditorDemaeSceneController instance;

	private void Awake()
	{
		// The last instance to wake holds the static reference.
		instance = this;
	}

	// Sound名を決定
	protected override string GetSoundName()
	{
		return "bgm02_soupmake_rough";
	}

	// シーンが表示された時の処理
	public override void OnShowScene(RamenPacket packet)
	{
		print("OnShowScene");
		RamenEditorParam.usage = RamenEditorParam.USAGE.DEMAE;
		RamenEditorDemaeRoot.instance.initialize2(null);
	}

	// シーンが終了した時の処理
	public override void OnHideScene(RamenPacket packet)
	{
		print("OnHideScene");
		base.OnHideScene( packet );
		RamenEditorDemaeRoot.instance.OnDestroy();
	}
	

	#region implemented abstract members of SceneController

	public override void ClearStatus ()
	{
		RamenEditorDemaeRoot.instance.OnDestroy();
	}
	
	#endregion
	public override void PresentBoxReceived()
	{
		RamenEditorDemaeRoot.instance.startReload();
	}
}
