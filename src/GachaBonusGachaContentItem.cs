/*
 * Shows one bonus reward tile in the gacha bonus dialog. The dialog sets the tier, the type and
 * item ids and both remaining counts, then calls disp. disp resets the thumbnail and counters,
 * writes the counts and tier, and uses the type id to choose a master-data lookup for the name,
 * point value, type icon, thumbnail and rarity. The thumbnail loads asynchronously, and
 * OnAssetLoaded keeps the loaded object and hides the placeholder base. loadID only acts as a
 * marker that cancelSpriteLaod resets.
 */
using UnityEngine;

public class GachaBonusGachaContentItem : MonoBehaviour
{
    public bool selectable = true;
    public RamenShopTypeIcon typeIcon;
    public UILabel labelItemName;
    public UISprite itemBase;
    public GameObject thumbnailBase;
    public GameObject thumbnailAttachTarget;
    public GameObject keptObject;
    public UILabel labelUmasaPoint;
    public GameObject umasaPointBase;
    public RamenGachaContentItemSkelton skeltonref;
    public GameObject[] RareRankStars;
    public GameObject laborZokuseiPanelObject;
    public UISprite zokuseiSprite;

    public float RareRankStarWidth = 24;
    public float RareRankStarOffsetX = 5;
    public float RareRankStarOffsetY = -190;
    /// <summary>
    /// -999 means no load is marked, and cancelSpriteLaod compares against this value and restores
    /// it.
    /// </summary>
    public int loadID = -999;

    public int bonusitemRemain;
    public string bonusitemTypeID;
    public string bonusitemItemID;
    public int bonusRemainRemain;
    public int bonusRemainAll;

    public UILabel labelRemainRemain;
    public UILabel labelRemainAll;

    public UILabel labelTierNumber;

    public int tierNumber;

    public RamenGachaContentItemBaseButton itemBaseButton;
    public UISprite labelRemainBase;

    public UISprite MugenBunshiSprite;
    public UISprite MugenBunboSprite;


    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Every label and lookup reads the public bonus fields, so set them before calling this. A
    /// repeated call runs the resets again first.
    /// </summary>
    public void disp()
    {
        MonoBehaviour.print("disp(" + bonusitemTypeID + "/" + bonusitemItemID + ")");

        // 選択可能状態に設定
        selectable = true;

        // サムネイルを初期化
        resetThumbnail();

        // カウンターをリセットしておく
        resetCounter();

        // タイプアイコン変更
        typeIcon.gameObject.GetComponent<UISprite>().enabled = true;

        // A total of -1 means unlimited: both infinity sprites show and the number labels are
        // blanked. Otherwise the labels show remaining and total, for example 3 and 10.
        if (bonusRemainAll == -1)
        { // 無限
            MugenBunboSprite.enabled = true;
            MugenBunshiSprite.enabled = true;
            labelRemainRemain.text = string.Empty;
            labelRemainAll.text = string.Empty;
            labelRemainBase.enabled = true;
        }
        else
        {
            MugenBunboSprite.enabled = false;
            MugenBunshiSprite.enabled = false;
            labelRemainRemain.text = bonusRemainRemain.ToString();
            labelRemainAll.text = bonusRemainAll.ToString();
            labelRemainBase.enabled = true;
        }

        labelTierNumber.text = tierNumber.ToString();

        // The type id string picks the master-data class. For "8" and any type id not listed, all
        // per-type display is skipped, so only the resets, counts and tier apply.
        switch (bonusitemTypeID)
        {
            case "1":
            {
                ItemSoupRecipe data = StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>(bonusitemTypeID, bonusitemItemID);

                // 名前を変更
                dispName(data.ItemName);

                // メイン数値表示
                dispUmasa(data.Umasa);

                // タイプアイコン変更
                typeIcon.dispIcon(ItemStatus.ITEMTYPE.SOUPRECIPE, int.Parse(data.ItemSubCategory), true);

                // サムネイル画像を変更
                TextureLoader.LoadTexture(thumbnailAttachTarget, data.IconURL, OnAssetLoaded);

                // レアリティ表示を変更
                dispRareRankStar(data.RareRank);
                break;
            }

            // メン
            case "2":
            {
                ItemNoodle data = StatusAccessor.Status.Master.GetItem<ItemNoodle>(bonusitemTypeID, bonusitemItemID);

                // 名前を変更
                dispName(data.ItemName);

                // メイン数値表示
                dispUmasa(data.Umasa);

                // タイプアイコン変更
                typeIcon.dispIcon(ItemStatus.ITEMTYPE.NOODLE, int.Parse(data.ItemSubCategory), false);

                // サムネイル画像を変更
                TextureLoader.LoadTexture(thumbnailAttachTarget, data.IconURL, OnAssetLoaded);

                // レアリティ表示を変更
                dispRareRankStar(data.RareRank);
                break;
            }

            // ガチャ汁
            case "3":
            {
                // Type 3 shows its own icon type but reads its data from the soup recipe table, so
                // the lookup passes "1" instead of the tile's type id.
                ItemSoupRecipe data = StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>("1", bonusitemItemID);

                // 名前を変更
                dispName(data.ItemName);

                // メイン数値表示
                dispUmasa(data.Umasa);

                // タイプアイコン変更
                typeIcon.dispIcon(ItemStatus.ITEMTYPE.SOUP, int.Parse(data.ItemSubCategory), true);

                // サムネイル画像を変更
                TextureLoader.LoadTexture(thumbnailAttachTarget, data.IconURL, OnAssetLoaded);

                // レアリティ表示を変更
                dispRareRankStar(data.RareRank);
                break;
            }

            // 具
            case "4":
            {
                ItemTopping data = StatusAccessor.Status.Master.GetItem<ItemTopping>(bonusitemTypeID, bonusitemItemID);

                // 名前を変更
                dispName(data.ItemName);

                // メイン数値表示
                dispUmasa(data.Umasa);

                // タイプアイコン変更
                typeIcon.dispIcon(ItemStatus.ITEMTYPE.TOPPING, int.Parse(data.ItemSubCategory), false);

                // サムネイル画像を変更
                TextureLoader.LoadTexture(thumbnailAttachTarget, data.IconURL, OnAssetLoaded);

                // レアリティ表示を変更
                dispRareRankStar(data.RareRank);
                break;
            }

            // バイト戦士
            case "6":
            {
                // Part-timers show an attribute panel, which resetThumbnail hides again on the
                // next disp. They set no point value, so the counter stays hidden from
                // resetCounter; the same holds for avatars.
                ItemLabor data = StatusAccessor.Status.Master.GetItem<ItemLabor>(bonusitemTypeID, bonusitemItemID);

                laborZokuseiPanelObject.SetActive(true);

                // The sprite name is the fixed prefix followed by the string form of the
                // attribute.
                string SpriteName = "kyo_attribute_s" + data.LaborAbility.Attribute.ToString();
                zokuseiSprite.spriteName = SpriteName;

                // 名前を変更
                dispName(data.ItemName);

                // タイプアイコン変更
                typeIcon.dispIcon(ItemStatus.ITEMTYPE.PARTTIMER, 0, false);

                // サムネイル画像を変更
                TextureLoader.LoadTexture(thumbnailAttachTarget, data.IconURL, OnAssetLoaded);

                // レアリティ表示を変更
                dispRareRankStar(data.RareRank);
                break;
            }

            // アバター
            case "7":
            {
                ItemAvatar data = StatusAccessor.Status.Master.GetItem<ItemAvatar>(bonusitemTypeID, bonusitemItemID);

                // 名前を変更
                dispName(data.ItemName);

                // タイプアイコン変更
                typeIcon.dispIcon(ItemStatus.ITEMTYPE.AVATARPARTS, 0, false);

                // サムネイル画像を変更
                TextureLoader.LoadTexture(thumbnailAttachTarget, data.IconURL, OnAssetLoaded);

                // レアリティ表示を変更
                dispRareRankStar(data.RareRank);
                break;
            }

            // アイテム
            case "8":
            {
                break;
            }
        }

        // This runs after every branch, so the type icon sprite enabled at the start of disp ends
        // up disabled whatever the type.
        typeIcon.GetComponent<UISprite>().enabled = false;
    }


