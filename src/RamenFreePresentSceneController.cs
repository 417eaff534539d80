//  UIシーンコントローラ


public class RamenFreePresentSceneController : SceneController
{
    public static RamenFreePresentSceneController instance;

    void Awake()
    {
        // Each Awake overwrites the static, so the last awakened controller wins.
        instance = this;
    }

    protected override string GetSoundName()
    {
        return "bgm01_base_rough";
    }

    public override void OnShowScene(RamenPacket packet)
    {
        // Each time the scene is shown, the present list is reloaded from the server.
        RamenFreePresentRoot.instance.initialize2();
    }

    public override void OnPushScene(RamenPacket packet)
    {
        // Hidden while the friend picker sits on top; OnPopScene shows it again.
        GetRootGameObject().SetActive(false);
    }

    public override void OnHideScene(RamenPacket packet)
    {
        RamenFreePresentRoot.instance.OnDestroy();
    }

    // サーバーから復帰命令が来た。不整合の状態を初期化する。
    public override void ClearStatus()
    {
        RamenFreePresentRoot.instance.OnDestroy();
    }

    public override void OnPopScene(RamenPacket packet)
    {
        GetRootGameObject().SetActive(true);
        // Only the presence of this key matters; the friend picker sets it when nobody can be sent
        // a present, and this screen then closes too.
        if (packet.ContainsKey("free_present_error_close"))
        {
            RamenFreePresentRoot.instance.Quit();
        }
    }
}
