/*
 * Scene controller for the present box that delegates to the dialog's static instance: showing the
 * scene reloads the dialog's data, and hiding or clearing the scene resets the dialog's state.
 */
using UnityEngine;

public class RamenPresentBoxSceneController : SceneController
{
	public static RamenPresentBoxSceneController instance;

	void Awake()
	{
		instance = this;
	}
	
	protected override string GetSoundName()
	{
		return "bgm01_base_rough";
	}
	public override void OnShowScene( RamenPacket packet )
	{
		RamenPresentBoxDialog.instance.initialize2();
	}
	
	public override void OnHideScene( RamenPacket packet )
	{
		V2Tutorial.Act("action_closescene_presentbox");
		RamenPresentBoxDialog.instance.OnDestroy();
	}
	
	public override void ClearStatus()
	{
		RamenPresentBoxDialog.instance.OnDestroy();
	}
}
