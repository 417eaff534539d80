/*
 * Runs the coin shop scene. OnShowScene finds the "Purchase" object, asks its RamenIAB component
 * to prepare against this scene's game object, and publishes this instance through the static
 * Self. It also opens the age dialog once and lays out the Tapjoy, Cyber and GetFree buttons from
 * server flags. The handler methods in the RamenIAB region then build the product grid and report
 * purchase results. Tapjoy placement events are subscribed only while enabled: a request raises
 * the input-blocking Disabler, which the failure, empty-content or dismiss handlers lower, and BGM
 * is muted while content shows. The static queue delegates and ProductItem reach the purchase
 * object through Self, so OnShowScene must have run first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BuyRacoin : SceneController {
	public GameObject purchaseObj;
	public List<GameObject> itemObjList = new List<GameObject>();

	public GameObject banner;
	public UIGrid grid;

	public GameObject productItemPrefab;

	public int racoinTM = 0;

	/// <summary>
	/// Set by ShowAgeLimit, so later shows on the same instance do not reopen the age dialog.
	/// </summary>
	public bool AgeLimit = false;

	/// <summary>
	/// Passed to MessageDialog as the OK callback; it reads purchaseObj through Self, so both must
	/// still be set when the dialog is answered.
	/// </summary>
	public static DialogManager.DialogManagerDelegate iOSGetQueue = delegate(Component aSender, Hashtable aData) {
		Self.purchaseObj.GetComponent<RamenStoreKit>().ProcessQueue();
	};

	public static DialogManager.DialogManagerDelegate androidGetQueue = delegate(Component aSender, Hashtable aData) {
		Self.purchaseObj.GetComponent<RamenIAB>().ProcessQueue();
	};

	/// <summary>
	/// Assigned in OnShowScene to the last shown instance; ProductItem and DialogSelectAgeLimit use
	/// it to purchase or close the shop.
	/// </summary>
	public static BuyRacoin Self {
		get;
		private set;
	}

	/// <summary>
	/// BGM state captured when Tapjoy content shows, so the dismiss handler can turn music back on.
	/// </summary>
	private bool _sound = false;
	void OnEnable()
	{
		// Each subscription is removed in OnDisable, so the static events stop calling this scene
		// once it is disabled.
		TapjoyUnity.TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TapjoyUnity.TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
		TapjoyUnity.TJPlacement.OnContentReady += HandlePlacementContentReady;
		TapjoyUnity.TJPlacement.OnContentShow += HandlePlacementContentShow;
		TapjoyUnity.TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
	}

	void OnDisable()
	{
		TapjoyUnity.TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
		TapjoyUnity.TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
		TapjoyUnity.TJPlacement.OnContentReady -= HandlePlacementContentReady;
		TapjoyUnity.TJPlacement.OnContentShow -= HandlePlacementContentShow;
		TapjoyUnity.TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
	}

	public void HandleShowOffers()
	{
		NetLog.Log.d("HandleShowOffers");
	}
	
	public void HandleShowOffersFailure(string error)
	{
		NetLog.Log.d("HandleShowOffersFailure: " + error);
	}

	protected override string GetSoundName()
	{
		return "bgm05_shop_roughmix";
	}

	public override void OnShowScene(RamenPacket packet)
	{
		// Prepare runs only when the object is found; the product list and the Prepared handlers
		// come from that call.
		purchaseObj = GameObject.Find("Purchase");
		if(purchaseObj != null) {
			purchaseObj.GetComponent<RamenIAB>().Prepare(this.gameObject);
		}

		Self = this;

		ShowAgeLimit();
		// Tapjoy starts hidden, and OnPurchasePrepared may show it later. With fs_carw_shop on and
		// offers off, Tapjoy moves to Cyber's spot and Cyber to GetFree's spot, filling the gap
		// left by the hidden GetFree. With the flag off, Tapjoy takes the hidden Cyber's spot, or
		// GetFree's spot when offers are off.
		SGUtils.FindRecursive(this.gameObject, "Tapjoy").SetActive(false);
		SGUtils.FindRecursive(this.gameObject, "Cyber").SetActive(StatusAccessor.Status.ServerStatus.GetBool("fs_carw_shop", false));
		if(StatusAccessor.Status.ServerStatus.GetBool("fs_carw_shop", false)) {
			if(!NoahUtils.OfferEnabled) {
				SGUtils.FindRecursive(this.gameObject, "Tapjoy").transform.localPosition = SGUtils.FindRecursive(this.gameObject, "Cyber").transform.localPosition;
				SGUtils.FindRecursive(this.gameObject, "Cyber").transform.localPosition = SGUtils.FindRecursive(this.gameObject, "GetFree").transform.localPosition;
			}
		}
		else {
			SGUtils.FindRecursive(this.gameObject, "Tapjoy").transform.localPosition = SGUtils.FindRecursive(this.gameObject, "Cyber").transform.localPosition;
			if(!NoahUtils.OfferEnabled) {
				SGUtils.FindRecursive(this.gameObject, "Tapjoy").transform.localPosition = SGUtils.FindRecursive(this.gameObject, "GetFree").transform.localPosition;
			}
		}
		SGUtils.FindRecursive(this.gameObject, "GetFree").SetActive(NoahUtils.OfferEnabled);
	}

	public override void OnHideScene(RamenPacket packet)
	{

	}

	//年齢制限、購入制限の画面
	private void ShowAgeLimit()
	{
		// Guard so the dialog opens at most once while the flag stays true.
		if(AgeLimit == true) {
			return;
		}
		
		AgeLimit = true;
		DialogSelectAgeLimit.Show ();
	}

	// 閉じるボタン用
	public void Close()
	{
		RamenPacket packet = new RamenPacket(string.Empty);
		RemoveSelf(packet);
	}

	// シーンタイトルバーのBACKボタン用
	public override void PressBack()
	{
		Close();
	}

	public void OnBannerClick()
	{
		GameObject dialog = Instantiater.Create("BuyRacoinBannerDialog");
		DialogManager.Instance.Show(dialog, null, 0);
	}
	
	public void OnGetFreeClick()
	{
		NoahUtils.ShowOffer ();
	}

	public void OnCyber()
	{
		Loader loader = Loader.Instance;
		loader.CallCyber();
	}

	// A simple user interface wrapper for requesting content for a Tapjoy placement and displaying it.
	public void OnTapjoy()
	{
		NetLog.Log.d("OnTapjoy");
		// The Disabler raised here stays up until the failure handler, the content-ready handler
		// without content, or the dismiss handler hides it.
		string placemenName = StatusAccessor.Status.ServerStatus.GetString("tapjoy_placement", string.Empty);
		TapjoyUnity.TJPlacement placement = TapjoyUnity.TJPlacement.CreatePlacement(placemenName);
		placement.RequestContent();
		Disabler.Show (true, true);
	}

	//	Tapjoy Events
	
	// プレースメントリクエストが成功
	public void HandlePlacementRequestSuccess(TapjoyUnity.TJPlacement placement)
	{
	}
	
	// プレースメントリクエストが失敗
	public void HandlePlacementRequestFailure(TapjoyUnity.TJPlacement placement, string error)
	{
		Disabler.Hide();
		
		MessageDialog.ShowMessage(error, null, false, null);
	}
	
	// プレースメントのコンテンツが取得で回る
	public void HandlePlacementContentReady(TapjoyUnity.TJPlacement placement)
	{
		// Without content, no dismiss event follows, so the overlay is lowered here; otherwise it
		// stays until dismiss.
		if(placement.IsContentAvailable()) {
			placement.ShowContent();
		}
		else {
			Disabler.Hide();
		}
	}
	
	// プレースメントのコンテンツが表示
	public void HandlePlacementContentShow(TapjoyUnity.TJPlacement placement)
	{
		_sound = SoundManager.EnableBGM;
		SoundManager.EnableBGM = false;
	}
	
	// プレースメントのコンテンツが閉じる
	public void HandlePlacementContentDismiss(TapjoyUnity.TJPlacement placement)
	{
		// Music is turned back on only if it was on when content appeared; if it was already off,
		// it stays off.
		if(_sound) {
			SoundManager.EnableBGM = _sound;
		}
		Disabler.Hide();
	}

	#region RamenIAB handler
	// 購入の情報が取れたときに呼ばれる.
	void OnPurchasePrepared(System.Object obj)
	{
		Disabler.Hide();
		Transition.Hide(null, 0L);
		// The image name follows the pattern id; pattern 3, for example, loads
		// "imagedata/banner/buyracoin3.png".
		TextureLoader.LoadTexture(banner, URLs.ResURL + "imagedata/banner/buyracoin" + APIPlatformSaGetProducts.MaxPatternId + ".png", null, 1, true);
		NetLog.Log.d("OnPurchasePrepared");

		string text = "完了していないラーコインの購入を確認します\n（追加の支払いは発生しません）";
		// Pending queue entries prompt a message whose OK callback runs RamenIAB.ProcessQueue
		// through androidGetQueue.
		if(purchaseObj.GetComponent<RamenIAB>().GetQueue() > 0) {
			MessageDialog.ShowMessage(text, androidGetQueue, false, null);
		}

		List<APIPlatformSaGetProducts.Product> products = obj as List<APIPlatformSaGetProducts.Product>;
		// The product rows are built only the first time; later calls update the existing rows in
		// order, adding rows or hiding unused ones when the product count changes.
		if(itemObjList.Count <= 0) {
			foreach(APIPlatformSaGetProducts.Product product in products) {
				GameObject productItem = Instantiate(productItemPrefab) as GameObject;
				productItem.GetComponent<ProductItem>().SetItem(product);
				productItem.transform.parent = grid.transform;
				productItem.transform.localScale = Vector3.one;
				itemObjList.Add(productItem);
			}
		}
		else {
			// Trace: with 3 existing rows and 5 products, rows 0 to 2 are reused and 2 rows are
			// created; with 2 products, row 2 is hidden.
			int i = 0;
			foreach(APIPlatformSaGetProducts.Product product in products) {
				if(i >= itemObjList.Count) {
					GameObject productItem = Instantiate(productItemPrefab) as GameObject;
					productItem.transform.parent = grid.transform;
					productItem.transform.localScale = Vector3.one;
					itemObjList.Add(productItem);
				}
				itemObjList[i].SetActive(true);
				itemObjList[i].GetComponent<ProductItem>().SetItem(product);
				i++;
			}
			for(; i < itemObjList.Count; i++) {
				itemObjList[i].SetActive(false);
			}
		}

		// Shown only when the product response marks offers and the server flag fs_tapjoy_shop is
		// on.
		SGUtils.FindRecursive(this.gameObject, "Tapjoy").SetActive(APIPlatformSaGetProducts.IsOffer && StatusAccessor.Status.ServerStatus.GetBool("fs_tapjoy_shop", false));
		// Re-lays out the grid after rows were added, reparented or hidden.
		grid.Reposition();
	}

	// 購入の情報が取れなかったときに呼ばれる.
	void OnPurchasePreparedError()
	{
		Disabler.Hide();
		Transition.Hide(null, 0L);
		MessageDialog.ShowMessage("アイテム一覧の取得に失敗しました");

		SGUtils.FindRecursive(this.gameObject, "Tapjoy").SetActive(false);
	}

	// 購入に失敗したときに呼ばれる.
	void OnPurchaseFailed()
	{
		NetLog.Log.d("OnPurchaseFailed");
		Disabler.Hide();
		MessageDialog.ShowMessage("購入は失敗しました");
	}

	// ユーザーが購入をキャンセルしたときに呼ばれる.
	void OnPurchaseCancelled()
	{
		NetLog.Log.d("OnPurchaseCancelled");
		Disabler.Hide();
		MessageDialog.ShowMessage("購入はキャンセルされました");
	}

	// 購入が成功したときに呼ばれる.
	void OnPurchaseSuccessful(System.Object coinObj)
	{
		NetLog.Log.d("OnPurchaseSuccessful");

		// The coin total from the purchase result replaces the stored count rather than being
		// added to it.
		StatusAccessor.Status.MyStatus.Coin = (int)coinObj;

		MessageDialog.ShowMessage("ラーコインを購入しました！\n\nラーコイン所持数：" + StatusAccessor.Status.MyStatus.Coin + "");
		// Preparing again refreshes the rows, such as their remaining counts, and its Prepared
		// handler lowers the Disabler raised by ProductItem, which this method does not hide.
		if(purchaseObj != null) {
			purchaseObj.GetComponent<RamenIAB>().Prepare(this.gameObject);
		}
	}

	void OnPurchaseError(System.Object errorCode)
	{
		Disabler.Hide();
		Transition.Hide (0L);
		NetLog.Log.d("OnPurchaseError");
		// On OK, the pending purchase queue is processed.
		MessageDialog.ShowMessage(errorCode as string, androidGetQueue);
	}

	void OnInvaidPatternId()
	{
		Disabler.Hide ();
		Transition.Hide (0L);
		NetLog.Log.d ("OnInvaidPatternId");

		// After an invalid pattern id, the product list is requested again.
		if (purchaseObj != null) {
			purchaseObj.GetComponent<RamenIAB> ().Prepare (this.gameObject);
		}
	}
	#endregion
}
