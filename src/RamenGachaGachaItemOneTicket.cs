/*
 * Draws the draw button for a single way of a gacha. disp2 picks the button face, price text,
 * currency icon and owned count from the way's point type, shows a new badge for recently started
 * ways, and enables the button only when the player can pay and the way is available.
 * dispHaveCount later re-checks whether the player can pay from current holdings. The owning gacha
 * item sets pointType, consumecount and both item references before calling disp2.
 */
using UnityEngine;

public class RamenGachaGachaItemOneTicket : MonoBehaviour {

	/// <summary>
	/// Point type codes, compared against ItemGacha2Way.PointType and against pointType.
	/// </summary>
	public const int GACHA2_POINT_TYPE_GOLD		=	0;
	public const int GACHA2_POINT_TYPE_COIN		=	1;
	public const int GACHA2_POINT_TYPE_TICKET		=	6;
	public const int GACHA2_POINT_TYPE_FOOD		=	9;
	public const int GACHA2_POINT_TYPE_EFFORTPOINT=	13;


	public const string SPRITENAME_GACHA2BUTTONFACE_SINGLE		=	"kyo_btn_mawasu5_0";
	public const string SPRITENAME_GACHA2BUTTONFACE_RENZOKU		=	"kyo_btn_mawasu5_1";
	public const string SPRITENAME_GACHA2BUTTONFACE_TICKET		=	"kyo_btn_mawasu5_2";
	public const string SPRITENAME_GACHA2BUTTONFACE_FOOD			=	"kyo_btn_mawasu5_3";
	public const string SPRITENAME_GACHA2BUTTONFACE_EFFORTPOINT	=	"kyo_btn_mawasu5_3";

	public enum CONSUME_TYPE{
		GOLD,COIN,TOPPING,NOODLE,
	}

	public UISprite currencyGold;
	public UISprite currencyCoin;
	public UISprite currencyWakai;
	public SGButton mawasuSpriteSGButton;
	public UISprite mawasuSpriteFace;


	public UIPanel panelItemHasCount;
	public UILabel labelItemhasCount;

	public GameObject iconWakuObject;
	public GameObject iconAttachTarget;

	public GameObject newIconObject;

	public UILabel labelStepup;
	public UILabel labelRenzokuCount;

	public int ItemType;//consumecountの支払い方の種類
	public int pointType = -1;//支払い方の種類2
	public string itemID = "-1";//支払い方で使う基本アイテムのID
	/// <summary>
	/// Starts at int.MaxValue, so until it is assigned, dispHaveCount's gold check always treats
	/// the cost as unaffordable.
	/// </summary>
	public int consumecount = int.MaxValue;//消費数
	public RamenGachaGachaItemSkelton skeltonRef;

	public ItemGacha2 itemgacha2ref;
	public ItemGacha2.ItemGacha2Way itemgacha2wayref;


	public bool is11RenGacha = false;
	public bool useFirstMethod = false;


	// Use this for initialization
	void Start () {	
	}

	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// Gold (0) compares consumecount with current gold. Ticket (6) and food (9) compare the way's
	/// OwnNum, clamped at 0, with its Price. Other point types keep whatever button state disp2
	/// set.
	/// </summary>
	public void dispHaveCount(bool refreshButtonEnable=true){
		if(pointType == 0){
			//ゴールドの場合、金欠だったら何もしない
			if( consumecount > StatusAccessor.Status.MyStatus.Gold ){
				if(refreshButtonEnable)
				mawasuSpriteSGButton.isEnabled = false;
			}else{
				if(refreshButtonEnable)
				mawasuSpriteSGButton.isEnabled = true;
			}
		}else if(pointType == 6 ||pointType == 9){
			int uriage = itemgacha2wayref.OwnNum;
			// Negative counts count as zero: OwnNum -1 with Price 1 disables the button.
			if(uriage <0)uriage=0;
			mawasuButtonEnbale(uriage >=itemgacha2wayref.Price, refreshButtonEnable);
		}
	}

