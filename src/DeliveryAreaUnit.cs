/*
 * One tappable delivery area tile. initialize puts it under the given container, places it by slot
 * index and makes drags on it scroll the panel, then calls InitializeView. InitializeView loads
 * the area button and title textures and switches the time, lock, finish, labor and new badges on
 * or off from the item's lock, completion and labor fields. Tapping records the item in
 * DeliveryManager and opens DialogDelivery. For special areas, the first tap also stores a seen
 * marker in ClientData, which hides the new badge here and affects
 * DeliveryManager.GetIsExistNewSpDeliveryArea.
 */
using System;
using UnityEngine;

public class DeliveryAreaUnit : MonoBehaviour
{
	/// <summary>
	/// Set only through InitializeView; read by Delivery's search by DeliveryId and by the click
	/// handler.
	/// </summary>
	public APIDeliveryDeliveryList.DeliveryItem ItemDelivery {get; private set; }

	private void Start()
	{
	}
	
	private void Update()
	{
	}

	public void initialize(APIDeliveryDeliveryList.DeliveryItem iItemDelivery, GameObject iTarget, int iPosIndex)
	{
		// Scale is reset to one after reparenting so the tile keeps its prefab size under the
		// container.
		base.gameObject.transform.parent = iTarget.transform;
		base.gameObject.transform.localScale = Vector3.one;
		
		if (!iItemDelivery.GetIsSpecial()) {
			// Normal tiles fill three columns, row by row: slot 4 gives column 1, row 1, so x =
			// OFFSET_X and y = -OFFSET_Y.
			int i = iPosIndex % 3;
			int j = iPosIndex / 3;
			base.gameObject.transform.localPosition = new Vector3(AreaUnit.PREFECTURE_OFFSET_X * (float)i, AreaUnit.PREFECTURE_OFFSET_Y * (-(float)j), -0.1f);
		}
		else {
			// Special tiles form a single column at x = OFFSET_X, with one row per slot.
			base.gameObject.transform.localPosition = new Vector3(AreaUnit.PREFECTURE_OFFSET_X, AreaUnit.PREFECTURE_OFFSET_Y * (-(float)iPosIndex), -0.1f);
		}
		
		// 移動するタッチはSGButtonではなくここに格納します。
		base.gameObject.GetComponent<SGButton>().target = base.gameObject;
		// Makes drags that start on the tile scroll the surrounding panel.
		base.gameObject.AddComponent<UIDragPanelContents>();
		
		base.gameObject.SetActive(true);
		
		// タッチ領域拡張
		base.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.0f, -10.0f);

