/*
 * Recipe dialog that shows soup info and, depending on Mode, lets the player start cooking it in a
 * slot or buy the recipe. Init hides all three buttons, and setting Mode afterwards shows the ones
 * that mode needs. Start and buy requests reply through APIEventHandler. After a successful start,
 * the dialog stays behind a Disabler and Update closes it once HIDE_DELAY_TIME has elapsed.
 */
using UnityEngine;

public class DialogSoupInfo : BasicItemUtils, Loader.PressBackEventHandler, APIBase.IAPIBaseEventHandler {
	public const int DIALOG_MODE_INFO = 0;
	public const int DIALOG_MODE_CREATE = 1;
	public const int DIALOG_MODE_BUY = 2;

	/// <summary>
	/// Delay after a successful start before Update hides the dialog, measured from a GetEpochMills
	/// value.
	/// </summary>
	private const int HIDE_DELAY_TIME = 300;

	public int SlotNo { get; private set; }
	public string SoupRecipeId { get; private set; }
	
	private UIButton createBtn;
	private UIButton buyBtn;
	private UIButton closeBtn;

	private bool pleaseHide;
	private long started;
	/// <summary>
	/// Set on the first create click and cleared only in Init, so one dialog sends at most one
	/// start request and ignores close afterwards.
	/// </summary>
	private bool createClicked;
	private int mode;
	
	public int Mode {
		get {
			return this.mode;
		}
		// Only ever shows buttons, so assign Mode once after Init; values other than the three
		// constants show none.
		set {
			this.mode = value;
			switch (this.mode) {
			case DIALOG_MODE_INFO:
				this.SetButtonEnabled(this.closeBtn, true);
				break;
			case DIALOG_MODE_CREATE:
				this.SetButtonEnabled(this.createBtn, true);
				this.SetButtonEnabled(this.closeBtn, true);
				break;
			case DIALOG_MODE_BUY:
				this.SetButtonEnabled(this.buyBtn, true);
				this.SetButtonEnabled(this.closeBtn, true);
				break;
			}
		}
	}
	
	public override void Init() {
		if (this.Initialized) {
			return;
		}
		base.Init();

		this.pleaseHide = false;
		this.createClicked = false;
		
		this.createBtn = this.Utils.GetButton("Btn00_Create");
		this.buyBtn = this.Utils.GetButton("Btn01_Buy");
		this.closeBtn = this.Utils.GetButton("Btn02_Close");

		this.SetButtonEnabled(this.createBtn, false);
		this.SetButtonEnabled(this.buyBtn, false);
		this.SetButtonEnabled(this.closeBtn, false);
	}

	public void Update() {
		if (this.pleaseHide) {
			if (APIBase.IntervalOver(this.started, HIDE_DELAY_TIME, false)) {
				this.pleaseHide = false;
				this.Hide(this);
			}
		}
	}

	/// <summary>
	/// SlotNo must be above 0, or CreateClicked only logs an error.
	/// </summary>
	public void SetCreateInfo(int slotNo, string soupRecipeId) {
		this.SlotNo = slotNo;
		this.SoupRecipeId = soupRecipeId;
		this.SetItem("1", this.SoupRecipeId, false, -1);
	}
	
	public void SetBuyInfo(string soupRecipeId) {
		this.SoupRecipeId = soupRecipeId;
	}
	
	private void SetButtonEnabled(UIButton iButton, bool iEnabled) {
		iButton.gameObject.SetActive(iEnabled);
	}
	
	public void APIEventHandler(APIBase iSender, bool iSuccess) {
		Disabler.Hide();
		// Any failure closes the dialog; the two gold errors first open the not-enough-gold
		// dialog.
		if (!iSuccess) {
			switch (iSender.ResultCode) {
			case ServerError.ERROR_NOT_MONEY:
			case ServerError.ERROR_NOT_ENOUGH_GOLD:
				
				GameObject createUI = Instantiater.Create("DialogGoldNotEnought");
				DialogManager.Instance.Show(createUI);
				break;
			}
			this.Hide(false);
			return;
		}
		if (iSender is APISoupSoupStart) {
			// Gold is deducted locally by Cost, and input is blocked again until Update hides the
			// dialog.
			StatusAccessor.Status.MyStatus.Gold -= Cost;
			Gold.Show(true);
			Disabler.Show(true, true);
			this.started = APIBase.GetEpochMills();
			this.pleaseHide = true;
		}
		if (iSender is APISouprecipeShopSoupRecipeBuy) {
			this.Hide(true);
		}
	}
	
	public void CreateClicked() {
		if (this.pleaseHide || this.createClicked) {
			return;
		}
		this.createClicked = true;
		Gold.SetPos();
		if (this.SlotNo > 0) {
			V2Tutorial.Act ("action_click_makesoup");
			APISoupSoupStart.Exec(this, StatusAccessor.Status.MyStatus.ShopID, this.SlotNo, this.SoupRecipeId);
		} else {
			Debug.LogError ("Error SlotNo " + this.SlotNo);
		}
	}
	
	public void BuyClicked() {
		if (this.pleaseHide) {
			return;
		}

		Disabler.Show(true, true);
		this.pleaseHide = false;
		// The buy request goes out only when the confirm dialog returns data containing "OK".
		DialogPaymentConfirm.Show(this.Name + "を購入しますか？", (aSender, aData) => {
			if ((aData != null) && aData.ContainsKey("OK")) {
				APISouprecipeShopSoupRecipeBuy.Exec(this, this.SoupRecipeId, StatusAccessor.Status.MyStatus.ShopID);
			}
		}, this.Cost, true, false);
	}
	
	public void CloseClicked() {
		if (this.pleaseHide || this.createClicked) {
			return;
		}
		this.Hide(false);
	}
	
	public void PressBack() {
		this.CloseClicked();
	}
}
