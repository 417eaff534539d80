using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the five ramen editors share: the ingredient list, the topping spots and the bowl, the
/// drag and drop, the detail and quit dialogs, and sending the ramen. Each editor's root adds how
/// it starts, which items count for its goal, and the call that ends its job.
/// </summary>
public abstract class RamenEditorRootBase : MonoBehaviour, APIBase.IAPIBaseEventHandler, IGlobalDialogMessageReceive
{
	// 素材カードを並べるグリッドとカードの雛形
	public GameObject sozaiGrid;
	public GameObject sozaiCardPrefab;

	// トッピングのスロットカード
	public RamenEditorToppingCard[] toppingCards;

	// どんぶり
	public RamenBuilderRoot ramenBuilder;

	// どんぶりの上のトッピングを置ける場所 (販売用のエディタ)
	public RamenEditorDragTargetGroup dragTargetGroup;

	// ドラッグ中に指についてくるアイコン
	public GameObject cursorObject;
	public GameObject cursorAttachTarget;

	// 選んだ素材カードの下に敷く枠
	public GameObject selectedSozaiBase;

	// 効果アイテムを選んだ時の倍率表示
	public RamenEdtorMotenashiPanelMultiplier panelMultiplier;

	// おもてなしのバイト
	public RamenEditorMotenashiLaborItem[] laborItems;

	public UILabel labelUmasa;
	public UILabel labelPrice;
	public UILabel labelCount;
	public UILabel labelRamenName;
	public UILabel labelMultiplier;
	// 肉・魚介・野菜の味と、脂・コク・刺激の好み
	public UILabel[] labelParams;

	public bool opLock = false;
	public bool isNowOpenDialog = false;
	public bool isNowAccessingAPI = false;
	public bool isDragFromDonburiInside = false;
	public bool nothingToppingTapped = false;
	public int selectedPlaceNumber = -1;
	public int draggingRotation = 0;

	// 販売するラーメンのスロット
	public int editSlotNumber = 1;
	public bool forceNewRamen = false;
	public bool completeMakeRamen = false;

	protected RamenEditorPlacementDataSet pdataset;
	protected RamenEditorItemDataHolder itemDataHolder;
	protected RamenEditorSozaiCardSkelton selectedSkelton;

	// 表示中の素材一覧: itemDataHolder.allArrayArray の番号 (スープ・麺・トッピング)
	private int tabIndex = 0;
	private List<RamenEditorSozaiCard> sozaiCards = new List<RamenEditorSozaiCard>();

	#region what each editor adds

	/// <summary>
	/// The editor's scene, which leaving it pops.
	/// </summary>
	protected abstract string sceneName { get; }

	/// <summary>
	/// Sends the finished ramen; the reply comes to onSent.
	/// </summary>
	protected abstract void sendRamen();

	protected abstract void onSent(APIBase iSender, bool iSuccess);

	/// <summary>
	/// The editors of ramen put on sale place the toppings on the bowl and make a lot of bowls; the
	/// others serve one bowl and fill its toppings into the slot cards.
	/// </summary>
	protected virtual bool isSellingEditor { get { return false; } }

	/// <summary>
	/// Key of the client data that keeps the last ramen served; null keeps none.
	/// </summary>
	protected virtual string lastRamenKey { get { return null; } }

	protected virtual bool isSpecialItem(string itemID) { return false; }

	/// <summary>
	/// 0 when the item gives no multiplier.
	/// </summary>
	protected virtual float specialItemMultiplier(string itemID) { return 0.0f; }

	protected virtual float totalMultiplier() { return 1.0f; }

	protected virtual void onSoupChanged() {}

	protected virtual void quit()
	{
		leave(new RamenPacket(string.Empty));
	}

