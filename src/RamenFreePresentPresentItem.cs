/*
 * One tile in the free present list. disp fills in the name, count and category icon, then looks
 * up the item for categories "2" and "4". For those it shows the item's level lock label and
 * starts loading the item's icon. Any other category stays locked: selectable becomes false and
 * every object in levelLockObjectList is shown. OnAssetLoaded scales the loaded children and hides
 * thumbnailBase, which disp turned on as a placeholder.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenFreePresentPresentItem : MonoBehaviour
{

    public APIPresentGetFreePresentList.PresentItem presentItemRef;

    public UILabel labelItemName;
    public UILabel labelItemNum;
    public UILabel labelLevelLock;

    public RamenShopTypeIcon typeIcon;

    /// <summary>
    /// Set by disp; true only after one of the two category lookups succeeds.
    /// </summary>
    public bool selectable = true;

    public GameObject attachTarget;
    public GameObject thumbnailBase;

    public List<GameObject> levelLockObjectList;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void disp()
    {
        thumbnailBase.SetActive(true);

        // A null or empty name both end up as an empty label.
        if (presentItemRef.ItemName != null && presentItemRef.ItemName != string.Empty)
        {
            dispName(presentItemRef.ItemName);
        }
        else
        {
            dispName(string.Empty);
        }

        dispNum(presentItemRef.Count);
        typeIcon.dispIcon(presentItemRef.CategoryId, presentItemRef.SubCategoryId, false);

        // Starts locked; only the two known categories clear it.
        bool lock1 = true;

        if (presentItemRef.CategoryId == "2")
        {
            // 2は麺
            ItemNoodle iNood = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>(presentItemRef.CategoryId, presentItemRef.ItemId);
            RamenLabelUtils.setLabelOfLevelLock(this.labelLevelLock, iNood.PresentLevel);

            lock1 = false;
            // The loader calls OnAssetLoaded when the icon arrives, which removes the placeholder.
            TextureLoader.LoadTexture(this.attachTarget, iNood.IconURL, new TextureLoader.OnTextrueLoadedDelegate(this.OnAssetLoaded), 1, true);
        }

        if (presentItemRef.CategoryId == "4")
        {
            // 4はトッピング
            ItemTopping iTopp = StatusAccessor.Status.GetItemInDictionary<ItemTopping>(presentItemRef.CategoryId, presentItemRef.ItemId);
            RamenLabelUtils.setLabelOfLevelLock(this.labelLevelLock, iTopp.PresentLevel);

            lock1 = false;
            TextureLoader.LoadTexture(this.attachTarget, iTopp.IconURL, new TextureLoader.OnTextrueLoadedDelegate(this.OnAssetLoaded), 1, true);
        }

        // ここでロック囲み
        selectable = !lock1;

        for (int i = 0; i < this.levelLockObjectList.Count; i++)
        {
            levelLockObjectList[i].SetActive(lock1);
        }
    }

    public void OnAssetLoaded(bool success, UnityEngine.Object obj)
    {
        // On failure thumbnailBase stays visible, because disp turned it on.
        if (success == false)
        {
            return;
        }

        // Every child under attachTarget is scaled to 108 by 108, not just the newly loaded one.
        for (int i = 0; i < this.attachTarget.transform.childCount; i++)
        {
            this.attachTarget.transform.GetChild(i).localScale = new Vector3(108, 108, 1);
        }
        thumbnailBase.SetActive(false);
    }

    private void resetThumbnail()
    {
        thumbnailBase.SetActive(true);
    }

    private void dispName(string str)
    {
        RamenLabelUtils.setLabelOfItemName2lines(this.labelItemName, str, 24);
    }

    private void dispNum(int n)
    {
        // Negative counts are shown as zero, e.g. -3 shows 0.
        if (n < 0)
        {
            n = 0;
        }
        RamenLabelUtils.setLabelOfItemHaveCount(this.labelItemNum, n);
    }
}
