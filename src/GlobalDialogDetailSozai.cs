/*
 * Fills a detail dialog for one ingredient item, either a topping (tdata) or a noodle (ndata, used
 * only when tdata is null), with its name, description, owned count, rare rank, prices and
 * thumbnail. LayoutDialog picks which panels are visible from the inherited layoutMode (shop,
 * inventory or dictionary). It enables or disables the buy, sell and present buttons by checking
 * the player's gold, coins, level and friend list against the server value max_item_shop_num. The
 * refresh and disp methods are called later, as the buy count, owned count or send count changes,
 * and redo parts of those checks. Button clicks open a send-amount input dialog, close the dialog
 * through DialogManager, or are forwarded to the inherited messageReceiver.
 */
using System;
using System.Collections;
using UnityEngine;

public class GlobalDialogDetailSozai : GlobalDialogBase
{
    /// <summary>
    /// Button identifiers exposed as string constants; the click handling below switches on
    /// GlobalDialogButton.ButtonType, not on these strings.
    /// </summary>
    public const string BUTTON_CLOSE = "close";

    public const string BUTTON_BUY_GOLD = "buyGold";

    public const string BUTTON_BUY_COIN = "buyCoin";

    public RamenShopTypeIcon itemTypeIcon;
    public UILabel labelItemName;
    public UILabel labelItemDescription;
    public UILabel labelItemHaveCount;
    public UILabel labelItemHaveCountPreFix;
    public UILabel labelUmasaPoint;
    public UILabel rarerankStar;

    /// <summary>
    /// In shop mode exactly one of the gold or coin purchase pairs (this panel with panelNeedGold,
    /// or panelBuyCoin with panelNeedCoin) is active, chosen by the item's PriceType.
    /// </summary>
    public UIPanel panelBuyGold;
    public UILabel buyParamBuyCountGold;
    public SGButton buyParamMaxBuyCountButton;
    public UIPanel panelBuyCoin;
    public UILabel buyparamBuyCountCoin;

    public UIPanel panelNeedGold;
    public UILabel buyParamPriceGold;

    public UIPanel panelNeedCoin;
    public UILabel buyParamPriceCoin;

    public UIPanel panelZukan;
    public UILabel labelZukanNumber;

    /// <summary>
    /// Present panel, made active only in inventory mode.
    /// </summary>
    public UIPanel panelPresent;
    public UILabel labelPresentCount;
    public UILabel labelcanSendCount;
    public GameObject buttonPresentToUser;
    public GameObject buttonPresentDarekani;
    public GameObject buttonSell;
    public GameObject buttonAllSell;

    /// <summary>
    /// Level-lock panels, shown by refreshPresentCountRemain with the required level when the
    /// item's present level is above the player's level.
    /// </summary>
    public GameObject panelObjectLevelLock1;
    public GameObject panelObjectLevelLock2;
    public UILabel labelLevelLock1;
    public UILabel labelLevelLock2;

    /// <summary>
    /// Item shown as a topping; when non-null it takes priority over ndata in every method that
    /// reads both.
    /// </summary>
    public ItemTopping tdata = null;
    /// <summary>
    /// Item shown as a noodle, used only when tdata is null; if both are null, LayoutDialog hides
    /// the buy, cost, present and dictionary panels and returns early.
    /// </summary>
    public ItemNoodle ndata = null;

    public GameObject buttonBuyGold;
    public GameObject buttonBuyCoin;
    public GameObject thumbnailAttachTarget;

    public int PresentCount;
    /// <summary>
    /// Prompt text for the send-amount input dialog; the token %PRESENTLOT% in it is replaced with
    /// the server's present_unit value before display.
    /// </summary>
    public string messagePresentNumString;

    public UILabel LabelBuyParamSales;
    public UILabel LabelBuyParamCost;

    public UISprite SpriteCostIcon;

    public string haveCountPreFix;
    public UIPanel panelParams;