	/// <summary>
	/// Builds the placement data: the slot's ramen when it is remade, else a new one (with the
	/// last ramen served, if the editor keeps it). Cards beyond the player's topping slots show
	/// "coming soon".
	/// </summary>
	protected virtual void prepare(SlotItemRamen data)
	{
		int slotCount = StatusAccessor.Status.MyStatus.ToppingSlotCount;
		if (data != null && !forceNewRamen) {
			pdataset = RamenBuilderRoot.getRamenPlacementDataSetWithSlotItemRamen(data, slotCount);
		} else {
			pdataset = new RamenEditorPlacementDataSet(slotCount);
			if (lastRamenKey != null) {
				pdataset.initWithClientDataString(StatusAccessor.Status.MyStatus.ClientData.GetString(lastRamenKey, string.Empty));
			}
			pdataset.ZaikoCount = int.MaxValue;
		}
		for (int i = pdataset.ToppingSozaiPlaceDataList.Count; i < toppingCards.Length; i++) {
			pdataset.addComingSoonSlot();
		}
	}

	#endregion

	void Update()
	{
		// ドラッグ中のアイコンは指に合わせる
		if (cursorObject != null && cursorObject.activeSelf) {
			Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			cursorObject.transform.position = new Vector3(pos.x, pos.y, cursorObject.transform.position.z);
		}
	}

	/// <summary>
	/// シーンに入るたびに呼ぶ
	/// </summary>
	public void initialize2(SlotItemRamen data)
	{
		OnDestroy();

		itemDataHolder = makeItemDataHolder();
		prepare(data);
		int.TryParse(StatusAccessor.Status.MyStatus.ClientData.GetString(switchKey, "0"), out tabIndex);

		setCursor(null);
		showSelectedSozaiBase(null);
		hideAllShiireButton();
		dispSozaiCards();
		refresh();

		Transition.Hide(500);
	}

	/// <summary>
	/// Runs when the scene hides, when it is cleared and when Unity destroys the root, so it may run
	/// more than once.
	/// </summary>
	public void OnDestroy()
	{
		opLock = false;
		isNowOpenDialog = false;
		isNowAccessingAPI = false;
		isDragFromDonburiInside = false;
		nothingToppingTapped = false;
		selectedPlaceNumber = -1;
		draggingRotation = 0;
		selectedSkelton = null;

		if (itemDataHolder != null) {
			itemDataHolder.destroyItem();
			itemDataHolder = null;
		}
		clearSozaiCards();
	}

	/// <summary>
	/// Gifts came in: the lists are read again from the player's items.
	/// </summary>
	public void startReload()
	{
		RamenEditorItemDataHolder oldHolder = itemDataHolder;
		itemDataHolder = makeItemDataHolder();
		if (oldHolder != null) {
			oldHolder.destroyItem();
		}
		selectedSkelton = null;
		showSelectedSozaiBase(null);
		dispSozaiCards();
		refresh();
		for (int i = 0; i < toppingCards.Length; i++) {
			toppingCards[i].refreshHaveCount();
		}
	}

	public void buttonClicked(RamenEditorButtonSendToRoot.BUTTON_TYPE type)
	{
		if (isNowOpenDialog || isNowAccessingAPI || DialogManager.Instance.IsShow) {
			return;
		}

		switch (type) {
		case RamenEditorButtonSendToRoot.BUTTON_TYPE.QUIT:
			SoundManager.PlaySE("se6");
			quit();
			break;
		case RamenEditorButtonSendToRoot.BUTTON_TYPE.DECIDE:
			decide();
			break;
		case RamenEditorButtonSendToRoot.BUTTON_TYPE.OMAKASE:
			// おまかせはどんぶりの空いた場所に具を置く
			if (isSellingEditor) {
				pdataset.makeOmakase(itemDataHolder);
				recipeChanged(true);
			}
			break;
		case RamenEditorButtonSendToRoot.BUTTON_TYPE.TAB_SOUP:
			changeTab(0);
			break;
		case RamenEditorButtonSendToRoot.BUTTON_TYPE.TAB_NOODLE:
			changeTab(1);
			break;
		case RamenEditorButtonSendToRoot.BUTTON_TYPE.TAB_TOPPING:
			changeTab(2);
			break;
		case RamenEditorButtonSendToRoot.BUTTON_TYPE.COUNT_UP:
			if (pdataset.ZaikoCount < pdataset.SmallestPartsCount) {
				pdataset.addRamen(1);
			}
			refresh();
			break;
		case RamenEditorButtonSendToRoot.BUTTON_TYPE.COUNT_DOWN:
			if (pdataset.ZaikoCount > 1) {
				pdataset.addRamen(-1);
			}
			refresh();
			break;
		}
	}

