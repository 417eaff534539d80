/*
 * Plays a one-shot gold or coin effect at the last recorded pointer position. SetPos must run
 * first to store the world position. Show or ShowWithZOrder then instantiates the prefab under the
 * Root sprite, plays the sound, and moves and scales that sprite. OnLoaded attaches GoldClip so
 * the effect removes itself when finished. All of this goes through the static instance set in
 * Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Root))]
public class Gold : MonoBehaviour
{
    private static Gold instance_;
    private static Vector3 position_;
    private const float Z_POS = -120f;

    public GameObject goldPrefab;
    public GameObject coinPrefab;

    private Root root_;

    private void Awake()
    {
        instance_ = this;
    }

    private void Start()
    {
        root_ = gameObject.GetComponent<Root>();
    }

    public static void SetPos()
    {
        position_ = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
    }

    public static void ShowWithZOrder(float iZ, bool isGold = true)
    {
        // Before any Gold has woken, calls are dropped without effect.
        if (instance_ == null) return;

        Sprite rootSprite = instance_.root_;
        if (isGold)
        {
            SWFLoader.InstantiateSync(rootSprite, instance_.goldPrefab, OnLoaded);
            SoundManager.PlaySE("se20");
        }
        else
        {
            SWFLoader.InstantiateSync(rootSprite, instance_.coinPrefab, OnLoaded);
            SoundManager.PlaySE("se20");
        }

        // Init
        rootSprite.gameObject.transform.position = position_;
        // The sprite is scaled threefold in x and y. After that only its local z is replaced by
        // iZ, so world x and y stay at position_.
        rootSprite.gameObject.transform.localScale = new Vector3(3, 3, 0);
        Vector3 pos = rootSprite.gameObject.transform.localPosition;
        pos.z = iZ;
        rootSprite.gameObject.transform.localPosition = pos;
    }

    public static void OnLoaded(bool success, UnityEngine.Object obj)
    {
        if (!success) return;

        GameObject obj_go = obj as GameObject;
        GoldClip goldClip = obj_go.GetComponent<GoldClip>();

        if (goldClip == null)
        { obj_go.AddComponent<GoldClip>(); }
    }

    public static void Show(bool isGold = true)
    {
        ShowWithZOrder(Z_POS, isGold);
    }
}
