/*
 * Fills a soup-recipe detail dialog from srdata when it starts: name, description, cooking time,
 * servings, cost, taste points, rarity, total sales and both prices, then arranges the panels by
 * layoutMode, loads the icon and recentres. Shop mode shows the price panel for the recipe's
 * currency and enables its buy button only when affordable and not owned. Inventory and catalogue
 * modes hide the prices and resize the base, and the catalogue mode also shows the catalogue
 * number. CLOSE hides the dialog; other buttons go to messageReceiver.
 */
using UnityEngine;
using System.Collections;

public class GlobalDialogDetailSoupRecepi : GlobalDialogBase {
    public const string BUTTON_CLOSE = "close";
    public const string BUTTON_BUY_GOLD = "buyGold";
    public const string BUTTON_BUY_COIN = "buyCoin";

    /// <summary>
    /// スープの出汁のアイコン表示
    /// </summary>
    public RamenShopTypeIcon itemTypeIcon;

    /// <summary>
    /// アイテム名の表示
    /// </summary>
    public UILabel labelItemName;

    /// <summary>
    /// アイテムの説明
    /// </summary>
    public UILabel labelItemDescription;

    /// <summary>
    /// 調理時間
    /// </summary>
    public UILabel labelJikan;

    /// <summary>
    /// 盛りつけ杯数
    /// </summary>
    public UILabel labelHaisuu;

    /// <summary>
    /// 調理にかかるコスト
    /// </summary>
    public UILabel labelHiyou;

    /// <summary>
    /// うまさポイント
    /// </summary>
    public UILabel labelUmasaPoint;

    /// <summary>
    /// 売値
    /// </summary>
    public UILabel labelSales;

    public UILabel rarerankStar;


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
    /// 図鑑番号表示
    /// </summary>
    public UIPanel panelZukan;
    public UILabel labelZukanNumber;

    public UIPanel panelParams;

    /// <summary>
    /// 表示対象レシピ
    /// </summary>
    public ItemSoupRecipe srdata;

    /// <summary>
    /// すでに所有済みか
    /// </summary>
    public bool isAlreadyHave = false;

    /// <summary>
    /// サムネイル表示位置
    /// </summary>
    public GameObject thumbnailAttachTarget;

    /// <summary>
    /// 新着アイコン表示オブジェクト
    /// </summary>
    public GameObject NewIconObject;

    public string postFixHaisuu;

