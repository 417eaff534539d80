/*
 * Builds an avatar item from one avatar master record by copying its fields into the inherited
 * item properties. Two values are then derived on first read and cached: the owned-item lookup,
 * fetched as a UserItemAvatar, and the icon URL, assembled from the item ID. PartsID exposes the
 * sub category, which the constructor fills from the record's category ID rather than its type ID.
 */
using UnityEngine;

/// <summary>
/// アバター用アイテム情報
/// </summary>
public class ItemAvatar : ItemBaseItem
{
    // アバターアイテム種別
    public const string AvatarTypeBase = "10";
    public const string AvatarTypeFrontHair = "11";
    public const string AvatarTypeBackHair = "12";
    public const string AvatarTypeBrow = "13";
    public const string AvatarTypeEye = "14";
    public const string AvatarTypeNose = "15";
    public const string AvatarTypeMouth = "16";
    public const string AvatarTypeOther = "17";
    public const string AvatarTypeUpper = "80";
    public const string AvatarTypeLower = "90";

    // アバター部位
    public const string AvatarPartsHead = "1";
    public const string AvatarPartsBrow = "2";
    public const string AvatarPartsEye = "3";
    public const string AvatarPartsNose = "4";
    public const string AvatarPartsMouth = "5";
    public const string AvatarPartsOther = "6";
    public const string AvatarPartsUpper = "7";
    public const string AvatarPartsLower = "8";

    /// <summary>
    /// コンストラクタ(マスタ情報から読み込み)
    /// </summary>
    /// <param name="item">アバターマスタの1件分の内容</param>
    public ItemAvatar( APIMasterspGetAvatarMaster.AvatarItem item )
        : base()
    {
        // Avatarのアイテム情報を設定

        //ID
        ItemId = item.ItemId;
        //アイテム種別
        ItemCategory = item.TypeId;
        //アイテム種別サブ(部位)
        ItemSubCategory = item.CategoryId;
        //アイテム名
        ItemName = item.ItemName;
        //アイテム説明文
        Description = item.Description;
        //レアリティ
        Rarity = item.Rarity;

        // 価格関連
        Currency = item.PriceType;
        PriceGold = item.GoldPrice;
        PriceCoin = item.CoinPrice;
        LimitLevel = item.Level;
        PresentLevel = item.PresentLevel;
        PresentFlag = item.PresentFlag;
        PublishDate = item.PublishDate;
    }

    // 所持アイテム(UserItemAvatar)
    public override UserItem UserItem
    {
        get
        {
            // The lookup runs only while the cache is null, so if it yields null it is simply
            // repeated on the next read.
            if (_userItem == null)
            {
                _userItem = GetUserItem<UserItemAvatar>();
            }

            return _userItem;
        }
    }


    // アバター部位の取得
    public string PartsID
    { get { return ItemSubCategory; } }

    // アイコンの取得
    public override string IconURL
    {
        get
        {
            // The URL is built once and kept in the inherited field; a null or empty cache
            // triggers a rebuild.
            if (string.IsNullOrEmpty(this._iconURL))
            {
                //ベースアバター
                string baseAvatarModelId = this.ItemId;
                // The ID is split from the right, so it needs at least four characters or
                // Substring throws. Example: "120305" gives sex "05", head shape "03" and category
                // "12", which is padded to "012", yielding ResURL + "avatar/012/01203_05.png".
                string strBaseSex = baseAvatarModelId.Substring(baseAvatarModelId.Length - 2, 2);
                string strBaseHeadShape = baseAvatarModelId.Substring(baseAvatarModelId.Length - 4, 2);
                string objectCategoryId = baseAvatarModelId.Substring(0, baseAvatarModelId.Length - 4);
                string objectId = objectCategoryId;
                // Left-pads with zeros to at least three characters; longer category parts are
                // left as they are.
                while (objectId.Length < 3)
                {
                    objectId = "0" + objectId;
                }

                string iconPath = "avatar/" + objectId + "/";
                this._iconURL = URLs.ResURL + iconPath + objectId + strBaseHeadShape + "_" + strBaseSex + ".png";
            }

            return this._iconURL;
        }
    }

}
