/*
 * Builds and lays out one gacha entry in a scrolling list. disp2 reads itemgacha2ref to show the
 * prize-list, bonus and draw-limit markers, renders the description over a background sized to the
 * text, then creates or reuses one ticket child per draw way, stacked 100 units apart, and returns
 * the entry's negative height. Ticket buttons call back into buttonClicked, which records the
 * chosen way and hands it to RamenGachaRoot, or to RamenTower when no root exists; viewShousai and
 * viewBonusList route the same way.
 */
using UnityEngine;

public class RamenGachaGachaItem : RamenGachaItemBaseClass {

	public int itemIndex = -1;


	public UILabel labelItemText;
	public UILabel labelItemDescription;
	public UISprite labelItemDescriptionBase;
	public GameObject thumbnailAttachTarget;
	public GameObject bottomKeisen;
	public GameObject thumbnailObject;
	public GameObject prizeListButtonObject;
	public GameObject haveOmakeImageObject;

	public GameObject gachaRemainImageObject;
	public UILabel labelGachaRemain;
	public GameObject gachaRemainNinUnitObject;
	public GameObject bottomObject;

	public bool isGachaGroup = false;
	public string gachaGroupID;

	public System.Collections.Generic.List<RamenGachaGachaItemSkelton> skeltonRefs;
	public APIGacha2GetGachaList.GachaItem selectedSkelton2Ref;

	public ItemGacha2 itemgacha2ref;
	/// <summary>
	/// Filled by buttonClicked from the pressed ticket, before the selection is passed on.
	/// </summary>
	public ItemGacha2 selecteditemgacha2ref;
	public ItemGacha2.ItemGacha2Way selecteditemgacha2wayref;
	private float textAreaHeight;
	/// <summary>
	/// Prefab that disp2 clones for each draw way that has no existing tear_&lt;index&gt; child.
	/// </summary>
	public GameObject ticketObject;