		this.InitializeView(iItemDelivery);
	}

	public void InitializeView(APIDeliveryDeliveryList.DeliveryItem iItemDelivery)
	{
		this.ItemDelivery = iItemDelivery;

		bool lockedLevel = iItemDelivery.GetIsLevelLock();
		// A delivery counts as finished once its CompletionTime is non-zero and at or before the
		// server-adjusted current time; a CompletionTime of zero never counts as finished.
		bool finish = iItemDelivery.CompletionTime != 0L && APIBase.GetEpochMillsAdjustServer() >= iItemDelivery.CompletionTime;

		GameObject target;
		
		// 地域ボタンをセット
		target = transform.FindChild("Attach_AreaButton").gameObject;
		// The texture name is the shape, an underscore, the id and an optional "g"; for example, a
		// level-locked normal area with DeliveryId "5" loads "s_5g.png".
		string shapeName = (!iItemDelivery.GetIsSpecial()) ? "s" : "l";
		string colorName = (!iItemDelivery.GetIsSpecial() && lockedLevel) ? "g" : String.Empty;
		
		bool isPrepareTime = false;
		// A special area with no labor assigned and IsEnable false gets the "g" texture and the
		// time lock icon; a level lock alone does not grey out a special area.
		if (iItemDelivery.GetIsSpecial() && (iItemDelivery.TaskLaborID == null || iItemDelivery.TaskLaborID == string.Empty)) {
			if (iItemDelivery.IsEnable == false) {
				colorName = "g";
				isPrepareTime = true;
			}
		}
		
		SGUtils.DestoroyChildrenAndLoadTexture(target, URLs.DeliveryURL + "areabutton/" + shapeName + "_" + iItemDelivery.DeliveryId + colorName + ".png", new TextureLoader.OnTextrueLoadedDelegate(this.OnLoadPrefectureButton), true, false);
		
		// 地域タイトルをセット
		if (!iItemDelivery.GetIsSpecial()) {
			// Only normal areas have a separate title texture, and both loads use the same
			// callback.
			target = transform.FindChild("Attach_AreaTitle").gameObject;
			SGUtils.DestoroyChildrenAndLoadTexture(target, URLs.DeliveryURL + "areatitle/p_" + iItemDelivery.DeliveryId + ".png", new TextureLoader.OnTextrueLoadedDelegate(this.OnLoadPrefectureButton), true, false);
		}

		// 時間を表示
		transform.FindChild("Label_Time").gameObject.SetActive(!lockedLevel && !finish);
		// The time display and the lock display never show together, and both are hidden once the
		// delivery is finished.
		transform.FindChild("TimeBase").gameObject.SetActive(!lockedLevel && !finish);

		// ロックを表示
		transform.FindChild("LevelLockIcon").gameObject.SetActive(lockedLevel && !finish);
		transform.FindChild("Label_LockLevel").gameObject.SetActive(lockedLevel && !finish);

		if (lockedLevel && !finish) {
			transform.FindChild("Label_LockLevel").GetComponent<UILabel>().text = iItemDelivery.ReleaseLevel.ToString();
		}

		if (!lockedLevel && !finish) {
			string timeStr = String.Empty;
			// With a labor assigned, the label shows the seconds left until CompletionTime;
			// without one, it shows the area's full DeliveryTime. Both start in milliseconds.
			if (iItemDelivery.TaskLaborID != null && iItemDelivery.TaskLaborID != String.Empty) {
				long leftMills = iItemDelivery.CompletionTime - APIBase.GetEpochMillsAdjustServer();
				var leftSec = leftMills / 1000;
				timeStr = SGUtils.getMinimumTimeStringBySeconds(leftSec);
			}
			else {
				timeStr = SGUtils.getTimeStringBySeconds(iItemDelivery.DeliveryTime / 1000L, true);
			}
			transform.FindChild("Label_Time").GetComponent<UILabel>().text = timeStr;
		}
		
		if (iItemDelivery.GetIsSpecial()) {
			transform.FindChild("TimeLockIcon").gameObject.SetActive(isPrepareTime);
		}

		// 配達完了を表示
		transform.FindChild("FinishIcon").gameObject.SetActive(finish);
		
		NetLog.Log.d("DeliveryAreaUnit.Initialize iItemDelivery.TaskLaborID:", iItemDelivery.TaskLaborID, " deliveryId:", iItemDelivery.DeliveryId);
		// The labor icon shows only when a labor is assigned.
		if (iItemDelivery.TaskLaborID != null && iItemDelivery.TaskLaborID != String.Empty) {
			transform.FindChild("LaborIconForDelivery").GetComponent<LaborIcon>().Initialize(iItemDelivery.TaskLaborID);
		}
		else {
			transform.FindChild("LaborIconForDelivery").gameObject.SetActive(false);
		}

		if (iItemDelivery.GetIsSpecial()) {
			// DeliveryType 2 shows the remaining time from GetLeftTimeStr; other special types
			// hide the left-time label and its base.
			if (iItemDelivery.DeliveryType == 2) {
				NetLog.Log.d("DeliveryAreaUnit.initialize 期間限定:", APIBase.GetEpochMillsAdjustServer(), iItemDelivery.ExpireDate);
				transform.FindChild("Label_LeftTime").GetComponent<UILabel>().text = iItemDelivery.GetLeftTimeStr();
			}
			else {
				transform.FindChild("LeftTimeBase").gameObject.SetActive(false);
				transform.FindChild("Label_LeftTime").gameObject.SetActive(false);
			}
		}

		// NewIconのデータ
		if (iItemDelivery.GetIsSpecial()) {
			// An empty stored string means the player has not yet opened this special area.
			bool show = StatusAccessor.Status.MyStatus.ClientData.GetString("delivery" + this.ItemDelivery.DeliveryId, string.Empty) == string.Empty;
			transform.FindChild("NewIcon").gameObject.SetActive(show);
		}
	}
	
	private void OnClickAreaButton()
	{
		// Taps on level-locked normal areas are ignored; special areas open the dialog even when
		// level-locked.
		if (this.ItemDelivery.GetIsLevelLock() && !this.ItemDelivery.GetIsSpecial()) return;

		DeliveryManager.Instance.SelectedDeliveryItem = this.ItemDelivery;
		DialogDelivery.Show(this.ItemDelivery);

		if (this.ItemDelivery.GetIsSpecial()) {
			// The first tap on a special area writes "t" under "delivery" + DeliveryId and saves
			// ClientData at once, so the badge stays hidden on later visits.
			if (StatusAccessor.Status.MyStatus.ClientData.GetString("delivery" + this.ItemDelivery.DeliveryId, string.Empty) == string.Empty) {
				StatusAccessor.Status.MyStatus.ClientData.SetString("delivery" + this.ItemDelivery.DeliveryId, "t");
				StatusAccessor.Status.MyStatus.ClientData.Save();
				
				transform.FindChild("NewIcon").gameObject.SetActive(false);
			}
		}
	}
	
	private void OnLoadPrefectureButton(bool success, UnityEngine.Object obj)
	{
		if (success) {
			// After a successful load, the AreaBase placeholder is hidden and the loaded object
			// moves to the local origin; after a failed load, the placeholder stays.
			transform.FindChild("AreaBase").gameObject.SetActive(false);

			(obj as GameObject).transform.localPosition = new Vector3(0, 0);
		}
	}
}
