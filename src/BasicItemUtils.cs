/*
 * Fills an item description view from master data and player status. Each property reads or writes
 * a child label of the same name through NGUIWidgetUtils, which is created on first use. SetItem
 * calls Init, which resets the labels once, and then sets the properties. It picks the icon URL by
 * category, loads the thumbnail asynchronously and toggles the rarity star and attribute icons,
 * and OnThumbnailLoaded recolors labels when isBlack is set. Hide packs a success flag and this
 * component into a Hashtable for DialogManager.Hide, and the static isSuccess and getDialog read
 * those entries back out.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 基礎アイテム画面（アイテム説明の基本情報のみを更新します。）
/// サブクラスでは、以下の２種類の処理を入れています。
/// 　　・ダイアログボタンのクリック時の処理
/// 　　・基本情報以外の情報の取得と更新
/// ※基本情報は、HTMLの親要素を cbasicinfo のclassで指定すると自動更新されます。
/// </summary>
public class BasicItemUtils : MonoBehaviour
{
    /// <summary>
    /// キー
    /// </summary>
    private const string KEY_SUCCESS = "success";
    /// <summary>
    /// Both keys are shared between Hide, which writes the Hashtable, and isSuccess and getDialog,
    /// which read it.
    /// </summary>
    private const string KEY_DIALOG  = "dialog";

    private NGUIWidgetUtils   utils_;
    private Rarity            rarity_;
    private Object            oldThumbnail; // 前回読み込んだサムネイル

    /// <summary>
    /// Backing value for Time in milliseconds; the label itself only shows hours and minutes.
    /// </summary>
    private long time;

    /// <summary>
    /// 初期化済みか返します
    /// </summary>
    public bool Initialized{get;private set;}

    /// <summary>
    /// アイテム取得
    /// </summary>
    protected ItemBaseItem Item { get; private set; }

    /// <summary>
    /// アイテム情報を設定する
    /// </summary>
    /// <param name="iIsOldStyle">If set to <c>true</c> i is old style.</param>
    /// <param name="iCount">設定したい個数、指定した場合には渡された個数を表示する</param>
    public void SetItem( string iCategoryId, string iItemId, bool iIsOldStyle = false, int iCount = -1 )
    {
        // 初期化
        this.Init();

        // ステータスから以下の情報を取得して、内部で表示に反映させる。
        // ・所持数
        // ・アイテム名
        // ・概要
        // ・レアリティ
        // ・味の数
        // ・アイテムのコスト（値段）
        // ・サムネイル
        // ・価格

        // 現在持っている個数
        if( iCount == -1 )
        {
          // An iCount of -1 is the default and means the held count comes from the player's item
          // list; any other value is shown as it is.
          this.HasCount = StatusAccessor.Status.MyStatus.ItemList.GetItemCount( iCategoryId, iItemId );
        }
        else
        {
          this.HasCount = iCount;
        }

        // アイテム名
        this.Name = StatusAccessor.Status.Master.GetItemName( iCategoryId, iItemId );

        // 概要
        this.Description = StatusAccessor.Status.Master.GetItemDescription( iCategoryId, iItemId );

        // レアリティ
        this.Rarity = StatusAccessor.Status.Master.GetItemRarity(iCategoryId, iItemId, -1);

        // 味の数
        Taste = StatusAccessor.Status.Master.GetUmasa(iCategoryId, iItemId, -1);

        // アイテムのコスト（値段）
        Cost  = StatusAccessor.Status.Master.GetPriceGold(iCategoryId, iItemId);

        // 価格
        Price = StatusAccessor.Status.Master.GetSellPrice(iCategoryId, iItemId);

        // サムネイル
        GameObject thumbnail = SGUtils.FindRecursive(gameObject, "Thumbnail");
        if (thumbnail != null)
        {
            // サムネイルに付随する子供は削除する（きれいな入れ替えのためには必要）
            for (int i = 0; i < thumbnail.transform.childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so childCount and the indexes stay
                // stable while this loop visits each old child.
                Transform child = thumbnail.transform.GetChild(i);
                if (child != null && child.gameObject != null)
                {
                    Destroy(child.gameObject);
                }
            }

            // アイテム種類がプレゼントであればアイコン取得先と名前を決める
            string wUrl;
            // Category "99" items are presents. Their taste is hidden, the icon comes from a fixed
            // resource folder by item id, and ids "1" to "3" get fixed display names in place of
            // the master names.
            if (iCategoryId == "99")
            {
                HideTaste();
                wUrl = URLs.ResURL + "imagedata/icon/present/" + iItemId + ".png";
                switch (iItemId)
                {
                    case "1":
                        Name = "キンカ";
                        break;
                    case "2":
                        Name = "名声pt";
                        break;
                    case "3":
                        Name = "ラーコイン";
                        break;
                }
            }
            // ハウス
            else if (iCategoryId == "8")
            {
                // Find returns null when no template matches; the item then keeps the name and
                // description read above and gets no icon.
                var mst = StatusAccessor.Status.Master.ShopTemplateRightsList.Find(item => item.ItemId == iItemId);
                // With no matching template the URL stays empty and is still passed to the loader.
                wUrl = string.Empty;
                if (mst != null)
                {
                    Name = mst.ItemName;
                    Description = mst.Description;
                    wUrl = mst.IconURL;
                }
            }
            else
            {
				wUrl = StatusAccessor.Status.Master.GetItemIconUrl(iCategoryId, iItemId);
            }
            NetLog.Log.d("BasicItemUtils.SetItem.Thumbnail.url = ", wUrl);
            // The load finishes later and calls OnThumbnailLoaded with the result.
            TextureLoader.LoadTexture(thumbnail, wUrl, OnThumbnailLoaded);
        }

        // レアリティ
        GameObject star = SGUtils.FindRecursive(gameObject, "Star");
        if (star != null)
        {
            // A rarity of -1 hides the star. Otherwise the sprite name appends the value, so
            // rarity 3 shows "kyo_icon_rare3".
            star.SetActive(Rarity != -1);
        }
        if (Rarity != -1 && star != null)
        {
            UISprite icon = star.GetComponent<UISprite>();
            icon.spriteName = ("kyo_icon_rare" + Rarity);
        }
        // 属性
        GameObject attribute = SGUtils.FindRecursive(gameObject, "Attribute");
        if (attribute != null)
        {
            // Only category "6" items show an attribute icon, named from the labor item's
            // attribute; if that item is missing, the icon is hidden again.
            bool showAttribute = iCategoryId == "6";
            attribute.SetActive(showAttribute);
            if (showAttribute)
            {
                UISprite icon = attribute.GetComponent<UISprite>();
                ItemLabor item = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", iItemId);
                if (item != null)
                {
                    // 属性
                    icon.GetComponent<UISprite>().spriteName = "kyo_attribute_s" + item.LaborAbility.Attribute;
                }
                else
                {
                    attribute.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 味の表示を非表示にする
    /// </summary>
    protected void HideTaste()
    {
        var tasteBaseObj = SGUtils.FindRecursive<UISprite>(gameObject, "TasteBase");
        var tasteObj     = SGUtils.FindRecursive<UILabel>(gameObject, "Taste");

        tasteBaseObj.gameObject.SetActive( false );
        tasteObj    .gameObject.SetActive( false );
    }

    /// <summary>
    /// サムネイル読み込み終了
    /// </summary>
    private void OnThumbnailLoaded(bool success, UnityEngine.Object obj)
    {
        // Recoloring waits until the thumbnail has loaded and touches only the three named labels.
        if (isBlack)
        {
            var targetNames = new string[] { "HasCount", "Taste", "Name" };
            ColoringUtil.UpdateColor(this.gameObject, false, targetNames);
        }
		NetLog.Log.d("Thumbnail.success = ", success);
    }

    /// <summary>
    /// 名前
    /// </summary>
    /// <value>The name.</value>
    virtual public string Name
    {
        get { return this.Utils.GetLabelText( "Name" ); }
        set { this.Utils.SetLabelText( "Name", value ); }
    }

    /// <summary>
    /// 現在持っている個数
    /// </summary>
    virtual public int HasCount
    {
        get { return this.Utils.GetLabelInt( "HasCount" ); }
        set
        {
            // Setting this does nothing when the label is missing.
            var label = this.Utils.GetWidget<UILabel>( "HasCount" );
            if( label != null)
            {
                var empty = StatusAccessor.Status.ServerStatus.GetInt( "red_item_num", 0 );
                // Counts below the server value "red_item_num" (0 when unset) are black and the
                // rest are red. With a threshold of 10, a count of 9 is black and 10 is red; with
                // the default 0, every count of 0 or more is red.
                if ( value < empty )
                {
                    label.color = Color.black;
                }
                else
                {
                    label.color = Color.red;
                }
                this.Utils.SetLabelNumWithPrefix( "HasCount", value, "x" );
            }
        }
    }

    /// <summary>
    /// 説明
    /// </summary>
    /// <value>The description.</value>
    virtual public string Description
    {
        get { return this.Utils.GetLabelText( "Description" ); }
        set { this.Utils.SetLabelText( "Description", value ); } 
    }

    /// <summary>
    /// 味
    /// </summary>
    /// <value>The yummy.</value>
    virtual public int Taste
    {
        get { return this.Utils.GetLabelInt( "Taste" ); } 
        set 
        { 
            this.Utils.SetLabelInt( "Taste", value );
            
            // A negative taste clears the label text written just above and hides its TasteBase
            // background.
            if( value < 0 )
            {
                this.Utils.SetLabelText( "Taste", string.Empty );
                var target = SGUtils.FindRecursive( this.gameObject, "TasteBase" );
                if(target != null)
                {
                    target.SetActive( false );
                }
            }
        }
    }

    /// <summary>
    /// 有効限界時間
    /// </summary>
    virtual public long Time
    {
        get { return this.time; }
        set
        {
            this.time = value;
            
            // For example, 5400000 ms gives hour 1 and minute 30, so the label reads "1時間30分".
            int millisPerMinute = (1000*60);
            // 一時間の時間
            int timePerHour = millisPerMinute * 60;

            // 残り時間を計算
            int hour   = (int)( value / timePerHour        );
            // Minutes come from what is left after whole hours, and leftover seconds are dropped.
            // A value under one minute, including 0, leaves the label empty.
            int minute = (int)( (value - (hour * timePerHour)) / millisPerMinute );

            string hourStr   = string.Empty;
            string minuteStr = string.Empty;

            if( hour > 0 )
            {
                hourStr = hour + "時間";
            }

            if( minute > 0 )
            {
                minuteStr = minute + "分";
            }

            this.Utils.SetLabelText( "Time", hourStr + minuteStr );
        }
    }

    /// <summary>
    /// 価格
    /// </summary>
    /// <value>The price.</value>
    virtual public long Price
    {
        get { return this.Utils.GetLabelLong( "Price" ); }
        set { this.Utils.SetLabelLong( "Price", value ); }
    }

    /// <summary>
    /// 個数（杯数）
    /// </summary>
    virtual public int Count
    {
        get { return this.Utils.GetLabelInt( "Count" ); }
        // The number is shown with the 杯 unit after it.
        set { this.Utils.SetLabelIntWithUnit( "Count", value, "杯" ); }
    }

    /// <summary>
    /// コスト（値段）
    /// </summary>
    virtual public int Cost
    {
        get { return this.Utils.GetLabelInt( "Cost" ); }
        set { this.Utils.SetLabelInt( "Cost", value ); } 
    }

    private bool isBlack_ = false;

    public bool isBlack
    {
        get { return isBlack_; }
        set
        {
            isBlack_ = value;
        }
    }

    /// <summary>
    /// レア
    /// </summary>
    virtual public int Rarity { get; set; }

    /// <summary>
    /// 共通初期設定
    /// </summary>
    virtual public void Init()
    {
        // Runs once per component; later calls return early, so repeated SetItem calls do not
        // reset labels again. A subclass that overrides Init replaces this reset.
        if( this.Initialized )
        { 
            return;
        }
        // Scale is forced to 1 on every axis.
        var s = this.gameObject.transform.localScale;
        s.x = 1f;
        s.y = 1f;
        s.z = 1f;
        this.gameObject.transform.localScale = s;
        this.Name        = string.Empty;
        this.HasCount    = 0;
        this.Description = string.Empty;
        this.Taste       = 0;
        this.Time        = 0;
        this.Price       = 0;
        this.Cost        = 0;
        // Rarity has no label, so this only resets the stored value.
        this.Rarity      = 0;
        this.Initialized = true;
    }

    virtual public void Start(){}

    
    /// <summary>
    /// ダイアログを閉じる
    /// </summary>
    virtual public void Hide( bool iSuccess )
    {
        // Receivers can pass this Hashtable to isSuccess and getDialog.
        Hashtable wHash = new Hashtable();
        wHash.Add( KEY_SUCCESS, iSuccess );
        wHash.Add( KEY_DIALOG,  this );
        DialogManager.Instance.Hide( this, wHash );
    }

    /// <summary>
    /// ダイアログを閉じたときのハッシュから成功したかどうかの値を取る
    /// </summary>
    /// <param name="iHash">ダイアログを閉じたときに渡されるハッシュのデータ</param>
    public static bool isSuccess( Hashtable iHash )
    {
        // A missing key yields false; a value that is present must be a bool for the cast.
        var success = iHash[KEY_SUCCESS];
        if( success == null )
        {
            return false;
        }
        return (bool)success;
    }

    /// <summary>
    /// ダイアログを閉じたときのハッシュからダイアログをとる
    /// </summary>
    /// <param name="iHash">ダイアログを閉じたときに渡されるハッシュのデータ</param>
    public static BasicItemUtils getDialog( Hashtable iHash )
    {
        // The as cast gives null when the entry is missing or is not a BasicItemUtils.
        return iHash[KEY_DIALOG] as BasicItemUtils;
    }

    /// <summary>
    /// ウィジゥットアクセスのユーティリティ
    /// </summary>
    /// <value>The utils.</value>
    public NGUIWidgetUtils Utils
    {
        get
        {
            // Created lazily on first access and then reused for every label lookup.
            if( utils_ == null )
            {
                utils_ = new NGUIWidgetUtils( gameObject );
            }
            return utils_;
        }
    }
}
