/*
 * Ties the shop scene's lifecycle to the shop UI reached through RamenShopRoot.instance, and
 * exposes itself through a static instance set in Awake. Pushing hides the parent of that root and
 * popping shows it again. Showing opens the noodle tab only when the packet's
 * "shopping_initial_tab" is exactly "noodle", otherwise the default tab, and hiding or clearing
 * status tears the shop down through its OnDestroy.
 */
using UnityEngine;

public class RamenShopSceneController : SceneController {
    public static RamenShopSceneController instance;

    void Awake() {
        instance = this;
    }

    protected override string GetSoundName() {
        return "bgm05_shop_roughmix";
    }

    public override void OnPushScene(RamenPacket packet) {
        RamenShopRoot.instance.transform.parent.gameObject.SetActive(false);
    }

    public override void OnPopScene(RamenPacket packet) {
        RamenShopRoot.instance.transform.parent.gameObject.SetActive(true);
    }

    public override void OnShowScene(RamenPacket packet) {
        Debug.Log("RamenShopSceneController.OnShowScene");
        string initialTab = packet.GetStringValue("shopping_initial_tab", string.Empty);
        if (initialTab == "noodle")
        {
            RamenShopRoot.instance.initialize2("noodle");
        }
        else
        {
            RamenShopRoot.instance.initialize2(string.Empty);
        }
    }

    public override void OnHideScene(RamenPacket packet) {
        RamenShopRoot.instance.OnDestroy();
    }

    public override void ClearStatus() {
        RamenShopRoot.instance.OnDestroy();
    }

    public override void PresentBoxReceived() {
        base.PresentBoxReceived ();
        // シーン遷移せずにリロードすることでプレゼントボックスの件数表示を更新する
        RamenShopRoot.instance.reloadScroll ();
    }
}
