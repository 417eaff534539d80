/*
 * Loads sprites asynchronously through the AssetLoader base, with every static entry point
 * forwarding to one shared scene instance. A load can first destroy the sprite left under the same
 * parent by an earlier group load, and shows an Indicator prefab under the parent while it waits.
 * On failure it retries once with a fallback URL for the item category. DidLoad then removes the
 * indicator, names the loaded object TAG and fits it under the parent, which is how the next group
 * load finds and replaces it.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public class SpriteLoader : AssetLoader
{
    /// <summary>
    /// Name given to each loaded sprite object in DidLoad; DestroyTaggedSprite searches for this
    /// name, so changing it stops old sprites from being replaced.
    /// </summary>
    public const string TAG = "SPRITE_LOADER";
    private static SpriteLoader instance_;    

    private static SpriteLoader Instance
    {
        get
        {
            if (instance_ == null && GameObject.Find("SpriteLoader"))
            {
                var go = new GameObject("SpriteLoader");
                instance_ = go.AddComponent<SpriteLoader>();
            }
            return instance_;
        }
    }

    public static void CancelAll(string ignore)
    {
        if (instance_ != null)
        {
            instance_.CancelAll_(ignore);
        }
    }

    public static void Clear()
    {
        if (instance_ != null)
        {
            instance_.Clear_();
        }
    }

    /// <summary>
    /// Only acts when a group is given: the object named TAG that SGUtils.FindRecursive returns
    /// under parent is destroyed, so a new group load replaces the previous sprite instead of
    /// stacking on it.
    /// </summary>
    public static void DestroyTaggedSprite(object group, GameObject parent)
    {
        if (group != null)
        {
            var child = SGUtils.FindRecursive(parent, TAG);
            if (child != null)
            {
                Destroy(child);
            }
        }
    }

    #region FieldEvent

    private void Awake()
    {
        // The first instance to wake becomes the shared one and instance_ is never reassigned, so
        // static calls keep going to that first instance.
        if (instance_ == null)
        {
            instance_ = this;
        }
    }

    #endregion

    #region Public

    public static int LoadSpriteGroup(GameObject parent, string url, object group)
    {
        return LoadSprite(parent, url, null, true, group);
    }

    public static int LoadSpriteGroup(GameObject parent, string url, OnAssetLoadedDelegate onLoaded, object group)
    {
        return LoadSprite(parent, url, onLoaded, true, group);
    }

    public static int LoadSprite(GameObject parent, string url, OnAssetLoadedDelegate onLoaded = null, bool needIndicator = true, object group = null)
    {
        // -1 means no load was started, and onLoaded is never called in that case.
        if (instance_ == null)
        {
            return -1;
        }
        return instance_.Load(parent, url, onLoaded, needIndicator, group);
    }

    public static int LoadSprite(Component component, string url, OnAssetLoadedDelegate onLoaded = null, bool needIndicator = true, object group = null)
    {
        return LoadSprite(component.gameObject, url, onLoaded, needIndicator, group);
    }

    #endregion

    #region Internal

    int Load(GameObject parent, string url, OnAssetLoadedDelegate onLoaded = null, bool needIndicator = true, object group = null)
    {
        DestroyTaggedSprite(group, parent);
        GameObject ind = null;
        if (needIndicator)
        {
            // The indicator sits at the parent's origin with unit scale and is passed as the last
            // argument to LoadAsset; the retry below reuses the same indicator.
            ind = Instantiate(Resources.Load("Indicator")) as GameObject;
            if (ind != null)
            {
                var t = ind.transform;
                t.parent = parent.transform;
                t.localPosition = Vector3.zero;
                t.localScale = Vector3.one;
            }
        }

        return LoadAsset(url, parent, (bool success, Object obj) =>
        {
            if (!success)
            {
                // On failure the URL is rewritten to a fixed id for item category 1, 2 or 4,
                // keeping everything before and after the digits:
                // .../imagedata/item/2/imagedata_item_2_123.png becomes
                // .../imagedata/item/2/imagedata_item_2_2999999.png. Other URLs are requested
                // again unchanged.
                Match match = Regex.Match(url, @"(?s)(.*imagedata/item/1/imagedata_item_1_)(\d+)(.*)");
                if(match.Success){
                   url = Regex.Replace(url, @"(?s)(.*imagedata/item/1/imagedata_item_1_)(\d+)(.*)", @"${1}1999999${3}");
                }

                match = Regex.Match(url, @"(?s)(.*imagedata/item/2/imagedata_item_2_)(\d+)(.*)");
                if(match.Success){
                   url = Regex.Replace(url, @"(?s)(.*imagedata/item/2/imagedata_item_2_)(\d+)(.*)", @"${1}2999999${3}");
                }

                match = Regex.Match(url, @"(?s)(.*imagedata/item/4/imagedata_item_4_)(\d+)(.*)");
                if(match.Success){
                    url = Regex.Replace(url, @"(?s)(.*imagedata/item/4/imagedata_item_4_)(\d+)(.*)", @"${1}4999999${3}");
                }

                Debug.LogWarning("url " + url);
                // The retry passes onLoaded itself, so a second failure goes straight to the
                // caller with no further rewrite; the id of this request is not returned, and the
                // caller holds only the first id.
                LoadAsset(url, parent, onLoaded, string.Empty, 1, ind, group);
            }
            else
            {
                if (onLoaded != null)
                {
                    onLoaded(success, obj);
                }
            }
        }, string.Empty, 1, ind, group);
    }

    public static bool Cancel(int entryId)
    {
        return instance_ != null && instance_.CancelLoadAsset(entryId);
    }

    public static void Cancel(string sceneName)
    {
        if (instance_ != null)
        {
            instance_.CancelLoadAsset(sceneName);
        }
    }

    #endregion

    #region Override

    /// <summary>
    /// Only a successful, non-null load with a parent is adjusted; obj is returned unchanged in
    /// every case. Any exception in the block, such as a non-GameObject asset making go null, is
    /// swallowed, leaving the object partly set up.
    /// </summary>
    protected override Object DidLoad(bool success, string url, Object obj, GameObject parent, object opt = null)
    {
        if (success && obj != null && parent != null)
        {
            try
            {
                if (opt != null)
                {
                    Destroy(opt as GameObject);
                }

                var go = obj as GameObject;
                go.name = TAG;
                var t = go.transform;

                if (parent != null)
                {
                    t.parent = parent.transform;
                }
                t.localPosition = Vector3.zero;

                var widget = go.GetComponent<UIWidget>();
                // A UIWidget under a UIPanel gets NGUI's pixel-perfect sizing; anything else is
                // reset to unit scale.
                if (widget != null && NGUITools.FindInParents<UIPanel>(go) != null)
                {
                    widget.MakePixelPerfect();
                }
                else
                {
                    t.localScale = Vector3.one;
                }
            }
            catch
            {
            }
        }
        return obj;
    }

    #endregion
}
