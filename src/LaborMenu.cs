/*
 * Menu scene whose buttons push the labor sub-scenes (edit, training, evolve and info) through
 * Loader with empty packets. Pushing any of them deactivates this scene's root object. Editing is
 * allowed only when the shop size is above zero; otherwise, a message says this shop cannot set up
 * part-timers.
 */
using UnityEngine;

public class LaborMenu : SceneController
{
	protected override string GetSoundName()
	{
		return "bgm06_system";
	}
	
	public override void OnShowScene(RamenPacket packet)
	{
		Transition.Hide(0);
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
	}
	
	public override void ClearStatus()
	{
	}

	public override void OnPopScene(RamenPacket packet)
	{
	}
	
	public override void OnPushScene(RamenPacket packet)
	{
		GetRootGameObject().SetActive(false);
	}
	
	private void PushLaborEdit()
	{
		if (StatusAccessor.Status.MyStatus.ShopStatus.ShopSize > 0) {
			Loader.Instance.PushScene("LaborEditWorker", new RamenPacket(string.Empty, null));
		} else {
			MessageDialog.ShowMessage("この店舗ではバイトの設定は出来ません",null,false,null);
		}
	}

	private void PushLaborTraining()
	{
		Loader.Instance.PushScene("LaborTraining", new RamenPacket(string.Empty, null));
	}

	private void PushLaborEvolve()
	{
		Loader.Instance.PushScene("LaborEvolve", new RamenPacket(string.Empty, null));
	}

	private void PushLaborInfo()
	{
		Loader.Instance.PushScene("LaborInfo", new RamenPacket(string.Empty, null));
	}
	
	
	private void PushClose()
	{
		RemoveSelf(null);
	}

}
