/*
 * Runs the screen where a shop's part-time staff are assigned to work slots. Showing the scene
 * requests all staff info. When that request succeeds, Init builds the slot panel from the saved
 * work slots, builds the scrolling staff list through LaborEditAdapter, and records the starting
 * assignment in orgIdList. Deciding compares the current idList with that snapshot: an unchanged
 * assignment just closes the scene, while a changed one is sent to the server and, on success, the
 * saved slots are updated and the scene stack is popped. The chosen sort order is stored in client
 * data and reapplied on the next Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LaborEdit : SceneController, APIBase.IAPIBaseEventHandler {
	protected override string GetSoundName() {
		return "bgm06_system";
	}
	
	/// <summary>
	/// Carries "is_change_labor" back to the caller, both when OnDecide closes without changes and
	/// after the edit request succeeds.
	/// </summary>
	private RamenPacket packet = new RamenPacket(string.Empty, null);

	public GameObject		workLaborUnit;
	public GameObject		workpanelPosition;
	public GameObject		workLaborPanel;
	public GameObject 		workLaborPanelPrefab;
	public UIDragPanelContents		workDragPanel;
	
	public GameObject		laborUnit;				// アイテム複数行の元オブジェクト
	public GameObject		panelPosition;
	public GameObject		laborPanel;
	public GameObject 		laborPanelPrefab;
	public UIDragPanelContents		laborDragPanel;
	
	public GameObject		dragUnit;				// ドラッグ中のアイテム表示元オブジェクト
	public GameObject		dragPanel;				// ドラッグ中のアイテム表示オブジェクト
	
	public Camera           uicamera;

	public string[]			idList;					// workして良いバイトのidをつめるための配列
	public List<string>     workerIdList;
	public bool 			isDrag;					// ドラッグ中かどうか
	
	public string[]			sortStr;
	public UILabel			sortLabel;
	public int				sortIndex;

	/// <summary>
	/// Rebuilt from the fetched staff items on every sort, so it always holds fresh ItemLabor
	/// objects in the current sort order.
	/// </summary>
	private	List<ItemLabor>	itemLabor = new List<ItemLabor>();

	public int				workerCount;

	public LaborEditAdapter adapter;

	/// <summary>
	/// Non-null ids of idList in slot order, captured at the end of Init; isChanged compares
	/// against it.
	/// </summary>
	private string[]		orgIdList;

	override public void OnShowScene(RamenPacket packet) {
		APILaborAllLaborInfo.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
	}
	
	override public void OnHideScene(RamenPacket packet)
	{
		// Client data is saved before clearing, so the sort index written by OnSelectSortRule
		// survives to the next visit.
		StatusAccessor.Status.MyStatus.ClientData.Save();
		ClearStatus();
	}
	
	override public void ClearStatus()
	{
		// Destroy is deferred to the end of the frame, so childCount does not shrink during the
		// loop and every child is visited.
		for(int i=0;i<workLaborPanel.transform.childCount;i++){
			GameObject.Destroy(workLaborPanel.transform.GetChild(i).gameObject);
		}
		
		for(int i=0;i<laborPanel.transform.childCount;++i){
			GameObject.Destroy(laborPanel.transform.GetChild(i).gameObject);
		}
		laborPanel.transform.position = Vector3.zero;
	}
	
	void Start () {
		//ドラッグ中画像はstartで作成
		dragPanel	= Instantiate(dragUnit) as GameObject;
		dragPanel.transform.parent = transform;
		dragPanel.transform.localPosition = Vector3.zero;
		dragPanel.transform.localScale = Vector3.one;
		// Kept hidden until a drag needs it.
		dragPanel.SetActive(false);
	}

	/// <summary>
	/// The panels are recreated first because the slots below are parented to the new
	/// workLaborPanel, and OnSelectSortRule runs last because it needs the adapter that
	/// CreateLaborPanel assigns.
	/// </summary>
	public void Init() {
		CreateWorkerPanel();

		CreateLaborPanel();
		
		//workerのみ配置
		workerCount = StatusAccessor.Status.MyStatus.LaborWorkSlot.Count;
		
		//ドラッグ開始時には上記の配列に代入していく
		idList = new string[StatusAccessor.Status.MyStatus.ShopStatus.LaborCount];
		workerIdList = new List<string>();
		
		//従業員表示
		for(int i=0;i<StatusAccessor.Status.MyStatus.ShopStatus.LaborCount;i++) {
			GameObject tmpPanel = Instantiate(workLaborUnit, Vector3.zero, Quaternion.identity) as GameObject;
			tmpPanel.transform.parent = workLaborPanel.transform;
			tmpPanel.transform.localScale = Vector3.one;
			tmpPanel.transform.position = Vector3.zero;
			tmpPanel.name = "Slot" + i;
			
			//IDセット、働いていることにする
			tmpPanel.GetComponent<LaborEditButton>().slotId = i;
			
			if(i < workerCount) {
				tmpPanel.transform.parent = workLaborPanel.transform;
				
				//ランクイン済みのはずの入れ替え前画像を生成
				string laborId = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].ItemId;
				ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", laborId);
				
				idList[i] = laborId;
				workerIdList.Add(laborId);

				// web_root
				GameObject web_root = CreateAvatarWindow(tmpPanel);
				Root root = web_root.GetComponent<Root>();
				// The callback adjusts the avatar only on success, using the offset and scale from
				// the captured master item.
				AvatarBuilder.GetLaborAvatar(root, laborId, delegate(Avatar iAvatar, bool iSuccess) {
					if(iSuccess) {
						iAvatar.SetFace("R");
						iAvatar.SetActDir("STAND", "F");
						Avatar.ScaleAndOffset(iAvatar, labor.OffsetX, labor.OffsetY, labor.Scale);
					}
				});

				// 名前
				var nameLabel = tmpPanel.transform.FindChild("Name").GetComponent<UILabel>();
				nameLabel.text = SGUtils.TrimmingText(labor.ItemName);
				// 能力
				var abilityLabel = tmpPanel.transform.FindChild("AbilityLabel").GetComponent<UILabel>();
				abilityLabel.text = labor.Ability.ToString();
				// おもてなし
				var motenashiLabel = tmpPanel.transform.FindChild("MotenashiLabel").GetComponent<UILabel>();
				motenashiLabel.text = labor.Motenashi.ToString();
				// レア
				var rarity = tmpPanel.transform.FindChild("Rarity").gameObject;
				rarity.SetActive(true);
				rarity.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + labor.Rarity.ToString();
				
				//働ける！
				LaborEditButton laborButton = tmpPanel.GetComponent<LaborEditButton>();
				laborButton.itemId = laborId;
				laborButton.workingFlg = true;
				// Marks the slot as occupied by this id so it starts in the working state.
				laborButton.WorkOn();
			}
		}

		// Snapshot of the starting assignment with empty slots dropped; order follows slot order.
		ArrayList orgListAry = new ArrayList();
		for(int i=0;i<idList.Length;++i) {
			if(idList[i] != null) {
				orgListAry.Add(idList[i]);
			}
		}
		orgIdList = new string[orgListAry.Count];
		for(int j=0;j<orgIdList.Length;++j) {
			orgIdList[j] = orgListAry[j] as string;
		}

		// 最後の並び方式を取得して初期化する。
		sortIndex = StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.LaborSortIndex, 0);
		OnSelectSortRule(sortIndex);
	}

	private void CreateWorkerPanel() {
		// Destroying the previous instance keeps a repeated Init from stacking a second panel.
		if(workLaborPanel != null) GameObject.Destroy(workLaborPanel);
		
		workLaborPanel = Instantiate(workLaborPanelPrefab) as GameObject;
		workLaborPanel.transform.parent = workpanelPosition.transform;
		workLaborPanel.transform.localScale = Vector3.one;
		workLaborPanel.transform.localPosition = new Vector3(0, 0, 0);
		
		// Points the drag area at the new panel's draggable component; without this it would keep
		// the destroyed one.
		workDragPanel.draggablePanel = workLaborPanel.GetComponent<UIDraggablePanel>();
	}
	
	private void CreateLaborPanel() {
		if(laborPanel != null) GameObject.Destroy(laborPanel);
		
		laborPanel = Instantiate(laborPanelPrefab) as GameObject;
		laborPanel.transform.parent = panelPosition.transform;
		laborPanel.transform.localScale = Vector3.one;
		laborPanel.transform.localPosition = new Vector3(0, 0, 0);
		
		laborDragPanel.draggablePanel = laborPanel.GetComponent<UIDraggablePanel>();
		
		adapter = laborPanel.GetComponent<LaborEditAdapter>();
		// The adapter needs this back-reference because GetView reads workerIdList.
		adapter.main = this;
		
		// Items are filled later by OnSelectSortRule, which reloads again.
		adapter.ReloadItems();
	}

	/// <summary>
	/// Creates an empty child at a fixed local offset with Root sorting enabled; Init builds the
	/// staff avatar into it.
	/// </summary>
	public GameObject CreateAvatarWindow(GameObject path) {
		GameObject g = new GameObject();
		g.name = "AvatarWindow";
		g.transform.parent = path.transform;
		g.transform.localScale = Vector3.one;
		g.transform.localPosition = new Vector3(-255, 125, -3);

		Root r = g.AddComponent<Root>();
		r.Sorting = true;

		return g;
	}

	/// <summary>
	/// Only successes act here; a failed request leaves the screen as it is.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess) {
		if(iSender is APILaborAllLaborInfo) {
			if(iSuccess) {
				Transition.Hide(0);
				Init();
			}
		}
		if(iSender is APILaborUserLaborEditAll) {
			if(iSuccess) {
				// Saved slots are updated before popping; isChanged still compares idList with
				// orgIdList, so it reports true here.
				StatusAccessor.Status.MyStatus.LaborWorkSlot.ChangeLabors();
				Disabler.Hide();
				packet.SetValue("is_change_labor", isChanged);
				Loader.Instance.PopAll(packet);
			}
		}
	}

	public void OnClose(object value) {
		this.RemoveSelf(new RamenPacket(string.Empty, null));
	}
	
	/// <summary>
	/// Compacts idList and compares it to orgIdList position by position. A reorder counts as a
	/// change ([a, b] to [b, a]), but a worker moving across empty slots does not ([a, b] to [a,
	/// null, b] compacts to [a, b]).
	/// </summary>
	public bool isChanged {
		get {
			bool isChanged = false;
			
			ArrayList newListAry = new ArrayList();
			for(int i=0;i<idList.Length;++i) {
				if(idList[i] != null) {
					newListAry.Add(idList[i]);
				}
			}
			string[] newIdList = new string[newListAry.Count];
			for(int j=0;j<newIdList.Length;++j) {
				newIdList[j] = newListAry[j] as string;
			}
			
			if(orgIdList.Length != newIdList.Length) {
				//so first of all if number of labor was changed it is changed
				NetLog.Log.d(new object[] { "LaborEdit.isChanged 数が変わった", orgIdList.Length, newIdList.Length });
				isChanged = true;
			} else {
				// The loop does not stop at the first mismatch, so every differing position is
				// logged.
				for(int i=0;i<newIdList.Length;++i) {
					if(orgIdList[i] != newIdList[i]) {
						NetLog.Log.d(new object[] { "LaborEdit.isChanged IDが変わった", i, orgIdList[i], newIdList[i] });
						isChanged = true;
						
					}
				}
			}
			
			return(isChanged);
		}
	}
	
	public void OnDecide(object value) {
		if(isChanged == true) {
			// workに設定したバイトのIDが入っている
			NetLog.Log.d(new object[] { "LaborEdit.OnDecide ... isChanged?: true" });

			// Builds the same compacted list that isChanged compares, and sends it as the new
			// assignment.
			ArrayList dstListAry = new ArrayList();
			for(int i=0;i<idList.Length;++i) {
				if(null != idList[i]) {
					dstListAry.Add(idList[i]);
				}
			}

			string[] dstIdList = new string[dstListAry.Count];
			for(int j=0;j<dstIdList.Length;++j) {
				dstIdList[j] = dstListAry[j] as string;
			}

			// At least one worker is required; an empty list shows an error dialog and sends
			// nothing.
			if(0 < dstIdList.Length) {
				APILaborUserLaborEditAll.Exec(this, StatusAccessor.Status.MyStatus.ShopID, dstIdList);
				// Blocks input while the request is pending; APIEventHandler hides it on success.
				Disabler.Show(true, true);
			} else {
				// エラー
				MessageDialog.ShowMessage("最低一人はバイトを選ぶ必要があります");
			}
		} else {
			NetLog.Log.d(new object[] { "LaborEdit.OnDecide ... isChanged?: false" });

			packet.SetValue("is_change_labor", isChanged);
			this.RemoveSelf(packet);
		}
	}

	private void PushSortButton() {
		ListSelectDialog.InstantShow(sortStr, OnSelectSortRule, sortIndex);
	}

	#region 並び替え
	/// <summary>
	/// Sorts by descending orderId. Since OnSelectSortRule sets orderId to ItemCount - i, earlier
	/// items get larger values (with ItemCount 5 the first is 5 and the second 4), so this keeps
	/// the fetched order.
	/// </summary>
	private static System.Comparison<ItemLabor> sortByOrder = delegate(ItemLabor aLabor, ItemLabor bLabor) {
		return bLabor.orderId - aLabor.orderId;
	};
	private static System.Comparison<ItemLabor> sortByAbility = delegate(ItemLabor aLabor, ItemLabor bLabor) {
		// Packs the keys into one descending score. Ability 3, motenashi 5, orderId 10 gives
		// 305010, which beats ability 2, motenashi 90 (290000 + orderId). Ability dominates only
		// while motenashi*1000 plus orderId stays below 100000.
		int a = aLabor.Ability * 100000;
		int b = bLabor.Ability * 100000;
		int c = aLabor.Motenashi * 1000;
		int d = bLabor.Motenashi * 1000;
		return (b + d + bLabor.orderId) - (a + c + aLabor.orderId);
	};
	private static System.Comparison<ItemLabor> sortByMotenashi = delegate(ItemLabor aLabor, ItemLabor bLabor) {
		int a = aLabor.Ability * 1000;
		int b = bLabor.Ability * 1000;
		int c = aLabor.Motenashi * 100000;
		int d = bLabor.Motenashi * 100000;
		return (b + d + bLabor.orderId) - (a + c + aLabor.orderId);
	};
	/// <summary>
	/// Rarity weighs 10000, and ability and motenashi are summed as a tie-break. With no orderId
	/// term, equal scores have no defined order, because List.Sort is not stable.
	/// </summary>
	private static System.Comparison<ItemLabor> sortByRarity = delegate(ItemLabor aLabor, ItemLabor bLabor) {
		int a = aLabor.Ability;
		int b = bLabor.Ability;
		int c = aLabor.Motenashi;
		int d = bLabor.Motenashi;
		int e = aLabor.Rarity * 10000;
		int f = bLabor.Rarity * 10000;
		return (f + b + d) - (e + a + c);
	};

	public void OnSelectSortRule(int iSelectedIndex) {
		// -1 leaves the label, list and stored index unchanged.
		if(iSelectedIndex == -1) return;
		
		sortLabel.text = sortStr[iSelectedIndex];

		itemLabor.Clear();
		for(int i=0;i<APILaborAllLaborInfo.LaborItems.Length;i++) {
			var item = new ItemLabor(APILaborAllLaborInfo.LaborItems[i]);
			itemLabor.Add(item);
			itemLabor[i].orderId = APILaborUserLabor.ItemCount - i;
		}

		// Indices other than 0 to 3 leave the list in fetched order.
		if(iSelectedIndex == 0){
			itemLabor.Sort(sortByOrder);
		} else if(iSelectedIndex == 1) {
			// 能力
			itemLabor.Sort(sortByAbility);
		} else if(iSelectedIndex == 2) {
			// もてなし
			itemLabor.Sort(sortByMotenashi);
		} else if(iSelectedIndex == 3) {
			// レア
			itemLabor.Sort(sortByRarity);
		}

		// Replaces the adapter's rows in the new order; ReloadItems then rebuilds the visible
		// grid.
		adapter.ClearItems();
		
		foreach(ItemLabor labor in itemLabor) {
			adapter.items.Add(labor);
		}
		
		adapter.ReloadItems();
		
		sortIndex = iSelectedIndex;
		// Persisted so the next Init starts with this order; it is written to storage in
		// OnHideScene.
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.LaborSortIndex, iSelectedIndex);
	}
	#endregion
}