	/// <summary>
	/// Single switch for the button's enabled state; when refreshButtonEnable is false, nothing
	/// changes.
	/// </summary>
	public void mawasuButtonEnbale(bool b, bool refreshButtonEnable=true){
		if(refreshButtonEnable)
		mawasuSpriteSGButton.isEnabled = b;
	}

	public void dispMawasuButton(){
	}

	public void dispMawasuButton2(){

			}


	public void disp2(ItemGacha2.ItemGacha2Way gachaway, bool loadThumbnail=true){

		// Times are treated as milliseconds. With gacha_new_ttl 24 the window is 86,400,000, so a
		// way that began two hours ago (7,200,000) shows the badge. A start in the future, or a
		// TTL of 0, hides it.
		long timeToTINew = APIBase.LastReceivedTime - gachaway.PeriodBegin;
		if(0<= timeToTINew && timeToTINew < 1000L*60L*60L*StatusAccessor.Status.ServerStatus.GetInt("gacha_new_ttl",0)){
			newIconObject.SetActive(true);
		}else{
			newIconObject.SetActive(false);
		}

		// Ticket and food ways pay with an item: the currency icons hide, the owned-count panel
		// shows, and the button needs OwnNum at least equal to Price plus AVAILABLE status.
		if(gachaway.PointType == GACHA2_POINT_TYPE_TICKET){
			currencyGold.gameObject.SetActive(false);
				currencyCoin.gameObject.SetActive(false);
			currencyWakai.gameObject.SetActive(false);
			panelItemHasCount.gameObject.SetActive(true);
			//貸切ガチャもこのメソッドを通るので、アイテムのネット使用にだったら注意しなければならない
			mawasuSpriteFace.spriteName = SPRITENAME_GACHA2BUTTONFACE_TICKET;
			labelStepup.text = gachaway.Price.ToString() + "枚";
			dispOwnNum(gachaway.OwnNum);
			mawasuButtonEnbale(gachaway.OwnNum >= gachaway.Price && gachaway.status ==  ItemGacha2.Gacha2Status.AVAILABLE);
			//renzoku in ticket disp 2012,12
			labelRenzokuCount.text = string.Empty;	
			// The icon comes from master data; when no entry is found, no icon is requested.
			ItemTopping itt = StatusAccessor.Status.Master.GetItem<ItemTopping>("4", gachaway.ItemId);
			if(itt!=null){
				TextureLoader.LoadTexture(iconAttachTarget,itt.IconURL , OnAssetLoaded, 1, true);
			}
			//個数もここで表示するって言ったの
		}else if(gachaway.PointType == GACHA2_POINT_TYPE_FOOD){
			currencyGold.gameObject.SetActive(false);
			currencyCoin.gameObject.SetActive(false);
			currencyWakai.gameObject.SetActive(false);
			panelItemHasCount.gameObject.SetActive(true);
			mawasuSpriteFace.spriteName = SPRITENAME_GACHA2BUTTONFACE_FOOD;
			labelStepup.text = gachaway.Price.ToString() + "個";
			dispOwnNum(gachaway.OwnNum);
			mawasuButtonEnbale(gachaway.OwnNum >= gachaway.Price && gachaway.status ==  ItemGacha2.Gacha2Status.AVAILABLE);
			//renzoku in ticket disp 2012,12
			labelRenzokuCount.text = string.Empty;	
			ItemTopping itt = StatusAccessor.Status.Master.GetItem<ItemTopping>("4", gachaway.ItemId);
			if(itt!=null){
				TextureLoader.LoadTexture(iconAttachTarget,itt.IconURL , OnAssetLoaded, 1, true);
			}
			//個数もここで表示するって言ったの
		}else{
			// Ways paid in currency. The multi-draw face is chosen from the field
			// itemgacha2wayref, not from gachaway, so the two must refer to the same way.
			iconAttachTarget.SetActive(false);
			panelItemHasCount.gameObject.SetActive(false);
			if(itemgacha2wayref.DrawItemCount > 1){
				mawasuSpriteFace.spriteName = SPRITENAME_GACHA2BUTTONFACE_RENZOKU;
				labelStepup.text = gachaway.Price.ToString() + "枚";
			dispOwnNum(gachaway.OwnNum);
				labelRenzokuCount.text =itemgacha2wayref.DrawItemCount.ToString();
			}else{
				mawasuSpriteFace.spriteName = SPRITENAME_GACHA2BUTTONFACE_SINGLE;
				labelStepup.text = gachaway.Price.ToString()+ "枚";
				dispOwnNum(gachaway.OwnNum);
				labelRenzokuCount.text = string.Empty;	
			}

			// With IsDispCount on, a prefix counts draws: CurDrawCount 0 gives the first-draw
			// prefix, and 2 gives "3回目:". The price and currency name follow, e.g. "3回目:300キンカ"
			// for gold.
			string amount = string.Empty;
			if(itemgacha2ref.IsDispCount){
				//最初は例外でだす
				if(gachaway.CurDrawCount == 0){
					amount = "初回：";
				}else{
					amount = (gachaway.CurDrawCount+1).ToString() +"回目:";
				}
			}
			amount = amount + gachaway.Price.ToString();
			if(gachaway.PointType == GACHA2_POINT_TYPE_GOLD){
				currencyGold.gameObject.SetActive(true);
				currencyCoin.gameObject.SetActive(false);
				currencyWakai.gameObject.SetActive(false);
				amount = amount +"キンカ";
				// Gold and coin ways check live holdings from MyStatus instead of OwnNum.
				mawasuButtonEnbale(StatusAccessor.Status.MyStatus.Gold >= gachaway.Price && gachaway.status ==  ItemGacha2.Gacha2Status.AVAILABLE);
			}else if(gachaway.PointType == GACHA2_POINT_TYPE_COIN){
				currencyGold.gameObject.SetActive(false);
				currencyCoin.gameObject.SetActive(true);
				currencyWakai.gameObject.SetActive(false);
				amount = amount + "ラーコイン";
				mawasuButtonEnbale(StatusAccessor.Status.MyStatus.Coin >= gachaway.Price && gachaway.status ==  ItemGacha2.Gacha2Status.AVAILABLE);
			}else if(gachaway.PointType == GACHA2_POINT_TYPE_EFFORTPOINT){
				currencyGold.gameObject.SetActive(false);
				currencyCoin.gameObject.SetActive(false);
				currencyWakai.gameObject.SetActive(true);
				amount = amount + "和解ポイント";
				// Effort points show an owned count as items do, and compare OwnNum with the
				// price.
				panelItemHasCount.gameObject.SetActive(true);
				//貸切ガチャもこのメソッドを通るので、アイテムのネット使用にだったら注意しなければならない
				dispOwnNum(gachaway.OwnNum);
				mawasuButtonEnbale(gachaway.OwnNum >= gachaway.Price && gachaway.status ==  ItemGacha2.Gacha2Status.AVAILABLE);
				
			}else{
				// Unknown point types get a placeholder suffix and no button state change here.
				amount = amount + "???";
			}

			// Replaces the price text set above, so the label ends up showing the composed amount.
			labelStepup.text = amount;

			}

	}

	/// <summary>
	/// Counts above 99999 are capped at 99999 and wrapped in colour tags; smaller counts print as
	/// they are.
	/// </summary>
	private void dispOwnNum(int n){
		if(n > 99999){
			labelItemhasCount.text = "[FF0000]99999[000000]";
		}else{
			labelItemhasCount.text = n.ToString();
		}
	}

	public void OnAssetLoaded(bool success,Object obj){
		if(!success){
			return;
		}
		// Resizes the loaded icon to 82 by 82. Any exception, such as obj not being a GameObject,
		// is caught and dropped.
		try{
			GameObject tmp = (obj as GameObject);
			tmp.transform.localScale = new Vector3(82,82,1);
		}catch{}
	}
}
