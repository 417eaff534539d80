// ラーメンエディタ
//  UIシーンコントローラ


public class RamenEditorTowerNormalSceneController : SceneController
{
    public static RamenEditorTowerNormalSceneController instance;

    public RamenEditorTowerNormalSceneController()
    {
    }


    void Awake()
    {
        // Each Awake overwrites the static instance, so the static always points at the controller
        // that woke most recently.
        instance = this;
    }
    protected override string GetSoundName()
    {
        return "bgm02_soupmake_rough";
    }

    public override void OnShowScene(RamenPacket packet)
    {
        TapjoyUnity.Tapjoy.TrackEvent("Tower Ramen", 0);
        // Marks the editor as being in tower mode before RamenEditorTowerNormalRoot.initialize2
        // runs.
        RamenEditorParam.usage = RamenEditorParam.USAGE.TOWERNORMAL;

        // The slot number from the packet is stored on the root and also picks which saved ramen
        // is loaded on the next line.
        RamenEditorTowerNormalRoot.instance.editSlotNumber = (int)packet.GetValue("ramen_slot_no");
        SlotItemRamen data = StatusAccessor.Status.MyStatus.RamenSlot.GetRamen(RamenEditorTowerNormalRoot.instance.editSlotNumber);

        // Without a "ramen_new" key this falls back to false.
        RamenEditorTowerNormalRoot.instance.forceNewRamen = packet.GetBoolValue("ramen_new", false);

        // Reset before initialize2 so the "ramen_completed" value written in DoHideScene reflects
        // only this visit.
        RamenEditorTowerNormalRoot.instance.completeMakeRamen = false;
        RamenEditorTowerNormalRoot.instance.initialize2(data);
    }

    public override void DoHideScene(RamenPacket iPacket)
    {
        // Hands the completion flag back to whoever receives this packet when the scene closes.
        iPacket.SetValue("ramen_completed", RamenEditorTowerNormalRoot.instance.completeMakeRamen);
        SoundManager.PlaySE("se6");

        // 念のため
        RamenEditorTowerNormalRoot.instance.writeClientDataOfSwitch(true);

        // ここでようやくメインUIを押戻し
        Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = true;

        base.DoHideScene(iPacket);
    }

    public override void OnHideScene(RamenPacket packet)
    {
        // ここでようやくメインUIを押戻し
        Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = true;

        // Clears the editor root's state once the scene is hidden; ClearStatus does the same.
        RamenEditorTowerNormalRoot.instance.OnDestroy();
    }

    // サーバーから復帰命令が来た。不整合の状態を初期化する。
    public override void ClearStatus()
    {
        RamenEditorTowerNormalRoot.instance.OnDestroy();
    }

    public override void PressBack()
    {
        // A back press goes through the same handler as a QUIT button.
        RamenEditorTowerNormalRoot.instance.buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE.QUIT);
    }

    public override void PresentBoxReceived()
    {
        // A received present box makes the root reload.
        RamenEditorTowerNormalRoot.instance.startReload();
    }
}
