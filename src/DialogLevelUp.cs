/*
 * Builds and shows the level-up dialog with three horizontal strips of newly unlocked things:
 * ingredients, shops and other features. The parameterless Show works out the unlocks from
 * MyStatus by comparing Level with LastLevel against slot deltas, server level thresholds and
 * master item limits, and also reports the level to Tapjoy. It then passes the three lists to the
 * list-taking Show. That overload queues the dialog with a ribbon and a voice-on-shown callback.
 * Next it sizes each strip's collider and places one ViewItemLevelupItem per entry through
 * AddItem. OnPressButton signals the tutorial and hides the dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(BaseDialog))]
public class DialogLevelUp : MonoBehaviour
{
    /// <summary>
    /// One entry in a strip: display name, icon URL, and an attribute value that is −1 except for
    /// part-time worker entries.
    /// </summary>
    public class ITEM_LEVELUP
    {
        public ITEM_LEVELUP (string iItemName, string iIconURL, int iAttribute)
        {
            ItemName  = iItemName;
            IconURL   = iIconURL;
            Attribute = iAttribute;
        }
        public string ItemName { get; set; }
        public string IconURL { get; set; }
        public int Attribute{ get; set; }
    }
    
    /// <summary>
    /// Display names for the non-item unlocks, paired with the ETC_TYPE_ values passed to
    /// URLs.GetLevelUpIconURL to pick their icons.
    /// </summary>
    public const string ETC_UNLOCKNAME_RAMEN     = "ラーメンスロット+1";
    public const string ETC_UNLOCKNAME_SOUP      = "スープスロット+1";
    public const string ETC_UNLOCKNAME_TOPPING   = "具材の置ける場所+1";
    public const string ETC_UNLOCKNAME_TRAINING  = "全国修行";
    public const string ETC_UNLOCKNAME_BOSS      = "スペシャルゲスト";
    public const string ETC_UNLOCKNAME_DELIVERY  = "出前";

    public const int ETC_TYPE_SOUP       = 0;
    public const int ETC_TYPE_RAMEN      = 1;
    public const int ETC_TYPE_TOPPING    = 2;
    public const int ETC_TYPE_TRAINING   = 3;
    public const int ETC_TYPE_BOSS       = 4;
    public const int ETC_TYPE_DELIVERY   = 5;
    
    public UILabel label;

    /// <summary>
    /// Horizontal spacing between entries in a strip, used for both item placement and collider
    /// width.
    /// </summary>
    private const float ITEM_OFFSET_X    = 150;

    /// <summary>
    /// Lists must be non-null, since their Count is read for logging and sizing. The list order
    /// fixes the left-to-right order of the icons.
    /// </summary>
    public static GameObject Show(string message,
                                  List<ITEM_LEVELUP> unlockGuzai,
                                  List<ITEM_LEVELUP> unlockShop,
                                  List<ITEM_LEVELUP> unlockEtc,
                                  DialogManager.DialogManagerDelegate onHidden = null)
    {

        NetLog.Log.d( "DialogLevelUp.Show ", StatusAccessor.Status.MyStatus.Level, StatusAccessor.Status.MyStatus.LastLevel, unlockGuzai.Count, unlockShop.Count, unlockEtc.Count);
        GameObject go = Instantiate(Resources.Load("Dialogs/DialogLevelUp")) as GameObject;
        if (go != null)
        {
            DialogLevelUp modelCpt = go.GetComponent<DialogLevelUp>();
            go.GetComponent<BaseDialog>().hasRibbon = true;
            modelCpt.label.text = message;

            // The voice callback is set before Show, so it is in place however soon the dialog
            // appears.
            go.GetComponent<BaseDialog>().OnShownDialog = PlayVoice;
            // Priority 0 with no isFront, so if another dialog is already queued, this one waits,
            // inactive, until the earlier ones are hidden.
            DialogManager.Instance.Show(null, go, onHidden, 0);

            GameObject guzaiRoot = go.transform.FindChild("Panel_GuzaiList/Attach_Items").gameObject;
            
            // The placeholder child is turned off whether or not the list is empty.
            go.transform.FindChild("Nothing1").gameObject.SetActive(false);

            // The collider grows by two offsets per entry. Example: 3 entries give 600 + 150 × 3 ×
            // 2 = 1500 wide.
            guzaiRoot.GetComponent<BoxCollider>().size = new Vector3(600 + ITEM_OFFSET_X * unlockGuzai.Count * 2, 200, 1);

            for (int n = 0; n < unlockGuzai.Count; n++)
            {
                AddItem(n, guzaiRoot, unlockGuzai[n].ItemName, unlockGuzai[n].IconURL, -1);
            }
            
            GameObject shopRoot  = go.transform.FindChild("Panel_ShopList/Attach_Items").gameObject;
            
            go.transform.FindChild("Nothing2").gameObject.SetActive(false);

            shopRoot.GetComponent<BoxCollider>().size = new Vector3(600 + ITEM_OFFSET_X * unlockShop.Count * 2, 200, 1);

            for (int n = 0; n < unlockShop.Count; n++)
            {
                AddItem(n, shopRoot, unlockShop[n].ItemName, unlockShop[n].IconURL, -1);
            }
            
            GameObject etcRoot   = go.transform.FindChild("Panel_EtcList/Attach_Items").gameObject;

            go.transform.FindChild("Nothing3").gameObject.SetActive(false);
            etcRoot.GetComponent<BoxCollider>().size = new Vector3(600 + ITEM_OFFSET_X * unlockEtc.Count * 2, 200, 1);

            for (int n = 0; n < unlockEtc.Count; n++)
            {
                AddItem(n, etcRoot, unlockEtc[n].ItemName, unlockEtc[n].IconURL, -1);
            }
        }
        return go;
    }

    /// <summary>
    /// Shown-dialog callback that plays the LEVEL_UP voice clip.
    /// </summary>
    private static void PlayVoice()
    {
        Loader.Instance.voiceLoader.Play( "LEVEL_UP" );
    }
    
    private static void AddItem(
        int index, 
        GameObject iTarget,
        string     iItemName,
        string     iIconURL,
        int        iAttribute
        )
    {
        // Entries start at x = −220 and step right by ITEM_OFFSET_X. Example: index 2 sits at −220
        // + 300 = 80.
        float x = -220 + (index * ITEM_OFFSET_X);
        float y = 0;
        ViewItemLevelupItem.Show(iTarget, x, y, iItemName, iIconURL, iAttribute);
    }
    
    /// <summary>
    /// Computes every unlock gained between LastLevel and Level and then delegates to the
    /// list-taking Show. The same "crossed the threshold" test is used throughout: Level ≥ limit
    /// and LastLevel &lt; limit. Example: LastLevel 4 and Level 6 include a limit of 5 or 6, but
    /// not 4, since that was already reached.
    /// </summary>
    public static GameObject Show(DialogManager.DialogManagerDelegate onHidden = null)
    {
        NetLog.Log.d( "DialogLevelUp.Show " );
        MyStatus myStatus = StatusAccessor.Status.MyStatus;
        
        APIOperationCheckSlot.SlotProp prop;
        
        var message = "レベルが" + myStatus.Level + "になったよ";

        // Reports the new level to the Tapjoy SDK before any unlock is computed.
        TapjoyUnity.Tapjoy.SetUserLevel((int)myStatus.Level);
        
        ITEM_LEVELUP levelupItem;

        var EtcList = new List<ITEM_LEVELUP>();

        // スロット開放
        for (var i = 0; i < APIOperationCheckSlot.SlotTypeCount; i++)
        {
            prop = APIOperationCheckSlot.SlotProps[i];
            // Each slot prop adds one entry per unit of SlotDelta. Type 1 maps to the ramen-slot
            // name, 2 to soup and 3 to topping; other types add nothing. Example: SlotDelta 2 on
            // type 3 adds two topping entries.
            if (prop.SlotType == 1)
            {
                for (var j = 0; j < prop.SlotDelta; j++)
                {
                    levelupItem = new ITEM_LEVELUP(ETC_UNLOCKNAME_RAMEN, URLs.GetLevelUpIconURL(ETC_TYPE_RAMEN), -1);
                    EtcList.Add(levelupItem);
                }
            }
            else if (prop.SlotType == 2)
            {
                for (var j = 0; j < prop.SlotDelta; j++)
                {
                    levelupItem = new ITEM_LEVELUP(ETC_UNLOCKNAME_SOUP, URLs.GetLevelUpIconURL(ETC_TYPE_SOUP), -1);
                    EtcList.Add(levelupItem);
                }
            }
            else if (prop.SlotType == 3)
            {
                for (var j = 0; j < prop.SlotDelta; j++)
                {
                    levelupItem = new ITEM_LEVELUP(ETC_UNLOCKNAME_TOPPING, URLs.GetLevelUpIconURL(ETC_TYPE_TOPPING), -1);
                    EtcList.Add(levelupItem);
                }
            }
        }
        
        // 全国修行解放
        var nSyugyoMinLevel = StatusAccessor.Status.ServerStatus.GetInt( "syugyo_min_level" , 100);
        if (myStatus.Level >= nSyugyoMinLevel && myStatus.LastLevel < nSyugyoMinLevel)
        {
            levelupItem = new ITEM_LEVELUP(ETC_UNLOCKNAME_TRAINING, URLs.GetLevelUpIconURL(ETC_TYPE_TRAINING), -1);
            EtcList.Add(levelupItem);
        }
        
        // スペシャルゲスト解放
        var nRbPlayableLevel = StatusAccessor.Status.ServerStatus.GetInt( "rb_playable_level" , 0);
        if (myStatus.Level >= nRbPlayableLevel && myStatus.LastLevel < nRbPlayableLevel)
        {
            levelupItem = new ITEM_LEVELUP(ETC_UNLOCKNAME_BOSS, URLs.GetLevelUpIconURL(ETC_TYPE_BOSS), -1);
            EtcList.Add(levelupItem);
        }
        
        // 出前
        var nDeliveryPlayableLevel = StatusAccessor.Status.ServerStatus.GetInt( "delivery_playable_level" , 0);
        if (myStatus.Level >= nDeliveryPlayableLevel && myStatus.LastLevel < nDeliveryPlayableLevel)
        {
            levelupItem = new ITEM_LEVELUP(ETC_UNLOCKNAME_DELIVERY, URLs.GetLevelUpIconURL(ETC_TYPE_DELIVERY), -1);
            EtcList.Add(levelupItem);
        }

        var GuzaiList = new List<ITEM_LEVELUP>();

        // スープ
        for (var i = 0; i < ItemCategory.SOUPRECIPETYPES.Length;i++)
        {
            // Each master item category is scanned by its type list. An item is listed only if it
            // is in the shop, its LimitLevel was crossed in this level-up, and its PublishDate is
            // not later than APIBase.LastReceivedTime.
            var items = StatusAccessor.Status.Master.GetItems<ItemSoupRecipe>( "1", ItemCategory.SOUPRECIPETYPES[i] );
            for (var j = 0; j < items.Count; j++)
            {
                if (items[j].ShopFlag && myStatus.Level >= items[j].LimitLevel && myStatus.LastLevel < items[j].LimitLevel && APIBase.LastReceivedTime >= items[j].PublishDate)
                {
                    GuzaiList.Add(new ITEM_LEVELUP(items[j].ItemName, items[j].IconURL, -1));
                }
            }
        }

        // ラーメン
        for (var i = 0; i < ItemCategory.NOODLETYPES.Length; i++)
        {
            var items = StatusAccessor.Status.Master.GetItems<ItemNoodle>( "2", ItemCategory.NOODLETYPES[i] );
            for (var j = 0; j < items.Count; j++)
            {
                if (items[j].ShopFlag && myStatus.Level >= items[j].LimitLevel && myStatus.LastLevel < items[j].LimitLevel && APIBase.LastReceivedTime >= items[j].PublishDate)
                {
                    GuzaiList.Add(new ITEM_LEVELUP(items[j].ItemName, items[j].IconURL, -1));
                }
            }
        }

        // 具材
        for (var i = 0; i < ItemCategory.GUZAITYPES.Length; i++)
        {
            var items = StatusAccessor.Status.Master.GetItems<ItemTopping>( "4", ItemCategory.GUZAITYPES[i] );
            for (var j = 0; j < items.Count; j++)
            {
                if (items[j].ShopFlag && myStatus.Level >= items[j].LimitLevel && myStatus.LastLevel < items[j].LimitLevel && APIBase.LastReceivedTime >= items[j].PublishDate)
                {
                    GuzaiList.Add(new ITEM_LEVELUP(items[j].ItemName, items[j].IconURL, -1));
                }
            }
        }
        
        // アルバイト
        for (var i = 0; i < ItemCategory.PARTTIMEWORKERTYPES.Length; i++)
        {
            var items = StatusAccessor.Status.Master.GetItems<ItemLabor>( "6", ItemCategory.PARTTIMEWORKERTYPES[i] );
            for (var j = 0; j < items.Count; j++)
            {
                if (items[j].ShopFlag && myStatus.Level >= items[j].LimitLevel && myStatus.LastLevel < items[j].LimitLevel && APIBase.LastReceivedTime >= items[j].PublishDate)
                {
                    // Part-time workers are the only entries that carry their real Attribute into
                    // ITEM_LEVELUP.
                    GuzaiList.Add(new ITEM_LEVELUP(items[j].ItemName, items[j].IconURL, items[j].Attribute));
                }
            }
        }
        
        
        // ショップで解放
        var ShopList    = new List<ITEM_LEVELUP>();
        var shopTypeList = StatusAccessor.Status.Master.ShopTemplateList;
        for (var i = 0; i < shopTypeList.Count; i++)
        {
            // Shop templates use the same shop-flag, level-crossing and publish-date test as the
            // items above.
            if (shopTypeList[i].ShopFlag && myStatus.Level >= shopTypeList[i].LimitLevel && myStatus.LastLevel < shopTypeList[i].LimitLevel && APIBase.LastReceivedTime >= shopTypeList[i].PublishDate)
            {
                ShopList.Add(new ITEM_LEVELUP(shopTypeList[i].ItemName, shopTypeList[i].IconURL, -1));
            }
        }

        return Show(message, GuzaiList, ShopList, EtcList, onHidden);
    }
    
    //--------------------------------------------------
    // events
    //--------------------------------------------------
    public void OnPressButton(System.Object value)
    {
        // The tutorial is notified before the dialog is hidden.
        V2Tutorial.Act("action_closescene_presentbox");
        DialogManager.Instance.Hide(this);
    }
}
