/*
 * Fills an avatar-part detail dialog from avdata when it starts, choosing what to show from the
 * inherited layoutMode, then recentres the dialog. In the shop mode it shows the price panel for
 * the item's currency and enables the buy button only when the item is affordable and not yet
 * owned. In the catalogue mode it hides both price panels and sets the base height to 550. CLOSE
 * is handled here by hiding the dialog, and every other button type is passed on to
 * messageReceiver.
 */
using UnityEngine;
using System.Collections;

public class GlobalDialogDetailAvatarParts : GlobalDialogBase
{
    public const string BUTTON_CLOSE = "close";
    public const string BUTTON_BUY_GOLD = "buyGold";
    public const string BUTTON_BUY_COIN = "buyCoin";

    /// <summary>
    /// アバター名を表示
    /// </summary>
    public UILabel labelItemName;

    /// <summary>
    /// アバターの説明文を表示
    /// </summary>
    public UILabel labelItemDescription;

    /// <summary>
    /// GOLD購入の値段
    /// </summary>
    public UIPanel buyParampanelGold;
    public UILabel buyParamPriceGold;
    public GameObject buyGold;

    /// <summary>
    /// COIN購入の値段
    /// </summary>
    public UIPanel buyParampanelCoin;
    public UILabel buyParamPriceCoin;
    public GameObject buyCoin;

    /// <summary>
    /// サムネイル表示位置(左側図鑑モード右側)
    /// </summary>
    public GameObject thumbnailAttachTargetLeft;
    public GameObject thumbnailAttachTargetRight;

    /// <summary>
    /// 表示対象のアバターデータ
    /// </summary>
    public ItemAvatar avdata;

    /// <summary>
    /// すでに所有済みか
    /// </summary>
    public bool isAlreadyHave = false;

    /// <summary>
    /// 新着アイコン表示オブジェクト
    /// </summary>
    public GameObject NewIconObject;

    // Use this for initialization
    void Start () {
        LayoutDialog ();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// INVENTORY and OTHER have no case here, so for them only the recentring at the end runs and
    /// the panels keep their previous state.
    /// </summary>
    public void LayoutDialog() {
        switch (layoutMode)
        {
            case LAYOUT_MODE.SHOP_AND_SHIIRE:
                if (avdata != null)
                {
                    dispBuyParam(avdata.PriceType);
                    RamenLabelUtils.setLabelOfItemNameGlobalDialog1lines(labelItemName, avdata.ItemName,24);
                    RamenLabelUtils.setLabelOfDescriptopnInGlobalDialog(labelItemDescription, avdata.Description);
                    // In both modes the icon is attached to the left target;
                    // thumbnailAttachTargetRight is not used by this method.
                    TextureLoader.LoadTexture(thumbnailAttachTargetLeft, avdata.IconURL,
                        new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded), 1, true);
                }
                break;
            case LAYOUT_MODE.ZUKAN:
                buyParampanelGold.gameObject.SetActive (false);
                buyParampanelCoin.gameObject.SetActive (false);
                if (avdata!=null)
                {
                    RamenLabelUtils.setLabelOfItemNameGlobalDialog1lines(labelItemName, avdata.ItemName,24);
                    RamenLabelUtils.setLabelOfDescriptopnInGlobalDialog(labelItemDescription, avdata.Description);
                    TextureLoader.LoadTexture(thumbnailAttachTargetLeft, avdata.IconURL,
                        new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded), 1, true);
                }
                // The height has to change before shiftDialogBase below, which derives the offset
                // from the current scale: with width 600 and height 550 the base object is placed
                // at (-300, 275).
                resizeBaseHeight (550);
            break;
        }
        shiftDialogBase();
    }

    public void OnAssetLoaded(bool success, Object obj)
    {
        if (! success)
        {
            return;
        }
    }

    /// <summary>
    /// アバター詳細ダイアログのボタン
    /// </summary>
    /// <param name="type"></param>
    public override void DialogButtonClicked(GlobalDialogButton.ButtonType type) {

        // CLOSE hides the dialog through DialogManager, passing a table whose "result" is "OK",
        // and returns so the receiver never sees it; any other type falls through to
        // messageReceiver, which must be set by then.
        switch (type) {
            case GlobalDialogButton.ButtonType.CLOSE:
            // Dialog Information
            System.Collections.Hashtable data = new System.Collections.Hashtable();
            data.Add("result", "OK");
            DialogManager.Instance.Hide(this, data);
            return;
        }

        messageReceiver.GlobalDialogButtonClicked(this.gameObject, type);
    }

    /// <summary>
    /// 購入単位のパラメーターを非表示表示（表示する場合は下に併せて値段をセットすること）
    /// </summary>
    /// <param name="type">通貨の種類</param>
    public void dispBuyParam(ItemStatus.CURRENCY_TYPE type) {
        // Both panels are hidden first, so a currency that is neither GOLD nor COIN leaves no
        // price shown at all.
        this.buyParampanelGold.gameObject.SetActive(false);
        this.buyParampanelCoin.gameObject.SetActive(false);
        if ((int)type == (int)ItemStatus.CURRENCY_TYPE.GOLD)
        {
            this.buyParampanelGold.gameObject.SetActive(true);
            this.buyParampanelCoin.gameObject.SetActive(false);

            // avdata is read without a null check, so this must only be called once avdata is set,
            // as LayoutDialog does.
            RamenLabelUtils.setLabelOfGlobalDialogBuyPrice(buyParamPriceGold, avdata.PriceGold);

            if (isAlreadyHave)
            {
                this.buyGold.GetComponent<SGButton>().isEnabled = false;
            }
            else if (avdata.PriceGold> StatusAccessor.Status.MyStatus.Gold)
            {
                this.buyGold.GetComponent<SGButton>().isEnabled = false;
            }
            else
            {
                this.buyGold.GetComponent<SGButton>().isEnabled = true;
            }

        }

        if (type == ItemStatus.CURRENCY_TYPE.COIN)
        {
            this.buyParampanelGold.gameObject.SetActive(false);
            this.buyParampanelCoin.gameObject.SetActive(true);

            RamenLabelUtils.setLabelOfGlobalDialogBuyPrice(buyParamPriceCoin, avdata.PriceCoin);

            // Ownership is checked before the balance, so the coin button stays off for an owned
            // avatar even when it is affordable.
            if (isAlreadyHave)
            {
                this.buyCoin.GetComponent<SGButton>().isEnabled = false;
            }
            else if (avdata.PriceCoin > StatusAccessor.Status.MyStatus.Coin)
            {
                this.buyCoin.GetComponent<SGButton>().isEnabled = false;
            }
            else
            {
                this.buyCoin.GetComponent<SGButton>().isEnabled = true;
            }

        }
        
    }

    /// <summary>
    /// New表きのON/OFF
    /// </summary>
    /// <param name="disp">If set to <c>true</c> display.</param>
    public void dispNewIcon(bool disp = false)
    {
        // With no New icon object assigned the call does nothing; calling it without an argument
        // hides the icon.
        if (NewIconObject == null)
        {
            return;
        }
        NewIconObject.SetActive(disp); 
    }

}
