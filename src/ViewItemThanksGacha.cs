/*
 * One entry in the thanks gacha list, created by ThanksGacha for each gacha returned by the list
 * request. initialize parents the entry under the attach object, stacks it by index, fills in
 * icon, name, description and price, and points the play button's message at this object.
 * OnClickPlayButton then passes the stored gacha to the callback that ThanksGacha supplied.
 */
using System;

using UnityEngine;

/**
 * ガチャアイテムViewクラス.
 */
public class ViewItemThanksGacha : MonoBehaviour
{
    private const Int32 GACHAITEM_OFFSET_Y = -210;
    public delegate void OnClickedGachaButton (ItemGacha2 iItemGacha2);

    private Int32 posIndex;
    private OnClickedGachaButton onClickedGachaButton;
    
    private ItemGacha2 itemGacha;
    
    private void Start ()
    {
    } // Start()
    
    private void Update ()
    {
    } // Update()
    
    public void initialize (ItemGacha2 iItemGacha2,
        Int32 iPosIndex,
        GameObject iTarget,
        OnClickedGachaButton iOnClickedGachaButton
    )
    {
        this.onClickedGachaButton = iOnClickedGachaButton;
        
        this.posIndex = iPosIndex;
        this.itemGacha = iItemGacha2;

        this.transform.parent = iTarget.transform;
        // Entries stack downward 210 units apart, so index 2 sits at y = -420.
        this.transform.localPosition = new Vector3 (0, iPosIndex * GACHAITEM_OFFSET_Y, 0);
        this.transform.localScale = Vector3.one;
        
        int price = iItemGacha2.getProperPrice(4);
        
        GameObject objtarget = SGUtils.FindRecursive (gameObject, "thumbnailAttachTarget");
        TextureLoader.LoadTexture (objtarget, iItemGacha2.IconURL, null);
        
        UILabel objLabelGachaName = this.transform.Find ("Label_GachaName").gameObject.GetComponent<UILabel> ();
        objLabelGachaName.text = SGUtils.GetTrimmingText (iItemGacha2.ItemName, 32);
        
        UILabel objLabelGachaDescription = this.transform.Find ("Label_GachaDescription").gameObject.GetComponent<UILabel> ();
        // After trimming, each escaped two-character \n sequence in the description becomes a real
        // line break.
        objLabelGachaDescription.text = SGUtils.GetTrimmingText (iItemGacha2.Description, 36).Replace ("\\n", "\n");
        
        UILabel objLabelPrice = this.transform.Find ("Label_Price").gameObject.GetComponent<UILabel> ();
        objLabelPrice.text = price + " 満腹pt";

        UIButton objButtonPlay = this.transform.Find ("Button_Play").gameObject.GetComponent<UIButton> ();
        
        // The button's UIButtonMessage is aimed at this entry, so its message is handled here
        // rather than on the button object.
        objButtonPlay.gameObject.GetComponent<UIButtonMessage> ().target = this.gameObject;

    }

    public void OnClickPlayButton ()
    {
        int price = StatusAccessor.Status.ServerStatus.GetInt ("bottle_gacha_price", 0);
        
        onClickedGachaButton.Invoke (this.itemGacha);
        
    } // OnClickPlayButton()
    

} // class ViewItemThanksGacha
