/*
 * Controls the inventory scene. On Awake it registers itself as the static instance and names its
 * BGM track. It forwards show to RamenInventoryRoot.initialize2, both hide and clear to its
 * OnDestroy, and a present-box receipt to reloadScroll.
 */
using UnityEngine;

public class RamenInventorySceneController : SceneController
{
	public static RamenInventorySceneController instance;
	
	public RamenInventorySceneController()
	{
	}
	
	private void Awake()
	{
		RamenInventorySceneController.instance = this;
	}
	
	protected override string GetSoundName()
	{
		return "bgm01_base_rough";
	}
	
	public override void OnShowScene(RamenPacket packet)
	{
		RamenInventoryRoot.instance.initialize2();
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
		RamenInventoryRoot.instance.OnDestroy();
	}
	
	public override void ClearStatus()
	{
		RamenInventoryRoot.instance.OnDestroy();
	}
	
	public override void PresentBoxReceived()
	{
		RamenInventoryRoot.instance.reloadScroll();
	}
}