    /// <summary>
    /// Optional reference: dispNewIcon returns without doing anything when this is not assigned.
    /// </summary>
    public GameObject NewIconObject;

    /// <summary>
    /// Needs an Animation component, because showUpArrowForShiire calls Rewind and Play on it.
    /// </summary>
    public GameObject ShiireArrowObject;

    private static InputDialog.OnNumber pp;

    // Use this for initialization
    void Start()
    {
        // Layout runs once here, so tdata or ndata and the inherited layoutMode must be set before
        // Start; if they change afterwards, LayoutDialog has to be called again.
        LayoutDialog();
    }

    // 素材の場合
    public void dispWithSozaiData(ItemFood sdata)
    {
    }

    // レイアウトパターン
    public void LayoutDialog()
    {
        // ZUKAN only resizes the base to a fixed 580 and hides the owned-count labels, while every
        // other mode lifts the lower panels by 60 and shrinks the base by the same amount so no
        // empty gap is left above them.
        if (layoutMode == LAYOUT_MODE.ZUKAN)
        {
            resizeBaseHeight(580);
            labelItemHaveCount.gameObject.SetActive(false);
            labelItemHaveCountPreFix.gameObject.SetActive(false);
        }
        else
        {
            const float MOVE_UP = 60;
            moveupObject(panelPresent.gameObject, MOVE_UP);
            moveupObject(panelNeedGold.gameObject, MOVE_UP);
            moveupObject(panelNeedCoin.gameObject, MOVE_UP);
            moveupObject(panelBuyGold.gameObject, MOVE_UP);
            moveupObject(panelBuyCoin.gameObject, MOVE_UP);
            moveupObject(panelParams.gameObject, MOVE_UP);
            moveupObject(labelItemHaveCount.gameObject, MOVE_UP);
            moveupObject(labelItemHaveCountPreFix.gameObject, MOVE_UP);
            // The new height is taken from the y scale of dialogbase, so the shrink is relative: a
            // base of 700 becomes 640.
            resizeBaseHeight(dialogbase.transform.localScale.y - MOVE_UP);

            if (layoutMode == LAYOUT_MODE.SHOP_AND_SHIIRE)
            {
                // Only the two owned-count labels get this second move of -100, applied on top of
                // the shared move of 60 above.
                const float MOVE_UP2 = -100;
                moveupObject(labelItemHaveCount.gameObject, MOVE_UP2);
                moveupObject(labelItemHaveCountPreFix.gameObject, MOVE_UP2);
            }
        }

        // Starts true and is written only to the gold buy button in the shop gold path; the other
        // branches set their buttons directly.
        bool enableToBuy = true;

        if (tdata != null)
        {
            itemTypeIcon.dispIcon("4", tdata.ItemSubCategory);
            RamenLabelUtils.setLabelOfItemNameGlobalDialog1lines(labelItemName, tdata.ItemName, 24);
            RamenLabelUtils.setLabelOfDescriptopnInGlobalDialog(labelItemDescription, tdata.Description);
            RamenLabelUtils.setLabelOfGlobalDialogHaveCount(labelItemHaveCount, tdata.HaveCount);
            RamenLabelUtils.setLabelOfGlobalDialogUmasaPoint(labelUmasaPoint, tdata.Umasa);

            RamenLabelUtils.setLabelOfGlobalDialogSales(LabelBuyParamSales, tdata.SellPrice);

            // Items not sold in the shop hide the currency icon and show --- instead of a cost.
            if (!tdata.ShopFlag)
            {
                this.SpriteCostIcon.enabled = false;
                this.LabelBuyParamCost.text = "---";
            }
            else
            {
                // PriceType 0 means a gold price; any other value is treated as a coin price and
                // gets a different sprite.
                if (tdata.PriceType == 0)
                {
                    this.SpriteCostIcon.spriteName = "kyo_coin1";
                    RamenLabelUtils.setLabelOfGlobalDialogSales(LabelBuyParamCost, tdata.PriceGold);
                }
                else
                {
                    RamenLabelUtils.setLabelOfGlobalDialogSales(LabelBuyParamCost, tdata.PriceCoin);
                    this.SpriteCostIcon.spriteName = "kyo_coin0";
                }
            }

            // The gold total scales with the inherited BuyCount: PriceGold 120 and BuyCount 3 show
            // 360. The coin label shows the single-unit PriceCoin.
            RamenLabelUtils.setLabelOfGlobalDialogSiirePrice(buyParamPriceGold, tdata.PriceGold * BuyCount);
            RamenLabelUtils.setLabelOfGlobalDialogSiirePrice(buyParamPriceCoin, tdata.PriceCoin);

            rarerankStar.text = tdata.RareRank.ToString();

            switch (layoutMode)
            {
                //購入
                case LAYOUT_MODE.SHOP_AND_SHIIRE:
                    // Shop mode hides the dictionary panel and shows the gold or coin purchase
                    // pair.
                    panelZukan.gameObject.SetActive(false);
                    if (tdata.PriceType == 0)
                    {
                        panelBuyGold.gameObject.SetActive(true);
                        panelNeedGold.gameObject.SetActive(true);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(false);

                        RamenLabelUtils.setLabelOfGlobalDialogInputNumber(this.buyParamBuyCountGold, BuyCount);

                        // Purchase checks run in order: affordability, then the server cap
                        // max_item_shop_num (0 when the key is missing, which disables buying for
                        // any non-negative count), then the overshoot warning, then a non-positive
                        // count. Example: Gold 500, PriceGold 120 and BuyCount 5 need 600, so the
                        // button is disabled and the cap is never checked.
                        if (tdata.PriceGold * BuyCount > StatusAccessor.Status.MyStatus.Gold)
                        {
                            enableToBuy = false;
                        }
                        else
                        {
                            enableToBuy = true;
                            if (tdata.HaveCount >= StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                            {
                                enableToBuy = false;
                            }
                            else
                            {
                                enableToBuy = true;

                                // Going over the cap does not disable the button here; it only
                                // notifies messageReceiver with MAX_BUYCOUNT. With cap 99,
                                // HaveCount 95 and BuyCount 10, 105 > 99 sends the notification,
                                // and buying stays enabled unless BuyCount is 0 or less.
                                if (tdata.HaveCount + BuyCount > StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                                {
                                    messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.MAX_BUYCOUNT);
                                }

                                if (BuyCount <= 0)
                                {
                                    enableToBuy = false;
                                }
                            }
                        }

                        buttonBuyGold.GetComponent<SGButton>().isEnabled = enableToBuy;
                    }
                    else
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(true);
                        panelNeedCoin.gameObject.SetActive(true);
                        panelPresent.gameObject.SetActive(false);

                        RamenLabelUtils.setLabelOfGlobalDialogInputNumber(this.buyparamBuyCountCoin, tdata.PriceGold);

                        // Coin purchase is blocked outright when the single-unit coin price
                        // exceeds the player's coins; otherwise refreshBuyCountCoin sets the
                        // button state.
                        if (tdata.PriceCoin > StatusAccessor.Status.MyStatus.Coin)
                        {
                            this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = false;
                        }
                        else
                        {
                            refreshBuyCountCoin();
                        }
                    }
                    break;
                //マイ食材
                case LAYOUT_MODE.INVENTORY:
                    // Inventory mode shows only the present panel whatever the PriceType; both
                    // branches below set the same panel states.
                    panelZukan.gameObject.SetActive(false);
                    panelObjectLevelLock1.SetActive(false);
                    panelObjectLevelLock2.SetActive(false);
                    if (tdata.PriceType == 0)
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(true);
                    }
                    else
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(true);
                    }

                    // Clamps the shared send count kept on RamenInventoryRoot into the range
                    // 0..HaveCount and writes it back, so a count left over from another item
                    // cannot exceed what this one holds. Example: sendNum 10 with HaveCount 4
                    // becomes 4, and a negative value becomes 0.
                    int __fixdCount = RamenInventoryRoot.instance.sendNum;
                    if (tdata.HaveCount <= __fixdCount)
                    {
                        __fixdCount = tdata.HaveCount;
                    }
                    if (0 > __fixdCount)
                    {
                        __fixdCount = 0;
                    }
                    RamenInventoryRoot.instance.sendNum = __fixdCount;

                    RamenLabelUtils.setLabelOfGlobalDialogInputNumber(this.labelPresentCount, RamenInventoryRoot.instance.sendNum);

                    // Toppings keep both sell buttons visible and enable them by IsSale;
                    // refreshPresentCountRemain below can disable them again.
                    buttonAllSell.GetComponent<SGButton>().isEnabled = tdata.IsSale;
                    buttonSell.GetComponent<SGButton>().isEnabled = tdata.IsSale;
                    // Called after the sell buttons are set, because its zero-count case overrides
                    // them.
                    refreshPresentCountRemain(tdata.PresentLevel, tdata.HaveCount, tdata.PresentFlag);
                    break;
                //図鑑
                case LAYOUT_MODE.ZUKAN:
                    if (tdata.PriceType == 0)
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(false);
                    }
                    else
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(false);
                    }
                    // Dictionary mode hides every purchase and present panel and shows only the
                    // dictionary number.
                    panelZukan.gameObject.SetActive(true);

                    RamenLabelUtils.setLabelOfGlobalDialogZukanNumber(labelZukanNumber, tdata.DictNo);
                    break;
            }

            // The thumbnail is requested only while nothing is attached under
            // thumbnailAttachTarget, so once a child exists, later calls of LayoutDialog skip the
            // load.
            if (thumbnailAttachTarget.transform.childCount == 0)
            {
                TextureLoader.LoadTexture(thumbnailAttachTarget, tdata.IconURL, OnAssetLoaded);
            }
        }
        else if (ndata != null)
        {
            // The noodle branch follows the topping branch step for step, except for the inventory
            // differences noted below.
            itemTypeIcon.dispIcon("2", ndata.ItemSubCategory);
            RamenLabelUtils.setLabelOfItemNameGlobalDialog1lines(labelItemName, ndata.ItemName, 24);
            RamenLabelUtils.setLabelOfDescriptopnInGlobalDialog(labelItemDescription, ndata.Description);
            RamenLabelUtils.setLabelOfGlobalDialogHaveCount(labelItemHaveCount, ndata.HaveCount);
            RamenLabelUtils.setLabelOfGlobalDialogUmasaPoint(labelUmasaPoint, ndata.Umasa);

            RamenLabelUtils.setLabelOfGlobalDialogSales(LabelBuyParamSales, ndata.SellPrice);

            if (!ndata.ShopFlag)
            {
                this.SpriteCostIcon.enabled = false;
                this.LabelBuyParamCost.text = "---";
            }
            else
            {
                if (ndata.PriceType == 0)
                {
                    this.SpriteCostIcon.spriteName = "kyo_coin1";
                    RamenLabelUtils.setLabelOfGlobalDialogSales(LabelBuyParamCost, ndata.PriceGold);
                }
                else
                {
                    RamenLabelUtils.setLabelOfGlobalDialogSales(LabelBuyParamCost, ndata.PriceCoin);
                    this.SpriteCostIcon.spriteName = "kyo_coin0";
                }
            }

            RamenLabelUtils.setLabelOfGlobalDialogSiirePrice(buyParamPriceGold, ndata.PriceGold * BuyCount);
            RamenLabelUtils.setLabelOfGlobalDialogSiirePrice(buyParamPriceCoin, ndata.PriceCoin);
            rarerankStar.text = ndata.RareRank.ToString();

            switch (layoutMode)
            {
                //購入
                case LAYOUT_MODE.SHOP_AND_SHIIRE:
                    panelZukan.enabled = false;
                    if (ndata.PriceType == 0)
                    {
                        this.panelBuyGold.gameObject.SetActive(true);
                        this.panelNeedGold.gameObject.SetActive(true);
                        this.panelBuyCoin.gameObject.SetActive(false);
                        this.panelNeedCoin.gameObject.SetActive(false);
                        this.panelPresent.gameObject.SetActive(false);

                        RamenLabelUtils.setLabelOfGlobalDialogInputNumber(this.buyParamBuyCountGold, BuyCount);

                        // Same affordability, cap, warning and non-positive-count sequence as the
                        // topping shop path.
                        if (ndata.PriceGold * BuyCount > StatusAccessor.Status.MyStatus.Gold)
                        {
                            enableToBuy = false;
                        }
                        else
                        {
                            enableToBuy = true;
                            if (ndata.HaveCount >= StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                            {
                                enableToBuy = false;
                            }
                            else
                            {
                                enableToBuy = true;

                                if (ndata.HaveCount + BuyCount > StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                                {
                                    messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.MAX_BUYCOUNT);
                                }

                                if (BuyCount <= 0)
                                {
                                    enableToBuy = false;
                                }
                            }
                        }
                        buttonBuyGold.GetComponent<SGButton>().isEnabled = enableToBuy;
                    }
                    else
                    {
                        this.panelBuyGold.gameObject.SetActive(false);
                        this.panelNeedGold.gameObject.SetActive(false);
                        this.panelBuyCoin.gameObject.SetActive(true);
                        this.panelNeedCoin.gameObject.SetActive(true);
                        this.panelPresent.gameObject.SetActive(false);

                        RamenLabelUtils.setLabelOfGlobalDialogInputNumber(this.buyparamBuyCountCoin, ndata.PriceGold);

                        if (ndata.PriceCoin > StatusAccessor.Status.MyStatus.Coin)
                        {
                            this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = false;
                        }
                        else
                        {
                            refreshBuyCountCoin();
                        }
                    }
                    break;
                //マイ食材
                case LAYOUT_MODE.INVENTORY:
                    panelZukan.gameObject.SetActive(false);
                    panelObjectLevelLock1.SetActive(false);
                    panelObjectLevelLock2.SetActive(false);
                    if (ndata.PriceType == 0)
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(true);
                    }
                    else
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(true);
                    }

                    // Same 0..HaveCount clamp of the shared send count as in the topping branch.
                    int __fixd = RamenInventoryRoot.instance.sendNum;
                    if (ndata.HaveCount <= __fixd)
                    {
                        __fixd = ndata.HaveCount;
                    }
                    if (0 > __fixd)
                    {
                        __fixd = 0;
                    }
                    RamenInventoryRoot.instance.sendNum = __fixd;

                    RamenLabelUtils.setLabelOfGlobalDialogInputNumber(this.labelPresentCount, RamenInventoryRoot.instance.sendNum);

                    // Unlike toppings, noodles hide both sell buttons instead of enabling them by
                    // IsSale.
                    buttonSell.SetActive(false);
                    buttonAllSell.SetActive(false);

                    // In noodle inventory mode the base's y scale is overwritten with a fixed 775,
                    // replacing the relative height set at the top of this method.
                    dialogbase.transform.localScale = new Vector3(dialogbase.transform.localScale.x, 775, dialogbase.transform.localScale.z);

                    refreshPresentCountRemain(ndata.PresentLevel, ndata.HaveCount, ndata.PresentFlag);
                    break;
                //図鑑
                case LAYOUT_MODE.ZUKAN:
                    if (ndata.PriceType == 0)
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(false);
                    }
                    else
                    {
                        panelBuyGold.gameObject.SetActive(false);
                        panelNeedGold.gameObject.SetActive(false);
                        panelBuyCoin.gameObject.SetActive(false);
                        panelNeedCoin.gameObject.SetActive(false);
                        panelPresent.gameObject.SetActive(false);
                    }

                    panelZukan.gameObject.SetActive(true);
                    RamenLabelUtils.setLabelOfGlobalDialogZukanNumber(labelZukanNumber, ndata.DictNo);
                    break;
            }
            if (thumbnailAttachTarget.transform.childCount == 0)
            {
                TextureLoader.LoadTexture(thumbnailAttachTarget, ndata.IconURL, OnAssetLoaded);
            }
        }
        else
        {
            // With no item, all purchase, present and dictionary panels are hidden, and the method
            // returns before shiftDialogBase runs.
            this.panelZukan.gameObject.SetActive(false);
            this.panelBuyGold.gameObject.SetActive(false);
            this.panelNeedGold.gameObject.SetActive(false);
            this.panelBuyCoin.gameObject.SetActive(false);
            this.panelNeedCoin.gameObject.SetActive(false);
            this.panelPresent.gameObject.SetActive(false);
            return;
        }

        // Runs last, after every panel's active state and the base height are final.
        shiftDialogBase();
    }

    // コイン購入時の枚数
    public void refreshBuyCountCoin()
    {
        // Called from LayoutDialog once the player can afford the coin price; it sets only the
        // coin buy button, using the server cap max_item_shop_num (0 when absent), and does
        // nothing when both items are null.
        if (tdata != null)
        {
            if (tdata.HaveCount + tdata.PriceGold >= StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
            {
                this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = false;
            }
            else
            {
                this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = true;
            }
        }
        else if (ndata != null)
        {
            if (ndata.HaveCount + ndata.PriceGold >= StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
            {
                this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = false;
            }
            else
            {
                this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Rewrites the gold total as plain text from PriceGold times BuyCount, without the formatting
    /// helper LayoutDialog uses; with no item it shows 0.
    /// </summary>
    public void refreshPriceGold()
    {
        long val2 = 0;
        if (tdata != null)
        {
            val2 = tdata.PriceGold * BuyCount;
        }
        else if (ndata != null)
        {
            val2 = ndata.PriceGold * BuyCount;
        }
        buyParamPriceGold.text = val2.ToString();
    }

    /// <summary>
    /// Re-evaluates the buy buttons and the owned-count label after the owned count changes. It
    /// uses the same gold checks as LayoutDialog, except that BuyCount &lt;= 0 is tested only when
    /// the total stays within the cap. It toggles no panels, so it relies on LayoutDialog having
    /// shown the right ones.
    /// </summary>
    public void refreshHaveCount()
    {
        bool enableToBuy = true;

        if (tdata != null)
        {
            RamenLabelUtils.setLabelOfGlobalDialogHaveCount(labelItemHaveCount, tdata.HaveCount);
            if (tdata.PriceType == 0)
            {
                if (tdata.PriceGold * BuyCount > StatusAccessor.Status.MyStatus.Gold)
                {
                    enableToBuy = false;
                }
                else
                {
                    enableToBuy = true;
                    if (tdata.HaveCount >= StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                    {
                        enableToBuy = false;
                    }
                    else
                    {
                        enableToBuy = true;

                        if (tdata.HaveCount + BuyCount > StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                        {
                            messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.MAX_BUYCOUNT);
                        }
                        else if (BuyCount <= 0)
                        {
                            enableToBuy = false;
                        }
                    }
                }

                buttonBuyGold.GetComponent<SGButton>().isEnabled = enableToBuy;
            }
            else
            {
                // Coin path: the coin price check comes first, then the same cap check that
                // refreshBuyCountCoin makes.
                if (tdata.PriceCoin > StatusAccessor.Status.MyStatus.Coin)
                {
                    this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = false;
                }
                else
                {
                    this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = true;
                    if (tdata.HaveCount + tdata.PriceGold >= StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                    {
                        this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = false;
                    }
                    else
                    {
                        this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = true;
                    }
                }
            }
        }
        else if (ndata != null)
        {
            RamenLabelUtils.setLabelOfGlobalDialogHaveCount(labelItemHaveCount, ndata.HaveCount);
            if (ndata.PriceType == 0)
            {
                if (ndata.PriceGold * BuyCount > StatusAccessor.Status.MyStatus.Gold)
                {
                    enableToBuy = false;
                }
                else
                {
                    enableToBuy = true;
                    if (ndata.HaveCount >= StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                    {
                        enableToBuy = false;
                    }
                    else
                    {
                        enableToBuy = true;

                        if (ndata.HaveCount + BuyCount > StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                        {
                            messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.MAX_BUYCOUNT);
                        }
                        else if (BuyCount <= 0)
                        {
                            enableToBuy = false;
                        }
                    }
                }

                buttonBuyGold.GetComponent<SGButton>().isEnabled = enableToBuy;
            }
            else
            {
                if (ndata.PriceCoin > StatusAccessor.Status.MyStatus.Coin)
                {
                    this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = false;
                }
                else
                {
                    this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = true;
                    if (ndata.HaveCount + ndata.PriceGold >= StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0))
                    {
                        this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = false;
                    }
                    else
                    {
                        this.buttonBuyCoin.GetComponent<SGButton>().isEnabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the present buttons and level-lock panels by priority: not presentable, level too low,
    /// none held, no friends, then everything else; only the first matching case applies.
    /// </summary>
    public void refreshPresentCountRemain(int presentlevel = 0, int havecount = 0, bool presentable = true, bool isSale = false)
    {
        // The remaining-sends label is refreshed first, whichever case follows.
        RamenLabelUtils.setLabelOfGlobalDialogPresentSendRemain(labelcanSendCount, StatusAccessor.Status.MyStatus.SendNum);

        if (!presentable)	// プレゼント不可
        {
            this.panelObjectLevelLock1.SetActive(false);
            this.labelLevelLock1.text = string.Empty;
            this.panelObjectLevelLock2.SetActive(false);
            this.labelLevelLock2.text = string.Empty;
            buttonPresentToUser.GetComponent<SGButton>().isEnabled = false;
            buttonPresentDarekani.GetComponent<SGButton>().isEnabled = false;
        }
        else if (presentlevel > StatusAccessor.Status.MyStatus.Level)	// 所持レベルによるプレゼント不可
        {
            // The required level is shown on both lock panels; for example, presentlevel 15 with
            // player Level 10 shows 15 and disables both present buttons.
            this.panelObjectLevelLock1.SetActive(true);
            this.labelLevelLock1.text = presentlevel.ToString();
            this.panelObjectLevelLock2.SetActive(true);
            this.labelLevelLock2.text = presentlevel.ToString();
            buttonPresentToUser.GetComponent<SGButton>().isEnabled = false;
            buttonPresentDarekani.GetComponent<SGButton>().isEnabled = false;
        }
        else if (havecount <= 0)	// 個数によるプレゼント不可
        {
            this.panelObjectLevelLock1.SetActive(false);
            this.labelLevelLock1.text = string.Empty;
            this.panelObjectLevelLock2.SetActive(false);
            this.labelLevelLock2.text = string.Empty;
            buttonPresentToUser.GetComponent<SGButton>().isEnabled = false;
            buttonPresentDarekani.GetComponent<SGButton>().isEnabled = false;

            // Only this case also disables the sell buttons, because nothing is held to sell.
            buttonAllSell.GetComponent<SGButton>().isEnabled = false;
            buttonSell.GetComponent<SGButton>().isEnabled = false;
        }
        else if (StatusAccessor.Status.MyStatus.FriendList.Count == 0)
        {
            this.panelObjectLevelLock1.SetActive(false);
            this.labelLevelLock1.text = string.Empty;
            this.panelObjectLevelLock2.SetActive(false);
            this.labelLevelLock2.text = string.Empty;
            // With an empty friend list only the direct-to-user button is disabled; the other
            // present button stays usable while SendNum is above 0.
            buttonPresentToUser.GetComponent<SGButton>().isEnabled = false;
            bool isPossibleSendPresent = StatusAccessor.Status.MyStatus.SendNum <= 0 ? false : true;
            buttonPresentDarekani.GetComponent<SGButton>().isEnabled = isPossibleSendPresent;
        }
        else	// それ以外のパターン
        {
            this.panelObjectLevelLock1.SetActive(false);
            this.labelLevelLock1.text = string.Empty;
            this.panelObjectLevelLock2.SetActive(false);
            this.labelLevelLock2.text = string.Empty;
            // Both present buttons are available, the second still gated on a positive SendNum.
            buttonPresentToUser.GetComponent<SGButton>().isEnabled = true;
            bool isPossibleSendPresent = StatusAccessor.Status.MyStatus.SendNum <= 0 ? false : true;
            buttonPresentDarekani.GetComponent<SGButton>().isEnabled = isPossibleSendPresent;
        }
    }

    public void dispPresentCount(int n)
    {
        // Writes the raw number, unlike LayoutDialog, which uses the input-number formatter for
        // this label.
        labelPresentCount.text = n.ToString();
    }
    public void dispGoldBuyCount(long n)
    {
        // Narrowing cast: in the default unchecked context, a long outside int range wraps when it
        // is stored in BuyCount.
        BuyCount = (int)n;
        buyParamBuyCountGold.text = n.ToString();
        refreshPriceGold();
        // Only a positive count enables the gold buy button here; affordability and the cap are
        // checked by refreshHaveCount and LayoutDialog, not in this method.
        bool enableToBuy = true;
        if (n <= 0)
        {
            enableToBuy = false;
        }
        buttonBuyGold.GetComponent<SGButton>().isEnabled = enableToBuy;
    }

    public void OnAssetLoaded(bool success, UnityEngine.Object obj)
    {
        if (!success)
        {
            return;
        }
    }

    public override void DialogButtonClicked(GlobalDialogButton.ButtonType type)
    {
        switch (type)
        {
            case GlobalDialogButton.ButtonType.INPUT_SEND_AMOUNT:
            {

                // Server-provided present unit, 100 when the key is missing; here it only fills
                // %PRESENTLOT% in the prompt and does not round the entered value.
                int __lot = StatusAccessor.Status.ServerStatus.GetInt("present_unit", 100);
                // string __text, int __default, OnNumber callback
                InputDialog.Show(messagePresentNumString.Replace("%PRESENTLOT%", __lot.ToString()),
                                 RamenInventoryRoot.instance.sendNum,
                                 (kosuu) =>
                                 {
                                        // Negative input is raised to 0 before RamenInventoryRoot
                                        // checks it; the input dialog starts from the current
                                        // shared sendNum.
                                        if (kosuu < 0) { kosuu = 0; }
                                        RamenInventoryRoot.instance.challengeInputSendNum(kosuu);
                                 });
                break;
            }
            case GlobalDialogButton.ButtonType.CLOSE:
            {
                // The close result carries result = OK for whatever receives the Hide call through
                // DialogManager.
                Hashtable __result = new Hashtable();
                __result.Add("result", "OK");
                DialogManager.Instance.Hide(this, __result);
                break;
            }
            default:
            {
                // Every other button type is passed on to the inherited messageReceiver along with
                // this dialog's GameObject.
                messageReceiver.GlobalDialogButtonClicked(gameObject, type);
                break;
            }
        }
    }

    public void dispNewIcon(bool disp = false)
    {
        if(null == this.NewIconObject)
        {
            return;
        }
        this.NewIconObject.SetActive(disp);
    }

    public void showUpArrowForShiire()
    {
        // Rewinding before Play restarts the legacy Animation from its first frame, even when it
        // is already playing.
        this.ShiireArrowObject.animation.Rewind();
        this.ShiireArrowObject.animation.Play();
    }
}
