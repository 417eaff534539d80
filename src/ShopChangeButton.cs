/*
 * One component serves both as a size tab (SMALL, MIDDLE, LARGE) and as a layout row (SELECTSHOP),
 * depending on buttonType. Rows are filled by Init from an ItemShopInterior, which ShopChange
 * later reads through itemData. A tapped row calls ShopChange.ShopSelect. A tapped tab calls
 * ButtonChange and LoadShopSize with size code 2, 3 or 4. Taps are ignored while DialogShopChange
 * or DialogShopChangeComplete is open.
 */
using UnityEngine;

public class ShopChangeButton : MonoBehaviour
{
	public ShopChange main;
	public ShopChangeButton.ButtonType buttonType;
	public ItemShopInterior itemData;
	public string id;
	public int price;
	public bool isKey;
	public GameObject keyIcon;
	public GameObject useIcon;
	public GameObject spriteWindow;
	public GameObject selectedFrame;
	public UILabel seat;
	public GameObject spUpArrow;
	public Vector3 startPosition = Vector3.zero;
	public int spriteId = -1;

	private void Start()
	{
		// The controller is looked up by its full hierarchy path at Start; GameObject.Find returns
		// null if any name on that path differs.
		this.main = GameObject.Find("ShopChange/UI Root (2D)/Camera/Anchor/Panel/Main").GetComponent<ShopChange>();
	}

	private void Update()
	{
	}

	public void Init(ItemShopInterior item)
	{
		this.transform.FindChild("Name").GetComponent<UILabel>().text = SGUtils.GetTrimmingText(item.ItemName, 24, "…");
		this.seat.text = item.SeatCount.ToString();
		this.transform.FindChild("Labor").GetComponent<UILabel>().text = item.MaxLaborCount.ToString();
		this.transform.FindChild("SpLabor").GetComponent<UILabel>().text = item.MaxSpLaborCount.ToString();
		this.transform.FindChild("TowerLabor").GetComponent<UILabel>().text = item.MaxTowerLaborCount.ToString();
		this.transform.FindChild("Price").GetComponent<UILabel>().text = item.Gold.ToString();
		// When the player is below the item's level, the key icon shows the required level; player
		// level 9 against item level 10 shows "10".
		if (StatusAccessor.Status.MyStatus.Level >= item.Level)
		{
			this.keyIcon.SetActive(false);
		}
		else
		{
			this.keyIcon.SetActive(true);
			this.keyIcon.transform.FindChild("Level").GetComponent<UILabel>().text = item.Level.ToString();
		}
		string iURL = item.IconURL;
		TextureLoader.LoadTexture(this.spriteWindow, iURL, null, 1, true);
		this.id = item.Id;
		this.price = item.Gold;
		// Kept so ShopSelect, the adapter and OnRemodeling can read the item's ID, price, counts
		// and bonuses from the row.
		this.itemData = item;
		// Same start <= now < end bonus window as ShopChange uses. While it is active, the arrow
		// shows and the red bonus is appended to the SpLabor label, for example "3+[FF0000]2".
		if (item.BonusStartDate <= APIBase.GetEpochMillsAdjustServer() && item.BonusEndDate > APIBase.GetEpochMillsAdjustServer())
		{
			this.spUpArrow.SetActive(true);
			UILabel component = this.transform.FindChild("SpLabor").GetComponent<UILabel>();
			component.text += "+[FF0000]";
			UILabel component2 = this.transform.FindChild("SpLabor").GetComponent<UILabel>();
			component2.text += item.BonusSpLaborNum;
		}
		else
		{
			this.spUpArrow.SetActive(false);
		}
		if (item.TowerBonusStartDate <= APIBase.GetEpochMillsAdjustServer() && item.TowerBonusEndDate > APIBase.GetEpochMillsAdjustServer())
		{
			this.spUpArrow.SetActive(true);
		}
	}

	/// <summary>
	/// A tab for the size already shown does nothing. Another size first swaps the tab sprites and
	/// then rebuilds the list, which also discards the current rows.
	/// </summary>
	private void PressButton()
	{
		if (!DialogManager.Instance.Exists("DialogShopChange") && !DialogManager.Instance.Exists("DialogShopChangeComplete"))
		{
			if (this.buttonType == ShopChangeButton.ButtonType.SMALL)
			{
				if (this.main.selectType != 2)
				{
					this.main.ButtonChange(2);
					this.main.LoadShopSize(2);
				}
			}
			else if (this.buttonType == ShopChangeButton.ButtonType.MIDDLE)
			{
				if (this.main.selectType != 3)
				{
					this.main.ButtonChange(3);
					this.main.LoadShopSize(3);
				}
			}
			else if (this.buttonType == ShopChangeButton.ButtonType.LARGE)
			{
				if (this.main.selectType != 4)
				{
					this.main.ButtonChange(4);
					this.main.LoadShopSize(4);
				}
			}
			else if (this.buttonType == ShopChangeButton.ButtonType.SELECTSHOP)
			{
				this.main.ShopSelect(this);
			}
		}
	}

	public void SetSelectedFrame(bool iIsSelected)
	{
		this.useIcon.SetActive(iIsSelected);
		this.selectedFrame.SetActive(iIsSelected);
	}

	/// <summary>
	/// Same sprite swap as ShopChange.ButtonChange, but the tab sprites are found by object name on
	/// each call and the result is written to main.selectType.
	/// </summary>
	private void ButtonChange(int iType)
	{
		if (iType != this.main.selectType)
		{
			switch (this.main.selectType)
			{
			case 2:
				GameObject.Find("ButtonSmall").GetComponent<UISprite>().spriteName = "tenpo_btn_syou1";
				GameObject.Find("ButtonSmall").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 3:
				GameObject.Find("ButtonMiddle").GetComponent<UISprite>().spriteName = "tenpo_btn_chu1";
				GameObject.Find("ButtonMiddle").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 4:
				GameObject.Find("ButtonLarge").GetComponent<UISprite>().spriteName = "tenpo_btn_dai1";
				GameObject.Find("ButtonLarge").GetComponent<UISprite>().MakePixelPerfect();
				break;
			}
			this.main.selectType = iType;
			switch (iType)
			{
			case 2:
				GameObject.Find("ButtonSmall").GetComponent<UISprite>().spriteName = "tenpo_btn_syou0";
				GameObject.Find("ButtonSmall").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 3:
				GameObject.Find("ButtonMiddle").GetComponent<UISprite>().spriteName = "tenpo_btn_chu0";
				GameObject.Find("ButtonMiddle").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 4:
				GameObject.Find("ButtonLarge").GetComponent<UISprite>().spriteName = "tenpo_btn_dai0";
				GameObject.Find("ButtonLarge").GetComponent<UISprite>().MakePixelPerfect();
				break;
			}
		}
	}

	public enum ButtonType
	{
		SMALL,
		MIDDLE,
		LARGE,
		SELECTSHOP
	}
}
