/*
 * Drives one topping slot card in the ramen editor. disp reads the bound placement data's status,
 * then sets the labels, lock badges, coming-soon icon and thumbnail, and starts an icon texture
 * load that OnAssetLoaded finishes. refreshHaveCount updates only the stock count from the
 * player's item list. dispShoppableButton gates the purchase button by player level. A press on
 * the card hands control to whichever editor root matches the current usage.
 */
using UnityEngine;

/// <summary>
/// トッピングのスロットカードのコントローラ
/// </summary>
public class RamenEditorToppingCard:MonoBehaviour{

	public EDITOR_TYPE editorType;

	/// <summary>
	/// サムネイル表示エリア
	/// </summary>
	public UISprite iconSprite;

	[HideInInspector]
	public string iconURL;

	/// <summary>
	/// ラベル：アイテム名
	/// </summary>
	public UILabel labelOfItemname;

	/// <summary>
	/// ラベル：旨み
	/// </summary>
	public UILabel labelOfUmasa;

	/// <summary>
	/// ラベル：持っている数
	/// </summary>
	public UILabel labelOfHaveCount;

	/// <summary>
	/// ラベル
	/// </summary>
	public UILabel labelOfLevelLock;
	
	public UISprite iconPleaseSelect;

	public UISprite levelLockBase;

	public UISprite levelLockFukidashi;

	public GameObject attachTarget;

	/// <summary>
	/// サムネイル背景
	/// </summary>
	public GameObject thumbnailbase;

	public GameObject comingsoonicon;

	public GameObject baseUmasaPoint;

	/// <summary>
	/// 持っている数の背景
	/// </summary>
	public GameObject baseHaveCount;

	public RamenEditorSozaiPlaceData placementDataRef;

	public int slotPositionNum;

	public enum EDITOR_TYPE {
		NORMAL,						// 通常
		MOTENASHI,					// おもてなし
		DEMAE,						// 出前限定
		TOWERNORMAL,				// おためし
		TOWERBOSS					// ボスへの挑戦
	}

	void Start () {
	
	}
	
	void Update () {
	}

	/// <summary>
	/// リセットします
	/// </summary>
	public void reset () {
		// Returns the card to its empty look: blank labels, the please-select icon on, and lock
		// badges, coming-soon icon and yellow base off. The thumbnail and count backgrounds are
		// left as they are.
		labelOfItemname.text    = string.Empty;
		labelOfUmasa.text       = string.Empty;
		labelOfHaveCount.text   = string.Empty;
		labelOfLevelLock.text   = string.Empty;
		
		iconPleaseSelect.enabled= true;
		levelLockBase.enabled   = false;
		levelLockFukidashi.enabled= false;
		comingsoonicon.SetActive(false);
		setVisibleOfYellowBase(false);
	}

