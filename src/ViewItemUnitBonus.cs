/*
 * Fills one row of the bonus item list. initialize reads the name, icon URL and umasa from master
 * data and shows the umasa block only for food. It picks the speech-bubble sprite, formats the
 * bonus rate, and shows an attribute icon only for non-food items that have a labor ability.
 * Loading the icon calls OnReadyThumb, which hides the item frame.
 */
using UnityEngine;

/**
 * ボーナス対象アイテムの1項目.
 */
public class ViewItemUnitBonus: MonoBehaviour 
{
	void Start ()
	{
	}

	void Update ()
	{
	}

	public void initialize (bool iIsFood, string iItemCategory, string iItemID, int iBonusRate, bool isTower = false)
	{
		NetLog.Log.d("ViewItemUnitBonus.initialize", iIsFood, iItemCategory, iItemID, iBonusRate);
		
		string itemName = StatusAccessor.Status.Master.GetItemName(iItemCategory, iItemID, "ItemName");
		string itemIconUrl = StatusAccessor.Status.Master.GetItemIconUrl(iItemCategory, iItemID , string.Empty);
		int umasa = StatusAccessor.Status.Master.GetUmasa(iItemCategory, iItemID, -1);

		UILabel gachaName = transform.FindChild("Label_ItemName").GetComponent<UILabel>();
		gachaName.text = SGUtils.GetTrimmingText(itemName, 24);
		
		//アイテム画像
		GameObject thumb = SGUtils.FindRecursive (this.gameObject, "AttachThumb");
		TextureLoader.LoadTexture(thumb, itemIconUrl, OnReadyThumb);
	
		//旨さ
		SGUtils.FindRecursive(this.gameObject, "LabelUmasa").GetComponent<UILabel>().text = umasa.ToString();
		SGUtils.FindRecursive(this.gameObject, "LabelUmasa").SetActive(iIsFood);
		SGUtils.FindRecursive(this.gameObject, "GameObject_UmasaBase").SetActive(iIsFood);
		
		//カツオボーナス率を食べるか働くかで フキダシ画像を差し替え
		UISprite fukidasi = SGUtils.FindRecursive (this.gameObject, "GameObject_RateBase").GetComponent<UISprite>();
		if(isTower){
			fukidasi.spriteName = "spguest_fukidasi1";
		}else{
			// A tower row always uses the same bubble as food; otherwise food uses sprite 1 and
			// non-food uses sprite 0.
			fukidasi.spriteName = "spguest_fukidasi" + (iIsFood ? "1" : "0");
		}
        fukidasi.MakePixelPerfect();
        
		//ボーナス（倍率）
		string bounusRate = string.Empty;
		// Rates under 10000 show as "+rate", so 500 gives "+500". Rates over 10000 are divided by
		// 1000 and a dot is put before the last digit, so 15000 becomes 15, shown as "1.5倍!".
		// Exactly 10000 leaves the text empty, which later hides the bonus label and the bubble.
		if(iBonusRate < 10000){
			bounusRate = "+" + iBonusRate;
		}else if (iBonusRate > 10000){
			string tmp = (iBonusRate*1.0d/1000.0d).ToString ();
			bounusRate = tmp.Substring(0, tmp.Length-1 ) + "." + tmp.Substring (tmp.Length-1 , 1 ) + "倍!";
		}
		
		UISprite Attribute = SGUtils.FindRecursive (this.gameObject, "GameObject_Attribute").GetComponent<UISprite>();
		if(!iIsFood){
			Attribute.gameObject.SetActive(true);
			
			// For a non-food item, the attribute icon stays only when its labor entry and that
			// entry's LaborAbility both exist.
			ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", iItemID);
			if(labor != null)
			{
				if(labor.LaborAbility != null)
					Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_s" + labor.LaborAbility.Attribute;
				else
					Attribute.gameObject.SetActive(false);
			}
			else
			{
				Attribute.gameObject.SetActive(false);
			}
		}else{
			Attribute.gameObject.SetActive(false);
		}

		GameObject labelBonus = SGUtils.FindRecursive (this.gameObject, "LabelBonus");
		
		// The visibility of the bonus label and the bubble is set only when LabelBonus is found.
		if(labelBonus != null)
		{
			labelBonus.SetActive(!string.IsNullOrEmpty (bounusRate));
			if(fukidasi != null)
			{	fukidasi.gameObject.SetActive(!string.IsNullOrEmpty (bounusRate)); }
			
			UILabel labelBonusLabel = labelBonus.GetComponent<UILabel>();
			if(labelBonusLabel != null)
			{
			    labelBonusLabel.text = bounusRate;
			}	
		}
      	
	}

	/// <summary>
	/// Hides the frame on every callback, whether or not the load succeeded.
	/// </summary>
	public void OnReadyThumb(bool isSuccess,Object obj)
	{
			//アイテム画像つける場合は、このフレームを消す
			SGUtils.FindRecursive (this.gameObject, "GameObject_ItemFrame").SetActive(false);
	}
}
