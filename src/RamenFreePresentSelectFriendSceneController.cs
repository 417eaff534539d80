//  UIシーンコントローラ


public class RamenFreePresentSelectFriendSceneController : SceneController
{
    public static RamenFreePresentSelectFriendSceneController instance;

    void Awake()
    {
        instance = this;
    }

    protected override string GetSoundName()
    {
        return "bgm01_base_rough";
    }

    public override void OnShowScene(RamenPacket packet)
    {
        // The receiver check and friend list are rebuilt on every show.
        RamenFreePresentSelectFriendRoot.instance.initialize2();
    }

    public override void OnPushScene(RamenPacket packet)
    {
        // Hidden while another scene is pushed on top.
        GetRootGameObject().SetActive(false);
    }

    public override void OnHideScene(RamenPacket packet)
    {
        RamenFreePresentSelectFriendRoot.instance.OnDestroy();
    }

    public override void OnPopScene(RamenPacket packet)
    {
        // Shown again when the scene on top is popped.
        GetRootGameObject().SetActive(true);
    }
}