	#region 素材の選択とドラッグ

	/// <summary>
	/// A soup or noodle goes into the bowl at once; a topping stays selected until it is dropped or
	/// a slot card is tapped.
	/// </summary>
	public void sozaiCardSelected(RamenEditorSozaiCardSkelton skelton)
	{
		selectedSkelton = skelton;
		switch (skelton.itemType) {
		case ItemStatus.ITEMTYPE.SOUP:
			pdataset.setSoupData(skelton.itemSoupDataRef);
			recipeChanged(true);
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			pdataset.setNoodleData(skelton.itemNoodleDataRef);
			recipeChanged(false);
			break;
		}
	}

	/// <summary>
	/// The press on an empty card ends here and never reaches a release, so the lock it took is
	/// given back.
	/// </summary>
	public void emptySozaiCardTapped(RamenEditorSozaiCard card)
	{
		opLock = false;
		showSelectedSozaiBase(null);
	}

	/// <summary>
	/// Tapping the slot cards while a topping is selected puts it into the first free spot (on a
	/// free place of the bowl for the selling editors).
	/// </summary>
	public void toppingSlotCardTapped()
	{
		if (isNowOpenDialog || isNowAccessingAPI) {
			return;
		}
		if (selectedSkelton == null || selectedSkelton.itemType != ItemStatus.ITEMTYPE.TOPPING) {
			return;
		}

		int n = isSellingEditor ? getFreeStarNumber() : pdataset.getAvailablePlaceNumber();
		if (n >= 0) {
			putTopping(n, -1, selectedSkelton.itemToppingDataRef, 0);
		}
		toppingChanged();
	}

	/// <summary>
	/// A topping is dragged out of its slot card.
	/// </summary>
	public void toppingCardDragBegin(int placeNumber)
	{
		selectedPlaceNumber = placeNumber;
		draggingRotation = pdataset.getSozaiPlaceDataByPlaceNumber(placeNumber).Rotation;
	}

	/// <summary>
	/// A topping on the bowl is pressed; releasing it on its own place turns it, on another place
	/// moves it, off the bowl takes it away.
	/// </summary>
	public void toppingTapped()
	{
		nothingToppingTapped = true;
		if (isNowOpenDialog || isNowAccessingAPI) {
			return;
		}

		RamenEditorToppingObjectCollider tapped = pick<RamenEditorToppingObjectCollider>();
		if (tapped == null) {
			return;
		}
		RamenEditorSozaiPlaceData spdata = pdataset.getSozaiPlaceDataByPlaceNumber(tapped.parentObject.placeNumber);
		if (spdata == null || spdata.Status != RamenEditorSozaiPlaceData.STATUS.FILLED) {
			return;
		}

		nothingToppingTapped = false;
		selectedPlaceNumber = spdata.PlaceNumber;
		draggingRotation = spdata.Rotation;
		setCursorWithIcon(spdata.Sozaidataref, spdata.Sozaidataref.Topping.IconURL);
	}

	/// <summary>
	/// Ends a drag where the finger is released: on a place of the bowl (selling editors) or on a
	/// slot card (the others).
	/// </summary>
	public void judgeDrop()
	{
		if (isDragFromDonburiInside && nothingToppingTapped) {
			isDragFromDonburiInside = false;
			return;
		}

		int slot;
		int to = getDropPlaceNumber(out slot);

		if (selectedPlaceNumber >= 0) {
			// 置いてあるトッピングを動かした
			if (to < 0) {
				pdataset.removePlaceData(pdataset.getSozaiPlaceDataByPlaceNumber(selectedPlaceNumber));
			} else if (to == selectedPlaceNumber) {
				pdataset.rotateItem(to);
			} else if (isSellingEditor && pdataset.moveToppingSozai(selectedPlaceNumber, to)) {
				pdataset.reorderTopping(to);
			}
		} else if (to >= 0 && selectedSkelton != null && selectedSkelton.itemType == ItemStatus.ITEMTYPE.TOPPING) {
			putTopping(to, slot, selectedSkelton.itemToppingDataRef, draggingRotation);
		}

		isDragFromDonburiInside = false;
		toppingChanged();
	}

