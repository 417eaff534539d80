/*
 * Builds a part-timer detail dialog from pdata when it starts: rarity, attribute sprite, name,
 * description, two ability values, a list of skill entries and a posed avatar, then recentres the
 * dialog. Ability values and skill texts come from the master data under StatusAccessor.Status,
 * and the buy buttons depend on the player's Gold or Coin and on whether the item is already held.
 * CLOSE hides the dialog itself while other button types go to messageReceiver. layoutMode is
 * never read here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GlobalDialogDetailPartTimer : GlobalDialogBase {

    public const string BUTTON_CLOSE = "close";
    public const string BUTTON_BUY_GOLD = "buyGold";
    public const string BUTTON_BUY_COIN = "buyCoin";

    /// <summary>
    /// 名前表示
    /// </summary>
    public UILabel labelItemName;

    /// <summary>
    /// 説明
    /// </summary>
    public UILabel labelItemDescription;

    /// <summary>
    /// 腕力ポイント（スロットでの移動数)
    /// </summary>
    public UILabel labelNouryokuPoint;
    public UILabel labelMotenashiPoint;

    public List<UILabel> skillLabels;

    public GameObject skillUnit;

    /// <summary>
    /// アイテムが保持する習性リスト
    /// </summary>
    public UIPanel skillPanel;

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
    /// サムネイル表示位置
    /// </summary>
    public GameObject thumbnailAttachTarget;

    /// <summary>
    /// 表示対象のアルバイトパーツデータ
    /// </summary>
    public ItemLabor pdata;

    /// <summary>
    /// すでに所有済みか
    /// </summary>
    public bool isAlreadyHave = false;

    public bool createSkillPanel = false;

    public GameObject avatarRoot;

    /// <summary>
    /// 新着アイコン表示オブジェクト
    /// </summary>
    public GameObject NewIconObject;

    /// <summary>
    /// ★をセット
    /// </summary>
    public UILabel rarerankstar;

    public UIPanel laborZokuseiPanel;
    public UISprite zokuseiSprite;

    // Use this for initialization
    void Start () {
        LayoutDialog();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void LayoutDialog() {

        // When pdata is null nothing is filled in and only the recentring runs.
        if (pdata != null)
        {
            dispLaborRarerank(pdata.RareRank);
            dispBuyParam(pdata.PriceType);
            // The sprite name is the fixed prefix followed by the attribute's string form, so each
            // attribute value needs a sprite of exactly that name.
            string zokueipic = "kyo_attribute_l" + pdata.LaborAbility.Attribute.ToString();
            zokuseiSprite.spriteName = zokueipic;

            RamenLabelUtils.setLabelOfItemNameGlobalDialog1lines(labelItemName, pdata.ItemName,24);
            RamenLabelUtils.setLabelOfDescriptopnInGlobalDialog(labelItemDescription, pdata.Description);

            // pdata's own values are only defaults: the first master ability entry whose LaborId
            // equals the item id replaces both, and if none matches the defaults are shown.
            int motenashipoint = pdata.Motenashi;
            int serviceLevel = pdata.Performance;
            for (int i = 0; i < StatusAccessor.Status.Master.LaborAbilityList.Count; i++)
            {
                if (pdata.ItemId == StatusAccessor.Status.Master.LaborAbilityList[i].LaborId)
                {
                    motenashipoint = StatusAccessor.Status.Master.LaborAbilityList[i].Motenashi;
                    serviceLevel = StatusAccessor.Status.Master.LaborAbilityList[i].Service;
                    break;
                }
            }
            RamenLabelUtils.setLabelOfGlobalDialogVariousParams(labelNouryokuPoint, serviceLevel);
            RamenLabelUtils.setLabelOfGlobalDialogVariousParams(labelMotenashiPoint, motenashipoint);

            // The flag stops repeated LayoutDialog calls from adding a second copy of every skill
            // entry; if it is already true, for example set in the inspector, no skill units are
            // created.
            if (!createSkillPanel)
            {
                createSkillPanel = true;
                List<ItemLaborSkill> list = StatusAccessor.Status.Master.LaborSkill;
                for (int i = 0; i < pdata.Skills.Length; i++)
                {
                    // Skill ids without a master entry are skipped with no placeholder, so the
                    // panel can show fewer entries than pdata.Skills holds.
                    ItemLaborSkill skill = list.Find(iItemLaborSkill => iItemLaborSkill.ItemId == pdata.Skills[i]);
                    if (skill != null)
                    {
                        GameObject SkillUnitObj = Instantiate(skillUnit) as GameObject;
                        // Each clone is parented under skillPanel with unit scale and zero local
                        // position, and the template must have children named "Name" and
                        // "Description" that carry a UILabel.
                        SkillUnitObj.transform.parent = skillPanel.transform;
                        SkillUnitObj.transform.localScale = Vector3.one;
                        SkillUnitObj.transform.localPosition = Vector3.zero;

                        SkillUnitObj.transform.FindChild("Name").GetComponent<UILabel>().text = skill.ItemName;
                        SkillUnitObj.transform.FindChild("Description").GetComponent<UILabel>().text = skill.Description;
                    }

                }

            }


            // Unlike the skill list, a new AvatarWindow is created under avatarRoot on every call.
            GameObject avatarWindow = CreateAvatarWindow(avatarRoot);

            Root root = avatarWindow.GetComponent<Root>() as Root;
            Root param = root as Root;
            param.Sorting = true;

            // The callback poses the avatar only on success, with face "R" and a standing pose
            // toward "F"; on failure nothing is changed.
            AvatarBuilder.GetLaborAvatar(root, this.pdata.ItemId, delegate(Avatar iAvatar, bool iSuccess) {
                if (iSuccess)
                {
                    iAvatar.SetFace("R");
                    iAvatar.SetActDir("STAND", "F");
                }
            });
        }
        shiftDialogBase();
    }

    /// <summary>
    /// Makes an empty child named AvatarWindow under the given object with unit scale and zero
    /// position, and adds a Root so AvatarBuilder has a component to build into.
    /// </summary>
    public GameObject CreateAvatarWindow(GameObject path)
    {
        GameObject obj = new GameObject();

        // オブジェクトの名前を決める
        obj.name = "AvatarWindow";

        // オブジェクトを子として追加する
        obj.transform.parent = path.transform;

        // transformのスケールを等倍にする
        obj.transform.localScale = Vector3.one;

        // transformのポジションを原点にする
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);

        // このオブジェクトにRootをくっつける
        obj.AddComponent<Root>();
        return obj;
    }

    /// <summary>
    /// バイトパーツ詳細ダイアログのボタン
    /// </summary>
    /// <param name="type"></param>
    public override void DialogButtonClicked(GlobalDialogButton.ButtonType type) {

        // CLOSE closes the dialog with result "OK" and is not forwarded; every other button type
        // goes to messageReceiver.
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

    public void dispBuyParam(ItemStatus.CURRENCY_TYPE type) {

        // Each currency branch shows only its own panel and enables its button when the price is
        // at most the balance, e.g. PriceCoin 100 with 100 Coin enables it; a type that is neither
        // leaves both panels as they were.
        if ((int)type == (int)ItemStatus.CURRENCY_TYPE.GOLD)
        {
            this.buyParampanelGold.gameObject.SetActive(true);
            this.buyParampanelCoin.gameObject.SetActive(false);
            RamenLabelUtils.setLabelOfGlobalDialogBuyPrice(buyParamPriceGold, this.pdata.PriceGold);
            if (pdata.PriceGold > StatusAccessor.Status.MyStatus.Gold)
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
            RamenLabelUtils.setLabelOfGlobalDialogBuyPrice(buyParamPriceCoin, this.pdata.PriceCoin);
            if (pdata.PriceCoin > StatusAccessor.Status.MyStatus.Coin)
            {
                this.buyCoin.GetComponent<SGButton>().isEnabled = false;
            }
            else
            {
                this.buyCoin.GetComponent<SGButton>().isEnabled = true;
            }
        
        }

        // The flag is true when the item should not be bought again: either isAlreadyHave is set
        // or the player's item list holds this id with HasCount above zero.
        bool isBuyButtonEnable = false;
        if (isAlreadyHave)
        {
            isBuyButtonEnable = true;
        }
        
        UserItemLabor laborItem = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemLabor>(pdata.ItemId);
        if (laborItem != null) {
            if (laborItem.HasCount>0){
                isBuyButtonEnable = true;
            }
        }

        // This runs last, so it overrides the affordability result above and turns off both
        // buttons, including the one for the other currency.
        if (isBuyButtonEnable){
            this.buyGold.GetComponent<SGButton>().isEnabled = false;
            this.buyCoin.GetComponent<SGButton>().isEnabled = false;
        }
    }

    /// <summary>
    /// Logs the value, then clamps anything at or below zero to 0 before writing it as text, so the
    /// default -1 shows "0".
    /// </summary>
    private void dispLaborRarerank(int n = -1)
    {
        NetLog.Log.d(new object[] { "dispLaborRarerank:" + n.ToString() });
        if (n <= 0)
        {
            n = 0;
        }
        rarerankstar.text = n.ToString();
    }

    /// <summary>
    /// New表きのON/OFF
    /// </summary>
    /// <param name="disp">If set to <c>true</c> display.</param>
    public void dispNewIcon(bool disp = false)
    {
        // With no icon object assigned this does nothing; the default argument hides the icon.
        if (this.NewIconObject == null)
        {
            return;
        }
        this.NewIconObject.SetActive(disp); 
    }
}
