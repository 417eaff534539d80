/*
 * Drives the recipe editor scene in its MOTENASHI usage by forwarding scene events to the shared
 * RamenEditorMotenashiRoot. Showing the scene sets the editor usage before initializing the root;
 * hiding or clearing status tears the root down, and a finished server call reloads it.
 */
using UnityEngine;

/**
 * レシピ作成モードシーンコントローラ
 * */
public class RamenEditorMotenashiSceneController : SceneController {
	public static RamenEditorMotenashiSceneController instance;

	/**
	 * コンストラクタ
	 * */	
	public RamenEditorMotenashiSceneController() {
	}

	/**
	 * アタッチされたときに呼ばれる
	 * */
	void Awake()
	{
		// Whichever controller ran Awake last is the one exposed through the static instance.
		instance = this;
	}

	protected override string GetSoundName()
	{
		return "bgm02_soupmake_rough";
	}

	/**
	 * シーン表示
	 * */
	public override void OnShowScene(RamenPacket packet) {
        // Set before initialize2 so the root is initialized with the usage already MOTENASHI.
        RamenEditorParam.usage = RamenEditorParam.USAGE.MOTENASHI;
		RamenEditorMotenashiRoot.instance.initialize2(null);
	}
	
	/**
	 * シーン非表示
	 * */ 
	public override void OnHideScene(RamenPacket packet) {
        base.OnHideScene(packet);
        RamenEditorMotenashiRoot.instance.OnDestroy();
	}

    /**
     * 影響受けるとこを破壊
     * */
    public override void ClearStatus()
    {
        RamenEditorMotenashiRoot.instance.OnDestroy();
    }

    /**
     * サーバーコール終了
     * */
    public override void PresentBoxReceived()
    {
        RamenEditorMotenashiRoot.instance.startReload();
    }
}
