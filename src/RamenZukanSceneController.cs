/*
 * Registers itself as the static instance on Awake, names its background music, and forwards scene
 * show, hide, clear and present-box events to RamenZukanRoot.instance.
 */
using UnityEngine;

public class RamenZukanSceneController : SceneController
{
    public static RamenZukanSceneController instance;

	private void Awake ()
	{
		instance = this;
	}

	protected override string GetSoundName() {
		return "bgm01_base_rough";
    }

	public override void OnShowScene( RamenPacket packet )
	{
        RamenZukanRoot.instance.initialize2();
	}


	public override void OnHideScene( RamenPacket packet )
	{
        RamenZukanRoot.instance.OnDestroy();
	}

	public override void ClearStatus ()
	{
        RamenZukanRoot.instance.OnDestroy();
	}

	public override void PresentBoxReceived ()
	{
        RamenZukanRoot.instance.reloadScroll();
	}
}