	public void setCursor(GameObject cursor)
	{
		if (cursor == null) {
			cursorObject.SetActive(false);
		} else {
			cursorObject = cursor;
			cursorObject.SetActive(true);
		}
	}

	public void setCursorWithIcon(UserItemTopping topping, string iconURL)
	{
		cursorObject.SetActive(true);
		SGUtils.DestoroyChildrenAndLoadTexture(cursorAttachTarget, iconURL, null, false);
	}

	#endregion

	#region 選択の表示

	public void showSelectedSozaiBase(GameObject card)
	{
		if (card == null) {
			selectedSozaiBase.SetActive(false);
			return;
		}
		selectedSozaiBase.SetActive(true);
		selectedSozaiBase.transform.position = new Vector3(card.transform.position.x, card.transform.position.y, selectedSozaiBase.transform.position.z);
	}

	public void showSelectedToppingBase(GameObject card)
	{
		for (int i = 0; i < toppingCards.Length; i++) {
			toppingCards[i].setVisibleOfYellowBase(card != null && toppingCards[i].gameObject == card);
		}
	}

	/// <summary>
	/// The buy button shows on the chosen card when a topping sits on it; it can be pressed for a
	/// topping sold in the shop.
	/// </summary>
	public void showThisShiireButton(GameObject card)
	{
		for (int i = 0; i < toppingCards.Length; i++) {
			RamenEditorSozaiPlaceData spdata = toppingCards[i].placementDataRef;
			bool isThis = card != null && toppingCards[i].gameObject == card
				&& spdata != null && spdata.Status == RamenEditorSozaiPlaceData.STATUS.FILLED;
			if (isThis) {
				toppingCards[i].dispShoppableButton(true, spdata.Sozaidataref.Topping.ShopFlag, spdata.Sozaidataref.Topping.LimitShopLevel);
			} else {
				toppingCards[i].dispShoppableButton(false, false, 0);
			}
		}
	}

	public void hideAllShiireButton()
	{
		showThisShiireButton(null);
	}

	/// <summary>
	/// Shows the multiplier of a selected item that counts for this editor's goal.
	/// </summary>
	public void checkEffectiveToppingSelectedWithOneTap(string itemID)
	{
		float multiplier = specialItemMultiplier(itemID);
		if (multiplier > 0.0f) {
			panelMultiplier.dispNumber(multiplier, panelMultiplier.transform.parent.InverseTransformPoint(selectedSozaiBase.transform.position));
		}
	}

	#endregion

	#region ダイアログ

	public void OpenSozaiDetailAsZukan(RamenEditorSozaiCardSkelton skelton)
	{
		isNowOpenDialog = true;
		GameObject dialog;
		switch (skelton.itemType) {
		case ItemStatus.ITEMTYPE.SOUP:
			dialog = showDetailDialog("GlobalDialogDetailSoupRecepi");
			dialog.GetComponent<GlobalDialogDetailSoupRecepi>().srdata = skelton.itemSoupDataRef.Soup;
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			dialog = showDetailDialog("GlobalDialogDetailSozai");
			dialog.GetComponent<GlobalDialogDetailSozai>().ndata = skelton.itemNoodleDataRef.Noodle;
			break;
		default:
			dialog = showDetailDialog("GlobalDialogDetailSozai");
			dialog.GetComponent<GlobalDialogDetailSozai>().tdata = skelton.itemToppingDataRef.Topping;
			break;
		}
	}

