/*
 * Builds a vertically paged list of banners from the player's status and auto-scrolls it. The
 * first "OnAIReady" notification runs UpdateBanner once, which destroys old children, instantiates
 * a prefab for each banner whose Opt level range admits the current level, loads its texture and
 * stores the Opt with the range removed. Update then advances the panel one clip height every 250
 * frames, wrapping to the top after the last banner. The static isAnimation flag, also set by a
 * pressed Banner, pauses the counter until the spring stops.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

[RequireComponent(typeof(UIGrid))]
public class BannerController : MonoBehaviour
{
    public GameObject bannerPrefab;
    public GameObject panel;

    public bool isGachaBanner = false;
    public List<GameObject> bannerList = new List<GameObject>();

    /// <summary>
    /// Static, so it is shared by every instance and written by Banner.
    /// </summary>
    public static bool isAnimation;
    public int updateCounter = 0;

    private bool isFirst_ = true;

    /// <summary>
    /// Group 1 is the text before the last brace pair, 3 the minimum digits, 4 an optional comma
    /// and 5 the maximum digits; "BossList{5,10}" yields "BossList", 5 and 10.
    /// </summary>
    private static string MATCH_STR = @"(.*)(\{(\d+)(,?)(\d*)\})(.*)";

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnAIReady");

        UIGrid grid = gameObject.GetComponent<UIGrid>();
        // Each cell is one screen width in 1280-tall units, so one banner fills the view
        // horizontally.
        grid.cellWidth = 720.0f * Screen.width * 1280 / (Screen.height * 720);
    }

    // Update is called once per frame
    void Update()
    {
        if (Loader.Instance != null && Loader.Instance.CurrentScene != null && bannerList.Count > 0 && Loader.Instance.CurrentScene.name == "Main") {
            if (isAnimation) {
                // Waiting ends when the SpringPanel disables itself, which restarts the frame
                // count.
                if (! panel.GetComponent<SpringPanel>().enabled) {
                    isAnimation = false;
                    updateCounter = 0;
                }
            } else {
                updateCounter++;
                if (updateCounter >= 250) {
                    for (int i = 0; i < bannerList.Count; i++) {
                        // Finds the first page boundary at or above the current y. With clip
                        // height 200 and three banners, y 0 moves to 200, y 200 moves to 400, and
                        // y 400, the last page, goes back to 0.
                        if (panel.transform.localPosition.y <= (panel.GetComponent<UIPanel>().clipRange.w * (i + 1) - 1)) {
                            if (i != bannerList.Count - 1) {
                                SpringPanel.Begin(panel, new Vector3(0, panel.GetComponent<UIPanel>().clipRange.w * (i + 1), 0), 5);
                            } else {
                                SpringPanel.Begin(panel, new Vector3(0, 0, 0), 5);
                            }
                            break;
                        }
                    }
                    isAnimation = true;
                }
            }
        }
    }

    public void OnAIReady(NotificationCenter.Notification notification)
    {
        OnLogin(notification);
    }

    public void OnLogin(NotificationCenter.Notification notification)
    {
        // Later notifications are ignored, but UpdateBanner can still be called directly to
        // rebuild.
        if (! isFirst_) {
            return;
        }

        isFirst_ = false;

        UpdateBanner();
    }

    public static string ExtractRange(string str)
    {
        // Keeps only group 1, dropping the brace range and any text after it.
        return Regex.Replace(str, MATCH_STR, "$1");
    }

    public static bool HasRange(string str)
    {
        Match m = Regex.Match(str, MATCH_STR);
        return m.Success;
    }

    public static int MinLevel(string str)
    {
        int min = int.MinValue;
        // Callers check HasRange first, because Replace on a non-matching string returns the input
        // unchanged.
        string matchsMin = Regex.Replace(str, MATCH_STR, "$3");
        if (! string.IsNullOrEmpty(matchsMin)) { min = int.Parse(matchsMin); }
        return min;
    }

    public static int MaxLevel(string str)
    {
        int max = int.MaxValue;
        // Without a comma the range is a single level: "{5}" gives max 5, so only level 5 passes,
        // while "{5,}" leaves max at int.MaxValue.
        string matchsMax = Regex.Replace(str, MATCH_STR, "$4");
        if (! string.IsNullOrEmpty(matchsMax)) {
            matchsMax = Regex.Replace(str, MATCH_STR, "$5");
            if (! string.IsNullOrEmpty(matchsMax)) { max = int.Parse(matchsMax); }
        } else {
            return MinLevel(str);
        }
        return max;
    }

    public void UpdateBanner()
    {
        bannerList.Clear();
        // A running slide keeps its state; otherwise the auto-scroll delay restarts.
        if (! isAnimation) { updateCounter = 0; }

        // コンテナ以下のインスタンスをすべて削除
        for (int childCount = transform.childCount - 1; 0 <= childCount; childCount--) {
            GameObject.Destroy(transform.GetChild(childCount).gameObject);
        }

        // テクスチャのロード
        int level = (int)StatusAccessor.Status.MyStatus.Level;
        var list = isGachaBanner ? StatusAccessor.Status.GachaBannerList : StatusAccessor.Status.BannerList;
        foreach (APIUtilsGetBannerList.Banner b in list) {
            if (HasRange(b.Opt)) {
                int min = MinLevel(b.Opt);
                int max = MaxLevel(b.Opt);
                // Banners whose range excludes the level are skipped and get no cell.
                if (level < min || max < level) {
                    continue;
                }
            }

            GameObject l = GameObject.Instantiate(bannerPrefab) as GameObject;
            l.transform.parent = gameObject.transform;
            l.transform.localPosition = Vector3.zero;
            l.transform.localScale = Vector3.one;
            bannerList.Add(l);

            // The query value is the server-adjusted epoch time plus 604,800,000 ms, which is
            // seven days.
            long unixtime = APIBase.GetEpochMillsAdjustServer() + 7 * 24 * 60 * 60 * 1000;
            TextureLoader.LoadTexture(l, b.BannerUrl + "?t=" + unixtime, null);

            Banner action = l.GetComponent<Banner>();
            action.Opt = ExtractRange(b.Opt);
        }

        // Asks the UIGrid to lay out the new children.
        gameObject.GetComponent<UIGrid>().repositionNow = true;
    }
}
