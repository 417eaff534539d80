/*
 * One entry in the manpuku exchange list. initialize stores the item and a click callback, places
 * the row, and fills in the icon, the trimmed name and description, and the price in manpuku
 * points. The buy button is enabled only when the selected boss's GachaPoint covers the price.
 * OnClickBuyButton passes the stored item back through the callback.
 */
using UnityEngine;


/**
 * 満腹度交換コースの1項目.
 */
public class ViewItemManpukuGacha: MonoBehaviour 
{
	public delegate void OnClickedGachaButton(ItemGacha2 iGacha);

	private ItemGacha2 ItemGacha;
	private OnClickedGachaButton onClickedGachaButton;
	

	/// <summary>
	/// Each row sits 210 units below the previous one, so posIndex 3 lands at y -630.
	/// </summary>
	private const int GACHAITEM_OFFSET_Y = -210;   // 1アイテムあたりオフセット

	// Use this for initialization
	void Start ()
	{

	}
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void initialize(ItemGacha2 iItemGacha, int iPosIndex, GameObject iTarget, OnClickedGachaButton iOnClickedGachaButton)
	{
		onClickedGachaButton = iOnClickedGachaButton;
		ItemGacha = iItemGacha;
		
		transform.parent = iTarget.transform;
		transform.localPosition = new Vector3(0, iPosIndex * GACHAITEM_OFFSET_Y , 0);
		transform.localScale = Vector3.one;
		//アイテム画像
		GameObject thumb = SGUtils.FindRecursive (this.gameObject, "Attach_Thumb");
		TextureLoader.LoadTexture (thumb, iItemGacha.IconURL);
		
		//ガチャ名前
		UILabel gachaName = transform.Find("Label_GachaName").gameObject.GetComponent<UILabel>();
		gachaName.text = SGUtils.GetTrimmingText(iItemGacha.ItemName,32);
		//説明
		UILabel descriptionLabel = transform.Find("Label_GachaDescription").gameObject.GetComponent<UILabel>();
		// Literal backslash-n sequences in the description become real line breaks.
		descriptionLabel.text = SGUtils.GetTrimmingText(iItemGacha.Description, 36).Replace("\\n", "\n");
		
		//満腹度ptでの値段
		UILabel priceLabel = transform.Find("Label_Price").gameObject.GetComponent<UILabel>();
		int price = iItemGacha.getProperPrice(5);
		priceLabel.text = price.ToString() + " 満腹pt";
		
		//購入ボタン
		UIButton buyButton = transform.Find("Btn_BuyNinniku").gameObject.GetComponent<UIButton>();
		// Clicks are sent to this row's object. With 100 GachaPoint and a price of 120 the button
		// is disabled below, while 120 points would enable it.
		buyButton.GetComponent<UIButtonMessage>().target = this.gameObject;
		//満腹度ポイント以上の値段なら押せない
		buyButton.isEnabled = StatusAccessor.Status.BossStatus.GetSelectedBoss().GachaPoint >= price;
	}

	// ボタンを押したら
	public void OnClickBuyButton()
	{
		// initialize must run first, because it sets the callback invoked here.
		onClickedGachaButton(ItemGacha);
	}
	public void OnReadyThumb(bool isSuccess,Object obj)
	{

	}

}
