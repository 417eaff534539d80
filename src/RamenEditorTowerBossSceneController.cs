using UnityEngine;

public class RamenEditorTowerBossSceneController : SceneController {
    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened controller and stays null until
    /// one awakes.
    /// </summary>
    public static RamenEditorTowerBossSceneController instance;

	public RamenEditorTowerBossSceneController(){
	}
	
	void Awake () {
        instance = this;
	}

	protected override string GetSoundName(){
		
		return "bgm02_soupmake_rough";
	}
	
	public override void OnShowScene(RamenPacket packet) {
		print ("OnShowScene") ;

        // Usage mode is set before initialize2 runs, with no argument passed.
        RamenEditorParam.usage = RamenEditorParam.USAGE.TOWERBOSS;
        RamenEditorTowerBossRoot.instance.initialize2(null);
	}
	
	public override void OnHideScene(RamenPacket packet) {
        print ("OnHideScene") ;
        
		// Base hide handling runs before the root's OnDestroy teardown.
		base.OnHideScene(packet);
        RamenEditorTowerBossRoot.instance.OnDestroy();
	}

	/// <summary>
	/// Clearing status tears the root down just as hiding does.
	/// </summary>
	public override void ClearStatus(){
        RamenEditorTowerBossRoot.instance.OnDestroy();
	}

    /// <summary>
    /// Receiving a present box triggers a reload of the root.
    /// </summary>
    public override void PresentBoxReceived() {
        RamenEditorTowerBossRoot.instance.startReload();
    }
}