	// Use this for initialization
	void Start () {
		// Checked first because the item can also live under RamenTower, where the root instance
		// is null.
		if(RamenGachaRoot.instance !=null){
			if(!RamenGachaRoot.instance.CanUseGachaPrizeDetail){
				//詳細表示ボタンを隠す(テイバンガチャ/和解ポイントガチャ/特別ガチャ/ゲストガチャ/チケットガチャ ではRequest自体が失敗する
				prizeListButtonObject.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Sends this item to whichever screen owns it: the gacha root when present, otherwise the
	/// tower.
	/// </summary>
	public void viewShousai(){
		if(RamenGachaRoot.instance != null){
			RamenGachaRoot.instance.viewShousai(this);
		}else{
			RamenTower.Instance.viewShousai(this);
		}
	}

	public void viewBonusList(){
		if (RamenGachaRoot.instance != null){
			RamenGachaRoot.instance.viewBonusList(this);
		}else{
			RamenTower.Instance.viewBonusList(this);
		}
	}

	/// <summary>
	/// Re-checks each direct child that carries a ticket component against current holdings through
	/// dispHaveCount. Other children are skipped. Passing false leaves every button's enabled state
	/// unchanged.
	/// </summary>
	public void refreshHascount(bool refreshButtonEnable=true){
		for(int i=0;i<this.transform.childCount;i++){
			RamenGachaGachaItemOneTicket ons = this.transform.GetChild(i).gameObject.GetComponent<RamenGachaGachaItemOneTicket>();
			if(ons ==null)continue;
			ons.dispHaveCount(refreshButtonEnable);
		}
	}

	/// <summary>
	/// For each way, finds the child named tear_&lt;index&gt; and re-runs its button layout. Ways
	/// with no such child are skipped, and if a name repeats, the last match wins.
	/// </summary>
	public override void reLayout(){
		for(int i=0;i<itemgacha2ref.WayNum;i++){
			string ttag = "tear_"+i.ToString();
			GameObject target = null;
			for(int j=0;j<this.gameObject.transform.childCount;j++){
				if(this.gameObject.transform.GetChild(j).name == ttag){
					target = this.gameObject.transform.GetChild(j).gameObject;
				}
			}
			if(target == null)continue;
			target.GetComponent<RamenGachaGachaItemOneTicket>().dispMawasuButton2();
		}
	}

	public float disp(bool dispMawasuButton = true, bool visibleKeisen=true, bool loadThumbnail=true){
		return 0;
	}

	public float disp2(bool dispMawasuButton = true, bool visibleKeisen=true, bool loadThumbnail=true){

		posBufferY = -360f;
		//グループORシングル(2)
		//ここにガチャアイコンが所属

		//ギミック情報をせっと
		gachaRemainNinUnitObject.SetActive(false);
		bool dispPriceList = false;
		bool isHaveCampaign = false;
		bool isGachaLimit = false;

		// Clears earlier thumbnails so a redraw does not stack a second icon on the attach target.
		if(loadThumbnail)
			resetThumbnail();
		{
			if(itemgacha2ref.IsDisplay){
				dispPriceList = true;
				prizeListButtonObject.SetActive(true);
			}else{
				prizeListButtonObject.SetActive(false);
			}
			// Any BonusGachaId other than "0" turns on the bonus marker.
			if(itemgacha2ref.BonusGachaId !="0"){
				isHaveCampaign = true;
				haveOmakeImageObject.SetActive(true);
			}else{
				haveOmakeImageObject.SetActive(false);
			}
			//ガチャ制限処理追加 2013.11.29
			if(itemgacha2ref.GMaxCount > 0){
				// GMaxCount takes precedence over MaxCount. The label shows remaining over max, so
				// GMaxCount 10 with GcurDrawCount 3 reads 7/10; this branch uses the wider
				// 330-unit badge and also shows the unit object.
				isGachaLimit = true;
				gachaRemainImageObject.SetActive(true);
				labelGachaRemain.gameObject.SetActive(true);
				labelGachaRemain.text= (itemgacha2ref.GMaxCount - itemgacha2ref.GcurDrawCount).ToString() +"/"+ itemgacha2ref.GMaxCount.ToString();
				//桁数により移動を行う 折り返しはwordwrap動作を使う
				gachaRemainImageObject.transform.localScale = new Vector3(100*3.3f, 42, 1);
				// The badge moves left to x 593 when the prize-list button is visible, and sits at
				// x 710 otherwise; y is -340 in both cases.
				if(dispPriceList){
					gachaRemainImageObject.transform.localPosition = new Vector3(163 +430, -292+ -48, 0);
				}else{
					gachaRemainImageObject.transform.localPosition = new Vector3(280 +430, -292+ -48, 0);
				}
				Vector3 remainImagePos = gachaRemainImageObject.transform.localPosition;

				// The label is placed relative to the badge: 40 units to its left here, 14 in the
				// MaxCount branch. z -62 draws it in front.
				labelGachaRemain.transform.localPosition = new Vector3(remainImagePos.x-40, -280+ -48, -62);

				gachaRemainNinUnitObject.SetActive(true);

				gachaRemainNinUnitObject.transform.localPosition = new Vector3(remainImagePos.x-10, -292+ -48, 0);

			}else if(itemgacha2ref.MaxCount > 0){
				isGachaLimit = true;
				gachaRemainImageObject.SetActive(true);
				labelGachaRemain.gameObject.SetActive(true);
				// The per-item limit applies only when GMaxCount is 0 or less. MaxCount 5 with
				// CurDrawCount 5 reads 0/5, and no unit object is shown.
				labelGachaRemain.text= (itemgacha2ref.MaxCount - itemgacha2ref.CurDrawCount).ToString() +"/"+ itemgacha2ref.MaxCount.ToString();
				//桁数により移動を行う 折り返しはwordwrap動作を使う
				gachaRemainImageObject.transform.localScale = new Vector3(100*2, 42, 1);
				if(dispPriceList){
					gachaRemainImageObject.transform.localPosition = new Vector3(163 +430, -292+ -48, 0);
				}else{
					gachaRemainImageObject.transform.localPosition = new Vector3(280 +430, -292+ -48, 0);
				}
				Vector3 remainImagePos = gachaRemainImageObject.transform.localPosition;

				labelGachaRemain.transform.localPosition = new Vector3(remainImagePos.x-14, -280+ -48, -62);

			}else{
				//なにもなけりゃなにもないでしょ
				gachaRemainImageObject.SetActive(false);
				labelGachaRemain.gameObject.SetActive(false);
			}
		}

		if(isHaveCampaign || dispPriceList || isGachaLimit){
			posBufferY -= 50;
		}


		//以下表示調整
		dispText(itemgacha2ref.Caption);
		dispDescription(itemgacha2ref.Description);

		// From here the running offset starts just below the description background: its local y
		// minus its y scale, followed by a 10-unit gap.
		posBufferY = 	labelItemDescriptionBase.transform.localPosition.y - labelItemDescriptionBase.transform.localScale.y;
		posBufferY -=10;



		// One ticket per way, indexed from 0 to WayNum-1, so WayItems must hold at least WayNum
		// entries.
		for(int i=0;i<  itemgacha2ref.WayNum;i++){
			ItemGacha2.ItemGacha2Way gacha2way  = itemgacha2ref.WayItems[i];
			bool komoker_haveAte = false;
			GameObject komoker_target = null;
			string komoker_ttag = "tear_"+i.ToString();
			// Reuses a child already named tear_<i> from an earlier call, so redraws do not
			// duplicate tickets. The loop has no break, so the last matching child wins.
			for(int j=0;j<this.gameObject.transform.childCount;j++){
				//名前を比較して持ってるかね
				if(this.gameObject.transform.GetChild(j).name == komoker_ttag){
					komoker_target = this.gameObject.transform.GetChild(j).gameObject;
					komoker_haveAte =true;
				}
			}

			// New tickets are parented here and renamed so later calls and reLayout can find them
			// by name.
			if(!komoker_haveAte){
				komoker_target = GameObject.Instantiate(ticketObject) as GameObject;
				komoker_target.transform.parent = this.gameObject.transform;
				komoker_target.transform.localScale = new Vector3(1,1,1);
				komoker_target.transform.localPosition = new Vector3(10,-377, -010);
				komoker_target.name = komoker_ttag;
			}

			RamenGachaGachaItemOneTicket f1t = komoker_target.GetComponent<RamenGachaGachaItemOneTicket>();
			// Button messages are sent to this item. pointType and consumecount feed
			// dispHaveCount's check of whether the player can pay.
			f1t.mawasuSpriteSGButton.target = this.gameObject;
			f1t.pointType = gacha2way.PointType;
			f1t.consumecount = gacha2way.Price;
			f1t.itemgacha2ref = itemgacha2ref;
			f1t.itemgacha2wayref = gacha2way;
			if(dispMawasuButton){
				f1t.dispMawasuButton();
			}
			f1t.is11RenGacha = false;
			// Only ticket (6) and food (9) ways carry the payment item's ID.
			if(f1t.pointType==6|| f1t.pointType==9){
				f1t.itemID = gacha2way.ItemId;
			}

			// Links the button back to this item, so its click reaches buttonClicked together with
			// this ticket.
			RamenGachaItemButton rib = f1t.mawasuSpriteSGButton.GetComponent<RamenGachaItemButton>();
			rib.parentItem = this;
			// The ticket's disp2 reads itemgacha2wayref and itemgacha2ref, so both must be
			// assigned above before this call.
			f1t.disp2(gacha2way, loadThumbnail);



			string gaturl = URLs.GetGachaIconUrl( itemgacha2ref.GachaId);
			if(loadThumbnail)
			TextureLoader.LoadTexture(thumbnailAttachTarget, gaturl,OnAssetLoaded2,1,true);


			// Example: a description base at y -400 with y scale 200 gives -610. Two ways then
			// place tickets at -610 and -710 and leave the offset at -810.
			f1t.transform.localPosition = new Vector3(10,posBufferY,-10);
			posBufferY-=100;

		}


		// The rule line sits right after the last ticket. After the 20-unit step, the bottom
		// object goes 130 lower, so -810 puts it at -960 and the method returns -830.
		bottomKeisen.transform.localPosition = new Vector3(0,posBufferY,-10);
		bottomKeisen.SetActive(visibleKeisen);
		posBufferY -= 20;

		bottomObject.transform.localPosition = new Vector3(0,posBufferY -130,0);

		// Changes only z, to -13; the thumbnail keeps its x and y.
		thumbnailAttachTarget.transform.localPosition = new Vector3(thumbnailAttachTarget.transform.localPosition.x,thumbnailAttachTarget.transform.localPosition.y,-13);

		//引っ張った距離を返す
		// The returned value is the negative total height and is used to stack the next item.
		return posBufferY;
	}


	/// <summary>
	/// Ignores str and blanks the caption label; does nothing when the label is unassigned.
	/// </summary>
	private void dispText(string str){
		if(labelItemText ==null)return;
		//使わない
		labelItemText.text = string.Empty;


	}

	/// <summary>
	/// Turns literal \n sequences into newlines and HTML into label markup, then sizes the
	/// background to the wrapped text.
	/// </summary>
	private void dispDescription(string str){
		if(labelItemDescription ==null)return;
		//空欄命令きた 13/11/28
		labelItemDescription.text = SGRegEx.HTMLtoUILabelTextWithColor(  str.Replace("\\n","\n"));
		//絵を張ったことで描画範囲がキワを無視してかかれる可能性をへらすために計算するう

		//文字のウィジェットのテクスチャを除く本体のサイズを抜く
		Bounds textWidgetBounds = NGUIMath.CalculateRelativeWidgetBounds(labelItemDescription.transform);
		//折り返しの幅とサイズを足し算して縦横比をつくる
		//折り返しのサイズの横を割って(=nギャップを抽出)
		//本体の縦横のサイズの横でかけると縦のおおきさ
		textAreaHeight = (labelItemDescription.lineWidth / textWidgetBounds.extents.x) * textWidgetBounds.extents.y;

		// The height scales the text's half-height by the wrap width over its half-width:
		// lineWidth 600 with extents 300 by 50 gives 100, so the background becomes 700 by 130.
		// Zero-size bounds make the product NaN, and the old scale is then kept.
		if(!float.IsNaN(textAreaHeight))
			labelItemDescriptionBase.transform.localScale = new Vector3(700,textAreaHeight +30,1);
		//はみ出し部分は毎度計算して伸縮させる
	}

	/// <summary>
	/// On success with a placeholder present, hides the placeholder and, if the prize list may be
	/// shown, makes the loaded icon a draggable button that opens viewShousai. On a failed load,
	/// the placeholder itself becomes the button.
	/// </summary>
	public void OnAssetLoaded2(bool success, UnityEngine.Object obj){
		if(!success){
			addSGButtonOnThumbnailBase();
			return;
		}

		if(thumbnailObject !=null){
			thumbnailObject.SetActive(false);
			if(!itemgacha2ref.IsDisplay)return;
			//座標合わせ
			//UIDragPanel対応
			UIDragPanelContents dpc = (obj as GameObject).AddComponent<UIDragPanelContents>();
			dpc.draggablePanel = transform.parent.gameObject.GetComponent<UIDraggablePanel>();
			//プッシュしたときに呼ばれるメソッド
			(obj as GameObject).AddComponent<BoxCollider>();
			SGButton button =(obj as GameObject).AddComponent<SGButton>();
			//アイコン
			button.isDraggable = true;
			button.target = gameObject;
			button.functionName = "viewShousai";
		}else{
			addSGButtonOnThumbnailBase();
		}
	}

	/// <summary>
	/// Expects thumbnailObject to already carry a UIDragPanelContents, because that component is
	/// only looked up here, not added. Returns at once when IsDisplay is false.
	/// </summary>
	private void addSGButtonOnThumbnailBase(){
		if(!itemgacha2ref.IsDisplay)return;
		//プッシュしたときに呼ばれるメソッド
		thumbnailObject.AddComponent<BoxCollider>();
		SGButton button =thumbnailObject.AddComponent<SGButton>();
		//この要素はdisp2がよばれないのでパネルパーツを安易に設置できず。
		//アイコン
		button.isDraggable = true;
		button.target = gameObject;
		button.functionName = "viewShousai";
		button.gameObject.GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.gameObject.GetComponent<UIDraggablePanel>();
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so indexing up to the count read first still
	/// reaches every child.
	/// </summary>
	private void resetThumbnail(){
		int childCount = thumbnailAttachTarget.transform.childCount;
		for(int i=0;i<childCount;i++){
			Object.Destroy(thumbnailAttachTarget.transform.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// A ptype of -1 marks a click without a ticket (see RamenGachaItemButton) and is ignored.
	/// Otherwise ticket must be non-null.
	/// </summary>
	public void buttonClicked(int ptype=-1, RamenGachaGachaItemOneTicket ticket=null){
		if(ptype == -1)return;
		//クリックされたときにガチャを引くけどさ。
		selecteditemgacha2ref = ticket.itemgacha2ref;
		selecteditemgacha2wayref = ticket.itemgacha2wayref;

		if(RamenGachaRoot.instance!=null){
			RamenGachaRoot.instance.itemSelected(selecteditemgacha2wayref,this);
		}else{
			RamenTower.Instance.itemSelected(selecteditemgacha2wayref,this);
		}
	}


	/// <summary>
	/// Works only inside the gacha root; under the tower the click is dropped.
	/// </summary>
	public void prizeListButtonClicked()
	{
		if(RamenGachaRoot.instance == null)return;
		RamenGachaRoot.instance.prizeListButtonClicked(this);
	}

}