    // Use this for initialization
    void Start () {
        LayoutDialog ();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LayoutDialog() {
        // With no recipe only the panel components are disabled, their GameObjects staying active,
        // and the method returns before the icon load and the recentring.
        if (srdata == null)
        {
            buyParampanelGold.enabled=false;
            buyParampanelCoin.enabled=false;
            panelZukan.enabled = false;
            return;
        }

        RamenLabelUtils.setLabelOfItemNameGlobalDialog1lines40(labelItemName, srdata.ItemName, 24);
        RamenLabelUtils.setLabelOfDescriptopnInGlobalDialog28(labelItemDescription, srdata.Description);

        RamenLabelUtils.setLabelOfGlobalDialogSoupJikan40(labelJikan, srdata.MakeTime);
        // postFixHaisuu is appended to the servings value, while cost and sales get an empty
        // suffix.
        RamenLabelUtils.setLabelOfGlobalDialogVariousParams40(labelHaisuu, srdata.MakeCount, postFixHaisuu);
        RamenLabelUtils.setLabelOfGlobalDialogVariousParams40(labelHiyou, srdata.MakeCost, string.Empty);
        RamenLabelUtils.setLabelOfGlobalDialogUmasaPoint40(labelUmasaPoint, srdata.Umasa);

        // Sales shows the price per serving times the number of servings, e.g. SellPrice 120 and
        // MakeCount 5 show 600.
        RamenLabelUtils.setLabelOfGlobalDialogVariousParams40(labelSales, srdata.SellPrice * srdata.MakeCount, string.Empty);

        // Both price labels are filled whatever the currency; the layout switch below decides
        // which panel is visible.
        RamenLabelUtils.setLabelOfGlobalDialogBuyPrice(buyParamPriceGold, srdata.PriceGold);
        RamenLabelUtils.setLabelOfGlobalDialogBuyPrice(buyParamPriceCoin, srdata.PriceCoin);
        rarerankStar.text = srdata.RareRank.ToString();
        // OTHER has no case, so its panels keep their previous state.
        switch (layoutMode)
        {
            case LAYOUT_MODE.SHOP_AND_SHIIRE:
                // Here only the catalogue panel component is disabled, whereas the other modes
                // toggle its GameObject.
                this.panelZukan.enabled = false;
                // Any PriceType other than GOLD takes the coin branch in this dialog.
                if ((int)srdata.PriceType == (int)ItemStatus.CURRENCY_TYPE.GOLD)
                {
                    this.buyParampanelGold.gameObject.SetActive(true);
                    this.buyParampanelCoin.gameObject.SetActive(false);
                    // The button of the currency not in use is disabled as well as having its
                    // panel hidden.
                    this.buyCoin.GetComponent<SGButton>().isEnabled = false;

                    if (isAlreadyHave)
                    {
                        this.buyGold.GetComponent<SGButton>().isEnabled = false;
                    }
                    else if (srdata.PriceGold > StatusAccessor.Status.MyStatus.Gold)
                    {
                        this.buyGold.GetComponent<SGButton>().isEnabled = false;
                    }
                    else
                    {
                        this.buyGold.GetComponent<SGButton>().isEnabled = true;
                    }

                }
                else
                {
                    this.buyParampanelGold.gameObject.SetActive(false);
                    this.buyParampanelCoin.gameObject.SetActive(true);
                    this.buyGold.GetComponent<SGButton>().isEnabled = false;

                    if (isAlreadyHave)
                    {
                        this.buyCoin.GetComponent<SGButton>().isEnabled = false;
                    }
                    else if (srdata.PriceCoin > StatusAccessor.Status.MyStatus.Coin)
                    {
                        this.buyCoin.GetComponent<SGButton>().isEnabled = false;
                    }
                    else
                    {
                        this.buyCoin.GetComponent<SGButton>().isEnabled = true;
                    }

                }
                break;

            case LAYOUT_MODE.INVENTORY:
                this.panelParams.gameObject.SetActive(true);

                this.panelZukan.gameObject.SetActive(false);
                this.buyParampanelGold.gameObject.SetActive(false);
                this.buyParampanelCoin.gameObject.SetActive(false);
                // The inventory view keeps the parameters but hides the catalogue number and both
                // price panels, and the base height becomes 760 before the recentring.
                resizeBaseHeight(760);
                break;

            case LAYOUT_MODE.ZUKAN:
                this.panelParams.gameObject.SetActive(true);

                this.buyParampanelGold.gameObject.SetActive(false);
                this.buyParampanelCoin.gameObject.SetActive(false);
                this.panelZukan.gameObject.SetActive(true);
                // moveupObject adds dy to the local y, so -70 moves the parameter panel 70 units
                // down.
                moveupObject(this.panelParams.gameObject,-70);
                RamenLabelUtils.setLabelOfGlobalDialogZukanNumber(labelZukanNumber, srdata.DictNo);
                // This must precede shiftDialogBase at the end, which recomputes the offset from
                // the height: 830 puts the base object at y 415.
                resizeBaseHeight(830);
                break;
        }
        


        TextureLoader.LoadTexture(thumbnailAttachTarget, srdata.IconURL,
                                  new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded), 1, true);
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
    /// スープレシピ詳細ダイアログのボタン
    /// </summary>
    /// <param name="type"></param>
    public override void DialogButtonClicked(GlobalDialogButton.ButtonType type) {

        // CLOSE hides the dialog with result "OK" and stops there; every other button type is
        // passed on to messageReceiver.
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
    /// New表きのON/OFF
    /// </summary>
    /// <param name="disp">If set to <c>true</c> display.</param>
    public void dispNewIcon(bool disp = false)
    {
        // Does nothing when no New icon object is assigned; calling without an argument hides the
        // icon.
        if (NewIconObject == null)
        {
            return;
        }
        NewIconObject.SetActive(disp); 
    }
}