    void OnDestroy()
    {
        // Clears the load marker when the tile is destroyed.
        cancelSpriteLaod();
    }

    /// <summary>
    /// 表示をリセット
    /// </summary>
    private void resetThumbnail()
    {
        // Shows the placeholder base again so each new load starts from the empty state;
        // OnAssetLoaded hides it on success.
        thumbnailBase.SetActive(true);
        cancelSpriteLaod();
        laborZokuseiPanelObject.SetActive(false);
    }

    private void cancelSpriteLaod()
    {
        if (loadID != -999)
        {
            loadID = -999;
        }
    }

    public void OnAssetLoaded(bool success, Object obj)
    {
        // A failed load leaves the placeholder visible and keptObject unchanged.
        if (!success)
            return;

        // keptObject becomes null when the loaded asset is not a GameObject.
        keptObject = obj as GameObject;
        // Any exception from hiding the base is swallowed, so the callback still completes.
        try
        {
            thumbnailBase.SetActive(false);
        }
        catch
        {
        }
    }

    private void dispLimitLevel(int n)
    {
    }

    private void dispName(string str)
    {
        labelItemName.text = str;
        // Sets the text directly, then passes the label, the name and 23 to the helper that lays
        // the name out over two lines.
        RamenLabelUtils.setLabelOfItemName2lines(labelItemName, str, 23);
    }

    private void dispUmasa(int n)
    {
        labelUmasaPoint.gameObject.SetActive(true);
        umasaPointBase.SetActive(true);

        // Negative values are shown as 0.
        if (n < 0)
            n = 0;

        RamenLabelUtils.setLabelOfUmasaPoint(labelUmasaPoint, n);
    }

    private void dispHaveCount(int n)
    {
    }

    /// <summary>
    /// カウンターをリセット。
    /// </summary>
    private void resetCounter()
    {
        labelUmasaPoint.gameObject.SetActive(false);
        umasaPointBase.SetActive(false);
    }

    public void dispRareRankStar(int n)
    {
        // Only ranks 1 to 7 get a rarity sprite; any other value, including 0, hides the star.
        // Only the first star object is ever used.
        if (n < 1 || n > 7)
        {
            RareRankStars[0].SetActive(false);
            return;
        }

        RareRankStars[0].SetActive(true);

        UISprite s = RareRankStars[0].GetComponent<UISprite>();
        if (s == null)
            return;

        // For example, rank 4 selects sprite "kyo_icon_rare4".
        s.spriteName = "kyo_icon_rare" + n.ToString();
    }

    private void dispPrice(ItemStatus.CURRENCY_TYPE cur, int n)
    {
    }

    private void hidePrice()
    {
    }

    private void dispAlreadyHave(bool b)
    {
    }
}
