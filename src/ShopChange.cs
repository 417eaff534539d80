/*
 * Drives the shop-interior change screen, which previews layouts, lists them by size and starts a
 * purchase. OnShowScene previews the current layout, and its preview callback requests the
 * interior list. APIEventHandler keeps only already-published items in items and calls
 * LoadShopSize, which rebuilds the panel and has ShopChangeAdapter copy the items of one size.
 * ShopSelect updates the preview, stats and remodel button for a tapped ShopChangeButton, and
 * OnRemodeling opens DialogShopChange. OnClose leaves the scene, returning to Main when a purchase
 * went through.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopChange : SceneController, APIBase.IAPIBaseEventHandler
{
	public GameObject unit;
	public GameObject panel;
	public GameObject shopPanel;
	public GameObject shopPanelPrefab;
	public UIDragPanelContents shopDragPanel;
	public SGButton RemodellingButton;
	public UISprite RemodellingButtonSprite;
	/// <summary>
	/// True only after ShopSelect finds the selected item affordable, unlocked and different from
	/// the current layout; OnRemodeling refuses to open the purchase dialog otherwise.
	/// </summary>
	public bool isRemodelling;
	public UILabel shopName;
	public UILabel seatCountLabel;
	public UILabel laborCountLabel;
	public UILabel spLaborCountLabel;
	public UILabel towerLaborCountLabel;
	/// <summary>
	/// The highlighted row; ShopSelect clears its frame before moving the highlight elsewhere.
	/// </summary>
	private ShopChangeButton selectItem;
	/// <summary>
	/// Item ID the adapter compares with each row while building it; when empty, the adapter seeds
	/// it with the current LayoutID.
	/// </summary>
	private string selectItemID;
	public MapPreview map;
	/// <summary>
	/// Set by DialogShopChange after a successful purchase; OnClose reads it to choose between
	/// returning to Main and just removing this scene.
	/// </summary>
	public bool isChanged;
	/// <summary>
	/// Size code of the listed tab: 2, 3 or 4 for small, middle and large, compared with
	/// ItemShopInterior.Size as text.
	/// </summary>
	public int selectType = 2;
	/// <summary>
	/// Reused by OnClose when it returns to Main after a change.
	/// </summary>
	private RamenPacket packet = new RamenPacket(string.Empty, null);
	public UISprite smallButton;
	public UISprite middleButton;
	public UISprite largeButton;
	public ShopChangeAdapter adapter;
	public UILabel spUpDescription;
	public UILabel spUpLabel;
	public GameObject spUpBg;
	public UILabel towerUpDescription;
	public UILabel towerUpLabel;
	public GameObject towerUpBg;
	public GameObject towerObject;

	/// <summary>
	/// Published items of every size from the last list response; the adapter picks out one size
	/// from it.
	/// </summary>
	public List<ItemShopInterior> items = new List<ItemShopInterior>();

	protected override string GetSoundName()
	{
		return "bgm06_system";
	}

	public override void OnShowScene(RamenPacket packet)
	{
		// The list request is sent from the preview callback, so it only goes out once the current
		// layout's preview reports back, whatever its success flag.
		this.map.SetLayout(StatusAccessor.Status.MyStatus.ShopStatus.LayoutID, delegate(bool success, MapPreview preview)
		{
			APIShopintGetShopIntList.Exec(this, StatusAccessor.Status.MyStatus.ShopID, 0);
		});
		// These show the shop's current counts; ShopSelect later replaces them with the selected
		// item's maxima.
		this.laborCountLabel.text = "x" + StatusAccessor.Status.MyStatus.ShopStatus.LaborCount;
		this.spLaborCountLabel.text = "x" + StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxSpLaborCount;
		this.seatCountLabel.text = "x" + StatusAccessor.Status.MyStatus.ShopStatus.SeatCount;
		this.towerLaborCountLabel.text = "x" + StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.MaxTowerLaborCount;
		this.shopName.text = StatusAccessor.Status.MyStatus.ShopStatus.LayoutName;
		// Built while items is still empty; the list response rebuilds the panel through
		// LoadShopSize once items arrive.
		this.CreateShopPanel();
		this.selectItem = null;
		this.selectItemID = string.Empty;
		this.isChanged = false;
		this.isRemodelling = false;
		this.RemodellingButton.isEnabled = false;
		// Does nothing if selectType is already 2, so the small tab sprite only changes when an
		// earlier visit left another size selected.
		this.ButtonChange(2);
		this.spUpDescription.text = string.Empty;
		this.spUpLabel.text = string.Empty;
		this.spUpBg.SetActive(false);
		this.towerUpDescription.text = string.Empty;
		this.towerUpLabel.text = string.Empty;
		this.towerUpBg.SetActive(false);
		// A bonus counts as active when start <= now < end, in server-adjusted epoch milliseconds;
		// with start 1000 and end 2000 it is active at 1999 but not at 2000. While active, the
		// special-labor count gains a "+" and the bonus panel shows the end date and amount.
		if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
		{
			this.spLaborCountLabel.text += "+";
			this.spUpLabel.text = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum.ToString();
			this.spUpDescription.text = string.Concat(new object[]
			{
				SGUtils.GetDateStrYearMonthDayHourMinuteByMilliSeconds(StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusEndDate),
				"まで\n＋",
				StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusSpLaborNum,
				"UP中"
			});
			this.spUpBg.SetActive(true);
			// The tower section sits 95 units lower (y -205 instead of -110) while the
			// special-labor bonus panel is visible.
			this.towerObject.transform.localPosition = new Vector3(0f, -205f, 0f);
		}
		else
		{
			this.towerObject.transform.localPosition = new Vector3(0f, -110f, 0f);
		}
		// The tower bonus uses its own time window and moves nothing.
		if (StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
		{
			this.towerLaborCountLabel.text += "+";
			this.towerUpLabel.text = StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum.ToString();
			this.towerUpDescription.text = string.Concat(new object[]
			{
				SGUtils.GetDateStrYearMonthDayHourMinuteByMilliSeconds(StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.TowerBonusEndDate),
				"まで\n＋",
				StatusAccessor.Status.MyStatus.ShopStatus.ShopInterior.BonusTowerLaborNum,
				"UP中"
			});
			this.towerUpBg.SetActive(true);
		}
	}

	public override void OnHideScene(RamenPacket packet)
	{
		this.ClearStatus();
	}

	/// <summary>
	/// Destroys the list panel and the preview's map data, resets labels to "0" and drops the
	/// selection, so the next OnShowScene starts from scratch; items receives a new empty list.
	/// </summary>
	public override void ClearStatus()
	{
		if (this.shopPanel != null)
		{
			UnityEngine.Object.Destroy(this.shopPanel);
		}
		if (this.map.mapData != null)
		{
			this.map.mapData.Destroy();
		}
		this.selectItem = null;
		this.selectItemID = string.Empty;
		this.shopName.text = string.Empty;
		this.laborCountLabel.text = "0";
		this.spLaborCountLabel.text = "0";
		this.seatCountLabel.text = "0";
		this.towerLaborCountLabel.text = "0";
		this.items = new List<ItemShopInterior>();
	}

	/// <summary>
	/// Replaces any existing panel with a new prefab instance under panel and points the drag
	/// handler at its UIDraggablePanel. The new ShopChangeAdapter is wired back to this controller
	/// before its reload. Each rebuild creates a fresh adapter whose own item list starts empty.
	/// </summary>
	private void CreateShopPanel()
	{
		if (this.shopPanel != null)
		{
			UnityEngine.Object.Destroy(this.shopPanel);
		}
		this.shopPanel = (UnityEngine.Object.Instantiate(this.shopPanelPrefab) as GameObject);
		this.shopPanel.transform.parent = this.panel.transform;
		this.shopPanel.transform.localScale = Vector3.one;
		this.shopPanel.transform.localPosition = new Vector3(-275f, -270f, -1f);
		this.shopDragPanel.draggablePanel = this.shopPanel.GetComponent<UIDraggablePanel>();
		this.adapter = this.shopPanel.GetComponent<ShopChangeAdapter>();
		this.adapter.main = this;
		this.adapter.ReloadItems();
	}

	public void ResetWindow()
	{
		this.CreateShopPanel();
	}

	public void SetSelectedShopID(string iShopID)
	{
		this.selectItemID = iShopID;
	}

	public string GetSelectedShopID()
	{
		return this.selectItemID;
	}

	/// <summary>
	/// Called by the adapter while it builds rows; it records the pre-highlighted row without
	/// touching frames, so ShopSelect can clear that row when another is tapped.
	/// </summary>
	public void SetSelectItem(ShopChangeButton iSelectItem)
	{
		this.selectItem = iSelectItem;
	}

	/// <summary>
	/// Tapping the row that is already selected does nothing. Otherwise the highlight moves, the
	/// preview loads the item's layout, and the labels, bonus panels and remodel button switch to
	/// this item.
	/// </summary>
	public void ShopSelect(ShopChangeButton itemData)
	{
		if (this.selectItem != itemData)
		{
			if (this.selectItem != null)
			{
				this.selectItem.SetSelectedFrame(false);
			}
			this.selectItem = itemData;
			this.selectItem.SetSelectedFrame(true);
			this.selectItemID = itemData.itemData.ItemId;
			this.shopName.text = this.selectItem.itemData.ItemName;
			// Input is blocked until the preview callback below hides the Disabler.
			Disabler.Show(true, true);
			this.map.SetLayout(this.selectItem.itemData.ItemId, delegate(bool success, MapPreview preview)
			{
				Disabler.Hide();
			});
			this.laborCountLabel.text = "x" + this.selectItem.itemData.MaxLaborCount;
			this.spLaborCountLabel.text = "x" + this.selectItem.itemData.MaxSpLaborCount;
			this.seatCountLabel.text = "x" + this.selectItem.itemData.SeatCount;
			this.towerLaborCountLabel.text = "x" + this.selectItem.itemData.MaxTowerLaborCount;
			this.spUpLabel.text = string.Empty;
			this.spUpDescription.text = string.Empty;
			this.spUpBg.SetActive(false);
			this.towerUpLabel.text = string.Empty;
			this.towerUpDescription.text = string.Empty;
			this.towerUpBg.SetActive(false);
			// Same start <= now < end bonus window as in OnShowScene, here read from the selected
			// item.
			if (this.selectItem.itemData.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && this.selectItem.itemData.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				this.spLaborCountLabel.text += "+";
				this.spUpLabel.text = this.selectItem.itemData.BonusSpLaborNum.ToString();
				this.spUpDescription.text = string.Concat(new object[]
				{
					SGUtils.GetDateStrYearMonthDayHourMinuteByMilliSeconds(this.selectItem.itemData.BonusEndDate),
					"まで\n＋",
					this.selectItem.itemData.BonusSpLaborNum,
					"UP中"
				});
				this.spUpBg.SetActive(true);
				this.towerObject.transform.localPosition = new Vector3(0f, -205f, 0f);
			}
			else
			{
				this.towerObject.transform.localPosition = new Vector3(0f, -110f, 0f);
			}
			if (this.selectItem.itemData.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && this.selectItem.itemData.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				this.towerLaborCountLabel.text += "+";
				this.towerUpLabel.text = this.selectItem.itemData.BonusTowerLaborNum.ToString();
				this.towerUpDescription.text = string.Concat(new object[]
				{
					SGUtils.GetDateStrYearMonthDayHourMinuteByMilliSeconds(this.selectItem.itemData.TowerBonusEndDate),
					"まで\n＋",
					this.selectItem.itemData.BonusTowerLaborNum,
					"UP中"
				});
				this.towerUpBg.SetActive(true);
			}
			// Remodelling needs player level >= item level, gold strictly above the price and an
			// item other than the current layout; at price 500, gold 500 keeps the button off and
			// gold 501 turns it on.
			bool hasLevel = StatusAccessor.Status.MyStatus.Level >= this.selectItem.itemData.Level;
			bool hasGold = this.selectItem.itemData.Gold < StatusAccessor.Status.MyStatus.Gold;
			if (hasLevel && hasGold && this.selectItem.itemData.ItemId != StatusAccessor.Status.MyStatus.ShopStatus.LayoutID)
			{
				this.isRemodelling = true;
				this.RemodellingButton.isEnabled = true;
			}
			else
			{
				this.isRemodelling = false;
				this.RemodellingButton.isEnabled = false;
			}
		}
	}

	/// <summary>
	/// Only a successful list response does anything; on failure the transition stays up.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APIShopintGetShopIntList)
		{
			if (iSuccess)
			{
				StatusAccessor.Status.Master.SetUpShopInteriorList();
				this.items.Clear();
				for (int i = 0; i < APIShopintGetShopIntList.ShopIntItems.Length; i++)
				{
					ItemShopInterior itemShopInterior = new ItemShopInterior(APIShopintGetShopIntList.ShopIntItems[i]);
					// Items whose PublishedDate is not yet strictly before server time are left
					// out; e.g. an item published at 5000 is dropped when now is 5000.
					if (itemShopInterior.PublishedDate < APIBase.GetEpochMillsAdjustServer())
					{
						this.items.Add(itemShopInterior);
					}
				}
				// Reuses the remembered selectType, so a refresh from PresentBoxReceived stays on
				// the current size tab.
				this.LoadShopSize(this.selectType);
				Transition.Hide(0L);
			}
		}
	}

	/// <summary>
	/// Order matters: ResetWindow creates a fresh adapter, ChangeList fills it with this size, and
	/// only then is selectType recorded.
	/// </summary>
	public void LoadShopSize(int index)
	{
		this.ResetWindow();
		this.adapter.ChangeList(index);
		this.selectType = index;
	}

	/// <summary>
	/// Gives the previously selected size button its "1" sprite and the new one its "0" sprite. The
	/// same value returns early. Values other than 2, 3 and 4 change no sprite but still become
	/// selectType.
	/// </summary>
	public void ButtonChange(int iType)
	{
		if (iType != this.selectType)
		{
			switch (this.selectType)
			{
			case 2:
				this.smallButton.spriteName = "tenpo_btn_syou1";
				this.smallButton.MakePixelPerfect();
				break;
			case 3:
				this.middleButton.spriteName = "tenpo_btn_chu1";
				this.middleButton.MakePixelPerfect();
				break;
			case 4:
				this.largeButton.spriteName = "tenpo_btn_dai1";
				this.largeButton.MakePixelPerfect();
				break;
			}
			this.selectType = iType;
			switch (iType)
			{
			case 2:
				this.smallButton.spriteName = "tenpo_btn_syou0";
				this.smallButton.MakePixelPerfect();
				break;
			case 3:
				this.middleButton.spriteName = "tenpo_btn_chu0";
				this.middleButton.MakePixelPerfect();
				break;
			case 4:
				this.largeButton.spriteName = "tenpo_btn_dai0";
				this.largeButton.MakePixelPerfect();
				break;
			}
		}
	}

	/// <summary>
	/// Reached from the back key and from DialogShopChangeComplete. After a purchase it pops all
	/// scenes with a packet that flags the change and names Main to push; otherwise only this scene
	/// is removed.
	/// </summary>
	public void OnClose()
	{
		if (this.isChanged)
		{
			this.packet.SetValue("is_change_shop", this.isChanged);
			this.packet.SetValue("key_push_scene_name", "Main");
			Loader.Instance.PopAll(this.packet);
		}
		else
		{
			this.RemoveSelf(new RamenPacket(string.Empty, null));
		}
	}

	/// <summary>
	/// Opens the purchase dialog for the selected item. It does so only when neither shop-change
	/// dialog is already open and isRemodelling is set.
	/// </summary>
	private void OnRemodeling()
	{
		NetLog.Log.d(new object[]
		{
			"REMODELING"
		});
		if (!DialogManager.Instance.Exists("DialogShopChange") && !DialogManager.Instance.Exists("DialogShopChangeComplete") && this.isRemodelling)
		{
			GameObject gameObject = DialogManager.Instance.CreateDialog("DialogShopChange");
			DialogShopChange component = gameObject.GetComponent<DialogShopChange>();
			component.Init();
			component.Name = this.selectItem.itemData.ItemName;
			component.Price = this.selectItem.itemData.Gold;
			component.Chair = this.selectItem.itemData.SeatCount;
			component.Labor = this.selectItem.itemData.MaxLaborCount;
			component.spLaborLabel.text = this.selectItem.itemData.MaxSpLaborCount.ToString();
			component.towerLaborLabel.text = this.selectItem.itemData.MaxTowerLaborCount.ToString();
			component.itemId = this.selectItem.itemData.ItemId;
			component.itemSize = this.selectItem.itemData.Size;
			component.main = this;
			// The item icon is loaded into the dialog's SpriteWindow child.
			TextureLoader.LoadTexture(component.transform.FindChild("SpriteWindow"), this.selectItem.itemData.IconURL, null, 1, true);
			if (this.selectItem.itemData.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && this.selectItem.itemData.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				UILabel spLaborLabel = component.spLaborLabel;
				// "[FF0000]" is NGUI colour markup, so the bonus after "+" shows in red; a count
				// of 3 with bonus 2 becomes "3+[FF0000]2".
				spLaborLabel.text += "+[FF0000]";
				UILabel spLaborLabel2 = component.spLaborLabel;
				spLaborLabel2.text += this.selectItem.itemData.BonusSpLaborNum;
			}
			if (this.selectItem.itemData.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && this.selectItem.itemData.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
			{
				UILabel towerLaborLabel = component.towerLaborLabel;
				towerLaborLabel.text += "+[FF0000]";
				UILabel towerLaborLabel2 = component.towerLaborLabel;
				towerLaborLabel2.text += this.selectItem.itemData.BonusTowerLaborNum;
			}
			DialogManager.Instance.Show(null, gameObject, null, 0, false);
		}
	}

	public override void PressBack()
	{
		// The back key is ignored while the Disabler is shown, that is, during requests and
		// preview loads.
		if (!Disabler.isShown)
		{
			this.OnClose();
		}
	}

	public override void PresentBoxReceived()
	{
		// Re-requests the list; its response rebuilds the panel for the current selectType.
		APIShopintGetShopIntList.Exec(this, StatusAccessor.Status.MyStatus.ShopID, 0);
	}
}