	/// <summary>
	/// ステータスをチェックして描画を切り替えます
	/// </summary>
	public void disp(){
		// The old icon is destroyed before any status check, so even a card with no placement data
		// ends with the empty thumbnail background showing.
		resetThumbnail();

		// dataのstatusをみて、各コンポーネントの状態を調整する
		if (placementDataRef == null) {
			return;
		}

		// A status with no case here leaves the components as they were after resetThumbnail.
		switch (placementDataRef.Status) {
		case RamenEditorSozaiPlaceData.STATUS.FILLED:
			baseHaveCount.SetActive(true);
			baseUmasaPoint.SetActive(true);
			RamenLabelUtils.setLabelOfItemName2linesInEditor(labelOfItemname, placementDataRef.Sozaidataref.Topping.ItemName, 24);
			dispUmasa(placementDataRef.Sozaidataref.Topping.Umasa);
			// At or above requiredCountForDemae the count uses the normal label, and below it the
			// red one; with a requirement of 2, a count of 1 shows red.
			if (placementDataRef.Sozaidataref.HasCount >= requiredCountForDemae) {
				RamenLabelUtils.setLabelOfItemHaveCount(labelOfHaveCount, placementDataRef.Sozaidataref.HasCount, baseHaveCount.GetComponent<UISprite>());
			} else {
				RamenLabelUtils.setLabelOfItemHaveCountRed(labelOfHaveCount, placementDataRef.Sozaidataref.HasCount, baseHaveCount.GetComponent<UISprite>());
			}
			labelOfLevelLock.text   = string.Empty;
			
			iconPleaseSelect.enabled= true;
			levelLockBase.enabled   = false;
			levelLockFukidashi.enabled= false;
			iconPleaseSelect.enabled= false;
			comingsoonicon.SetActive(false);
			// The load is tied to attachTarget and reports back through OnAssetLoaded, which
			// resizes what ends up under it.
			iconURL = placementDataRef.Sozaidataref.Topping.IconURL;
			NetLog.Log.d("iconURL=" + iconURL);
			TextureLoader.LoadTexture(attachTarget, placementDataRef.Sozaidataref.Topping.IconURL, OnAssetLoaded, 1, true);
			break;
		case RamenEditorSozaiPlaceData.STATUS.AVAILABE:
			baseHaveCount.SetActive(false);
			baseUmasaPoint.SetActive(false);
			labelOfItemname.text    = string.Empty;
			labelOfUmasa.text       = string.Empty;
			labelOfHaveCount.text   = string.Empty;
			labelOfLevelLock.text   = string.Empty;
			
			iconPleaseSelect.enabled= true;
			levelLockBase.enabled   = false;
			levelLockFukidashi.enabled= false;
			comingsoonicon.SetActive(false);
			break;
		case RamenEditorSozaiPlaceData.STATUS.LEVELUP_REQUIRED:
			baseHaveCount.SetActive(false);
			baseUmasaPoint.SetActive(false);
			labelOfItemname.text    = string.Empty;
			labelOfUmasa.text       = string.Empty;
			labelOfHaveCount.text   = string.Empty;
			// The lock badge shows the slot's NeedLevel as text.
			labelOfLevelLock.text   = placementDataRef.NeedLevel.ToString();
			iconPleaseSelect.enabled= false;
			levelLockBase.enabled   = true;
			levelLockFukidashi.enabled= true;
			comingsoonicon.SetActive(false);
			break;
		case RamenEditorSozaiPlaceData.STATUS.COMING_SOON:
			baseHaveCount.SetActive(false);
			baseUmasaPoint.SetActive(false);
			labelOfItemname.text    = string.Empty;
			labelOfUmasa.text       = string.Empty;
			labelOfHaveCount.text   = string.Empty;
			labelOfLevelLock.text   = string.Empty;
			iconPleaseSelect.enabled= false;
			levelLockBase.enabled   = false;
			levelLockFukidashi.enabled= false;
			comingsoonicon.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// サムネイルに任意の旨みを表示
	/// </summary>
	/// <param name="n"></param>
	public void dispUmasa(int n) {
		RamenLabelUtils.setLabelOfUmasaPoint(labelOfUmasa, n);
	}

	/// <summary>
	/// 造作在庫数を更新する
	/// </summary>
	public void refreshHaveCount() {
		switch (placementDataRef.Status) {
		case RamenEditorSozaiPlaceData.STATUS.FILLED:
			// placementDataRef must be set, and the lookup must find the item. The fresh count is
			// written back into the placement data, so a later disp shows the same number.
			UserItemTopping uit = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>(placementDataRef.Sozaidataref.ItemId);
			placementDataRef.Sozaidataref.HasCount = uit.HasCount;			// 所持数の更新

			if (uit.HasCount >= requiredCountForDemae) {
				RamenLabelUtils.setLabelOfItemHaveCount(labelOfHaveCount, uit.HasCount, baseHaveCount.GetComponent<UISprite>());
			} else {
				RamenLabelUtils.setLabelOfItemHaveCountRed(labelOfHaveCount, uit.HasCount, baseHaveCount.GetComponent<UISprite>());
			}
			break;
		case RamenEditorSozaiPlaceData.STATUS.AVAILABE:
			labelOfHaveCount.text = string.Empty;
			break;
		default:
			// nop
			break;
		}
	}

	/// <summary>
	/// 購入ボタンの表示切替とクリックインタラクション可/不可の切り替えを行います
	/// </summary>
	/// <param name="showhide">true=表示</param>
	/// <param name="shoppable">true=クリック可</param>
	public void dispShoppableButton(bool showhide, bool shoppable, int limitShopLevel) {
		// The level gate overrides the caller: with limitShopLevel 10 and player level 8, the
		// button can still be shown but is not clickable.
		if (limitShopLevel > StatusAccessor.Status.MyStatus.Level) {
			shoppable = false;
		}

		if (shiireButton == null) {
			return;
		}
		shiireButton.SetActive(showhide);
		shiireButton.GetComponent<SGButton>().isEnabled = shoppable;
	}
	
	/// <summary>
	/// サムネイル読み込み完了時
	/// </summary>
	public void OnAssetLoaded(bool success, Object obj) {
		if (!success) {
			return;
		}
		
		// The placeholder background is hidden only on success; on failure it stays visible and
		// nothing else changes.
		thumbnailbase.SetActive(false);
		
		GameObject item = obj as GameObject;
		iconSprite = item.GetComponent<UISprite>();
		// Every child of attachTarget is scaled to 114 by 114, not only the new one.
		for (int i=0; i<attachTarget.transform.childCount; i++) {
			attachTarget.transform.GetChild(i).localScale = new Vector3(114, 114, 1);
		}
	}
	
	private void resetThumbnail(){
		iconSprite=null;
		// The loaded icon children are destroyed and the background shown again, which restores
		// the placeholder before a new load.
		SGUtils.DestroyChildren(attachTarget);
		thumbnailbase.SetActive(true);
	}

	private void OnPress (bool b) {
		
		// Only the press-down edge acts; release is ignored. Each usage routes to its own editor
		// root singleton, and unlisted usages do nothing.
		if (b) {
			switch (RamenEditorParam.usage) {
			case RamenEditorParam.USAGE.SAKUSEI:
				RamenEditorRoot.instance.toppingSlotCardTapped();
				break;
			case RamenEditorParam.USAGE.MOTENASHI:
				RamenEditorMotenashiRoot.instance.toppingSlotCardTapped();
				break;
			case RamenEditorParam.USAGE.DEMAE:
				RamenEditorDemaeRoot.instance.toppingSlotCardTapped();
				break;
			case RamenEditorParam.USAGE.TOWERBOSS:
				RamenEditorTowerBossRoot.instance.toppingSlotCardTapped();
				break;
			case RamenEditorParam.USAGE.TOWERNORMAL:
				RamenEditorTowerNormalRoot.instance.toppingSlotCardTapped();
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Stock needed for the count to show in the normal colour; smaller counts are drawn red by
	/// disp and refreshHaveCount.
	/// </summary>
	public int requiredCountForDemae;

	public GameObject shiireButton;
	public GameObject yellowBase;

	/// <summary>
	/// トッピング情報更新時の処理
	/// </summary>
	public void setVisibleOfYellowBase(bool b = false) {
		// Cards without a yellow base ignore the call; the default argument hides it.
		if (yellowBase == null) {
			return;
		}
		yellowBase.SetActive(b);
	}
}