	private GameObject showDetailDialog(string prefabName)
	{
		GameObject clone = Instantiate(Resources.Load(prefabName)) as GameObject;
		GameObject dialog = DialogManager.Instance.Show(null, clone, OnCloseDialog, 0, false);
		dialog.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
		dialog.GetComponent<GlobalDialogBase>().messageReceiver = this;
		return dialog;
	}

	public void OnCloseDialog(Component sender, Hashtable hash)
	{
		isNowOpenDialog = false;
	}

	public void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type)
	{
		if (type == GlobalDialogButton.ButtonType.CLOSE) {
			isNowOpenDialog = false;
			DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>());
		}
	}

	/// <summary>
	/// Asks whether to give up the ramen. iOnClose gets "result" = "YES" or "NO"; with iLeave the
	/// editor also closes itself on YES.
	/// </summary>
	public void OpenQuitConfirmDialog(bool iLeave, DialogManager.DialogManagerDelegate iOnClose)
	{
		isNowOpenDialog = true;
		QueryDialog.Show("作りかけのラーメンはなくなってしまうぜ！\nラーメン作りをやめるのか？", (bool iPositive) => {
			isNowOpenDialog = false;
			Hashtable hash = new Hashtable();
			hash["result"] = iPositive ? "YES" : "NO";
			if (iOnClose != null) {
				iOnClose(this, hash);
			}
			if (iPositive && iLeave) {
				leave(new RamenPacket(string.Empty));
			}
		}, true);
	}

	#endregion

	/// <summary>
	/// Remembers the list shown, so the editor opens on it next time.
	/// </summary>
	public void writeClientDataOfSwitch(bool iSave)
	{
		ClientData clientData = StatusAccessor.Status.MyStatus.ClientData;
		clientData.SetString(switchKey, tabIndex.ToString());
		if (iSave) {
			clientData.Save();
		}
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		isNowAccessingAPI = false;
		Disabler.Hide();
		onSent(iSender, iSuccess);
	}

	#region 共通の処理

	private string switchKey
	{
		get { return "RamenEditorSwitch" + (int)RamenEditorParam.usage; }
	}

	/// <summary>
	/// Soup and noodles are needed, and enough of every part for one bowl (for the whole lot in the
	/// selling editors).
	/// </summary>
	private void decide()
	{
		if (pdataset.SoupSozaiData == null || pdataset.NoodleSozaiData == null) {
			MessageDialog.ShowMessage("スープと麺を選んでくれ！");
			return;
		}
		if (pdataset.SmallestPartsCount <= 0 || (isSellingEditor && pdataset.ZaikoCount <= 0)) {
			MessageDialog.ShowMessage(pdataset.SmallestPartsName + "が足りないぜ！");
			return;
		}

		SoundManager.PlaySE("se1");
		isNowAccessingAPI = true;
		Disabler.Show(true, true);
		sendRamen();
	}

	protected void leave(RamenPacket packet)
	{
		SceneController.RemoveSelf(sceneName, packet);
	}

	/// <summary>
	/// The player's stock loses the parts of iCount bowls.
	/// </summary>
	protected void consume(int iCount)
	{
		pdataset.ZaikoCount = iCount;
		pdataset.comsumeItemFromMylist();
	}

	/// <summary>
	/// Ends a serve to a guest (raid boss or tower boss): the reply goes to Main, the ramen is kept
	/// for next time, one bowl is used, and the guest's screen plays the result. An error result
	/// (the guest has gone) sends the guest's screen back to its list.
	/// </summary>
	protected void attacked(APIBase iSender, bool iSuccess)
	{
		RamenPacket packet = new RamenPacket(string.Empty);
		if (!iSuccess) {
			if (iSender.ResultCode != 0) {
				packet.SetValue("returnbosswitherror", true);
				leave(packet);
			}
			return;
		}

		BossManager.Instance.IsAttacked = true;
		BossManager.Instance.AttackRamenSoupCategory = pdataset.SoupSozaiData.ItemSubCategory;
		Loader.Instance.Main.GetComponent<Main>().OnBossAttack(iSender, iSuccess);

		ClientData clientData = StatusAccessor.Status.MyStatus.ClientData;
		clientData.SetString(lastRamenKey, pdataset.makeClientDataStringForBossRamen());
		clientData.Save();

		consume(1);

		packet.SetValue("didbossattack", true);
		leave(packet);
	}

	protected void dispLaborItems(LaborWorkSlot slot, bool isTower)
	{
		for (int i = 0; i < laborItems.Length; i++) {
			laborItems[i].itemLabor = i < slot.Count ? slot[i].Labor : null;
			if (isTower) {
				laborItems[i].dispForTowerBoss();
			} else {
				laborItems[i].disp();
			}
		}
	}

	/// <summary>
	/// A new recipe makes as many bowls as the stock allows.
	/// </summary>
	private void recipeChanged(bool isSoup)
	{
		pdataset.ZaikoCount = int.MaxValue;
		if (isSoup) {
			onSoupChanged();
		}
		refresh();
	}

	private void toppingChanged()
	{
		selectedPlaceNumber = -1;
		selectedSkelton = null;
		showSelectedSozaiBase(null);
		pdataset.ZaikoCount = int.MaxValue;
		refresh();
	}

	/// <summary>
	/// Puts a topping on place n: over the topping already there, else into spot iSlot (-1: the
	/// first free spot).
	/// </summary>
	private void putTopping(int n, int iSlot, UserItemTopping topping, int rotation)
	{
		RamenEditorSozaiPlaceData spdata = pdataset.getSozaiPlaceDataByPlaceNumber(n);
		if (spdata != null && spdata.Status == RamenEditorSozaiPlaceData.STATUS.FILLED) {
			iSlot = pdataset.ToppingSozaiPlaceDataList.IndexOf(spdata);
		} else if (iSlot < 0 && pdataset.isUsedFull()) {
			MessageDialog.ShowMessage("トッピングはもうのせられないぜ！");
			return;
		}
		pdataset.preparePlaceNumber(n, iSlot);
		pdataset.addToppingSozai(n, topping, pdataset.getFrontZIndex(), rotation);
		SoundManager.PlaySE("se32");
	}

	/// <summary>
	/// A free place of the bowl, drawn at random as the omakase does; -1 when none turns up.
	/// </summary>
	private int getFreeStarNumber()
	{
		for (int i = 0; i < 100; i++) {
			int n = dragTargetGroup.getRandomStar().placeNumber;
			if (!pdataset.isPlaceNumberUsed(n)) {
				return n;
			}
		}
		return -1;
	}

	/// <summary>
	/// The place under the finger, -1 for none. A slot card gives the place of its topping, or a
	/// new place together with the card's spot when it is empty.
	/// </summary>
	private int getDropPlaceNumber(out int slot)
	{
		slot = -1;
		if (isSellingEditor) {
			RamenEditorDragTargetStar star = pick<RamenEditorDragTargetStar>();
			return star != null ? star.placeNumber : -1;
		}

		RamenEditorToppingCard card = pick<RamenEditorToppingCard>();
		if (card == null || card.placementDataRef == null) {
			return -1;
		}
		switch (card.placementDataRef.Status) {
		case RamenEditorSozaiPlaceData.STATUS.FILLED:
			return card.placementDataRef.PlaceNumber;
		case RamenEditorSozaiPlaceData.STATUS.AVAILABE:
			slot = pdataset.ToppingSozaiPlaceDataList.IndexOf(card.placementDataRef);
			return pdataset.getAvailablePlaceNumber();
		}
		return -1;
	}

	/// <summary>
	/// The first object of type T under the finger, as the UI camera sees it.
	/// </summary>
	private T pick<T>() where T : Component
	{
		Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
		foreach (RaycastHit hit in Physics.RaycastAll(ray, float.MaxValue)) {
			T found = hit.collider.GetComponent<T>();
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Every held soup, noodle and topping, also those used up.
	/// </summary>
	private RamenEditorItemDataHolder makeItemDataHolder()
	{
		RamenEditorItemDataHolder holder = new RamenEditorItemDataHolder();
		UserItemList itemList = StatusAccessor.Status.MyStatus.ItemList;
		for (int i = 1; i < 7; i++) {
			foreach (UserItemSoup soup in itemList.GetItems<UserItemSoup>(i.ToString())) {
				RamenEditorSozaiCardSkelton skelton = new RamenEditorSozaiCardSkelton();
				skelton.initWithUserItemSoup(soup);
				holder.array3.Add(skelton);
			}
			foreach (UserItemNoodle noodle in itemList.GetItems<UserItemNoodle>(i.ToString())) {
				RamenEditorSozaiCardSkelton skelton = new RamenEditorSozaiCardSkelton();
				skelton.initWithUserItemNoodle(noodle);
				holder.array2.Add(skelton);
			}
			foreach (UserItemTopping topping in itemList.GetItems<UserItemTopping>(i.ToString())) {
				RamenEditorSozaiCardSkelton skelton = new RamenEditorSozaiCardSkelton();
				skelton.initWithUserItemTopping(topping);
				holder.array4.Add(skelton);
			}
		}
		holder.isGet3 = true;
		holder.isGet2 = true;
		holder.isGet4 = true;
		return holder;
	}

	private void changeTab(int index)
	{
		tabIndex = index;
		writeClientDataOfSwitch(true);
		showSelectedSozaiBase(null);
		dispSozaiCards();
	}

	private void dispSozaiCards()
	{
		clearSozaiCards();
		foreach (RamenEditorSozaiCardSkelton skelton in itemDataHolder.allArrayArray[tabIndex]) {
			GameObject go = Instantiate(sozaiCardPrefab) as GameObject;
			go.transform.parent = sozaiGrid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			RamenEditorSozaiCard card = go.GetComponent<RamenEditorSozaiCard>();
			card.skeltonref = skelton;
			card.disp(isSpecialItem(skelton.itemID));
			sozaiCards.Add(card);
		}
		sozaiGrid.GetComponent<UIGrid>().Reposition();
	}

	private void clearSozaiCards()
	{
		foreach (RamenEditorSozaiCard card in sozaiCards) {
			if (card != null) {
				Destroy(card.gameObject);
			}
		}
		sozaiCards.Clear();
	}

	/// <summary>
	/// Works out the ramen again and draws it: the numbers, the slot cards and the bowl.
	/// </summary>
	protected void refresh()
	{
		pdataset.calcparam();

		setLabel(labelUmasa, (pdataset.totalAjiNiku + pdataset.totalAjiGyokai + pdataset.totalAjiYasai).ToString());
		setLabel(labelPrice, pdataset.totalPrice.ToString());
		setLabel(labelCount, pdataset.ZaikoCount.ToString());
		setLabel(labelRamenName, pdataset.RamenName);
		setLabel(labelMultiplier, totalMultiplier().ToString("0.0"));
		int[] values = {
			pdataset.totalAjiNiku, pdataset.totalAjiGyokai, pdataset.totalAjiYasai,
			pdataset.totalKonomiAbura, pdataset.totalKonomiKoku, pdataset.totalKonomiShigeki
		};
		for (int i = 0; i < labelParams.Length && i < values.Length; i++) {
			setLabel(labelParams[i], values[i].ToString());
		}

		for (int i = 0; i < toppingCards.Length; i++) {
			RamenEditorToppingCard card = toppingCards[i];
			card.placementDataRef = i < pdataset.ToppingSozaiPlaceDataList.Count ? pdataset.ToppingSozaiPlaceDataList[i] : null;
			card.slotPositionNum = i;
			card.requiredCountForDemae = isSellingEditor ? pdataset.ZaikoCount : 1;
			card.reset();
			card.disp();
		}

		ramenBuilder.putRamen(pdataset);
		if (isSellingEditor) {
			RamenEditorToppingObjectGroup.instance.dispWithPlacementDataSet(pdataset);
		}
	}

	private static void setLabel(UILabel label, string text)
	{
		if (label != null) {
			label.text = text;
		}
	}

	#endregion
}
