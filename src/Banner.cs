/*
 * Sizes a banner to the screen and handles taps on it. A tap passes the banner's Opt to Main,
 * after a level check for boss options, and holding the banner down flags BannerController to
 * pause its auto-scrolling.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
[RequireComponent (typeof(FlickableButton))]
public class Banner : MonoBehaviour
{
    public string Opt;
    public GameObject UpperLeft;
    public GameObject LowerRight;

    public bool press = false;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // Reduces to 1280 × width / height, the screen width in units where the height is 1280;
        // 1080×1920 gives 720.
        float clipWidth = 720.0f * Screen.width * 1280 / (Screen.height * 720);
        UpperLeft.transform.localPosition = new Vector3(-clipWidth / 2.0f, 0, 0);
        LowerRight.transform.localPosition = new Vector3(clipWidth / 2.0f, 0, 0);
    }

    public void OnPressBanner(System.Object value)
    {
        if (Loader.Instance != null && Loader.Instance.Main != null) {
            if (Opt == "BossDetail" || Opt == "BossList") {
                // Boss options need the player level to reach the server's "rb_playable_level"; a
                // missing value defaults to 0, so nothing is blocked.
                int requiredLevel = StatusAccessor.Status.ServerStatus.GetInt("rb_playable_level", 0);
                if (StatusAccessor.Status.MyStatus.Level < requiredLevel) {
                    MessageDialog.ShowMessage("スペシャルゲストをもてなせるのは\nレベル " + requiredLevel + " になってからです。");
                    return;
                }
            }
            SoundManager.PlaySE("se1");
            Loader.Instance.Main.GetComponent<Main>().OnPressBanner(Opt);
        }
    }

    void OnPress(bool isPressed)
    {
        press = isPressed;
    }

    // Update is called once per frame
    void Update()
    {
        if (press) {
            // Only sets the shared flag; BannerController clears it once its spring animation has
            // stopped.
            BannerController.isAnimation = true;
        }
    }
}
