/*
 * Scene that lists delivery areas. OnShowScene loads the background texture, and the load callback
 * asks DeliveryManager for the delivery list. When the list arrives, OnGotDeliveryList fills the
 * labor-count label and calls ShowDliveryItems, which rebuilds one DeliveryAreaUnit per item under
 * AttachAreas from either the normal or the special list. Type holds the list on screen, and the
 * change-type button flips it. Start records the scroll panel's position and clip range so each
 * rebuild can return to them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Delivery : SceneController
{
	/// <summary>
	/// Assigned in Start, so it is set only after this component has started.
	/// </summary>
	public static Delivery Instance;

	public const int TYPE_NORMAL = 0;
	public const int TYPE_SPECIAL = 1;

	private GameObject AttachBG = null;
	private GameObject AttachAreas = null;
	private GameObject BtnNormal = null;
	private GameObject BtnSpecial = null;
	private UILabel LabelLaborNum = null;
	/// <summary>
	/// TYPE_NORMAL or TYPE_SPECIAL: the list that ShowDliveryItems last built.
	/// </summary>
	private int Type = 0;

	private GameObject PanelScrollArea = null;
	private Vector3 PanelScrollAreaOrgPos;
	private Vector4 PanelScrollAreaOrgClipRange;

	/// <summary>
	/// Set in OnShowScene; when it is true, OnGotDeliveryList reopens the list type of
	/// DeliveryManager's selected item instead of the normal list.
	/// </summary>
	private bool IsBackFromResult = false;

	private List<DeliveryAreaUnit> DeliveryAreaUnits;

	private void Start()
	{
		Instance = this;

		this.AttachBG = SGUtils.FindRecursive(base.gameObject, "AttachBG");
		this.AttachAreas = SGUtils.FindRecursive(base.gameObject, "AttachAreas");
		this.BtnNormal = SGUtils.FindRecursive(base.gameObject, "Btn_Normal");
		this.BtnSpecial = SGUtils.FindRecursive(base.gameObject, "Btn_Special");
		this.LabelLaborNum = SGUtils.FindRecursive(base.gameObject, "Label_LaborNum").GetComponent<UILabel>();
		this.LabelLaborNum.text = string.Empty;
		
		this.PanelScrollArea = SGUtils.FindRecursive(base.gameObject, "Panel_ScrollArea");
		// Captured once so that ShowDliveryItems can reset the scroll after each rebuild.
		this.PanelScrollAreaOrgPos = this.PanelScrollArea.transform.localPosition;
		this.PanelScrollAreaOrgClipRange = this.PanelScrollArea.GetComponent<UIPanel>().clipRange;
	}
	
	private void Update()
	{
	}
	
	protected override string GetSoundName()
	{
		return "bgm07_delivery";
	}

	public override void OnShowScene(RamenPacket packet) {
		NetLog.Log.d("Delivery.OnShowScene");

		// Disabler is shown here and hidden only at the end of ShowDliveryItems, after the list
		// has been loaded and built.
		Disabler.Show(true, false);
		// Clears any labor choice left from an earlier visit.
		DeliveryManager.Instance.SelectedLaborId = null;

		// The list is requested from this load's callback, so it is fetched only after the
		// background load finishes; OnLoadMainBG ignores iSuccess, so a failed load still
		// continues.
		SGUtils.DestoroyChildrenAndLoadTexture( AttachBG,
		                                       URLs.DeliveryURL + "main_bg.png",
		                                       new TextureLoader.OnTextrueLoadedDelegate(this.OnLoadMainBG), true, false);

		// On return from a delivery result, shows the result dialog and resumes TrainingObserver.
		if (packet.GetBoolValue("key_delivery_result", false)){
			this.IsBackFromResult = true;

			DialogDeliveryResult.Show();
			TrainingObserver.Instance.Resume();
		} else {
			this.IsBackFromResult = false;
		}
		
		// The tutorial dialog opens on every visit until ClientData's DeliveryTutorial flag is
		// true; nothing here sets that flag.
		if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.DeliveryTutorial, false)==false){
			DialogDeliveryTutorial.Show();
		}
	}

	public override void OnPushScene(RamenPacket packet) {
		this.GetRootGameObject().SetActive(false);
		DeliveryManager.Instance.SelectedLaborId = null;
	}

	public override void OnHideScene(RamenPacket packet) {
	}

	public override void OnPopScene(RamenPacket packet) {
		NetLog.Log.d("Delivery.OnPopScene");

		DeliveryManager.Instance.SelectedLaborId = null;
	}

	public override void ClearStatus() {
	}

	public void OnClickCloseButton() {
		RamenPacket param = new RamenPacket(string.Empty);
		this.RemoveSelf(param);
	}
	
	public void OnClickCheckChangeTypeButton()
	{
		// Any Type other than TYPE_NORMAL switches back to normal.
		if( Type == TYPE_NORMAL){
			ShowDliveryItems(TYPE_SPECIAL);
		} else {
			ShowDliveryItems(TYPE_NORMAL);
		}
	}

	public void OnLoadMainBG(bool iSuccess, UnityEngine.Object iObj) 
	{
		DeliveryManager.Instance.GetDeliveryList( new DeliveryManager.OnGotDeliveryList(this.OnGotDeliveryList));
	}


	/// <summary>
	/// Searches the units from the last ShowDliveryItems one by one and returns the first whose
	/// DeliveryId matches, or null if none does.
	/// </summary>
	public DeliveryAreaUnit GetDeliveryAreaUnitByDeliveryId(string iDeliveryId)
	{
		foreach(DeliveryAreaUnit unit in this.DeliveryAreaUnits){
			if(unit.ItemDelivery.DeliveryId == iDeliveryId){
				return unit;
			}
		}
		return null;
	}

	private void OnGotDeliveryList(bool iSuccess)
	{
		// Shows a fixed Japanese label followed by TaskNum/ConcurentNum from the list API's static
		// fields.
		this.LabelLaborNum.text = "出前中バイト " + APIDeliveryDeliveryList.TaskNum + "/" + APIDeliveryDeliveryList.ConcurentNum;

		if (IsBackFromResult) {
			// The selected item, set when an area button is tapped, decides which list is
			// reopened.
			if (DeliveryManager.Instance.SelectedDeliveryItem.GetIsSpecial()) {
				ShowDliveryItems(TYPE_SPECIAL);
			} else {
				ShowDliveryItems(TYPE_NORMAL);
			}
		}
		else {
			ShowDliveryItems(TYPE_NORMAL);
		}
	}

	private void ShowDliveryItems(int iShowType)
	{
		Disabler.Show(true, false);

		Type = iShowType;
		// The Normal button shows only on the special list and the Special button only on the
		// normal list, so one switch button is visible at a time.
		SGUtils.FindRecursive(base.gameObject, "LabelSpecialArea").SetActive(iShowType == Delivery.TYPE_SPECIAL);
		BtnNormal.SetActive(iShowType == Delivery.TYPE_SPECIAL);
		BtnSpecial.SetActive(iShowType == Delivery.TYPE_NORMAL);
		
		// Old units are destroyed before the new ones are created, and DeliveryAreaUnits is
		// replaced with a new list.
		SGUtils.DestroyChildren(AttachAreas);

		int areaCnt = 0;

		APIDeliveryDeliveryList.DeliveryItem[] targetArray = (iShowType != TYPE_NORMAL)
																? APIDeliveryDeliveryList.DeliveryItemsSpecial
																: APIDeliveryDeliveryList.DeliveryItemsNormal;
		// Special areas use the large prefab and normal areas the small one.
		string resourceName = (iShowType != TYPE_NORMAL) ? "DeliveryAreaUnitL" : "DeliveryAreaUnitS";

		DeliveryAreaUnits = new List<DeliveryAreaUnit>();
		for (int i = 0; i < targetArray.Length; i++) {
			// The normal list is laid out in reverse array order: with 4 items, slots 0 to 3 get
			// items 3, 2, 1, 0. Special items keep their order.
			int iIndex = (iShowType != TYPE_NORMAL) ? i : (targetArray.Length - i - 1);
			GameObject unitObj = UnityEngine.Object.Instantiate(Resources.Load(resourceName)) as GameObject;

			DeliveryAreaUnit unit = unitObj.GetComponent<DeliveryAreaUnit>();
			// areaCnt is the layout slot, which DeliveryAreaUnit turns into a grid position.
			unit.initialize(targetArray[iIndex], this.AttachAreas, areaCnt++);
			DeliveryAreaUnits.Add(unit);
		}

		// Restores the position and clip range saved in Start, so the new list appears unscrolled.
		PanelScrollArea.transform.localPosition = PanelScrollAreaOrgPos;
		PanelScrollArea.GetComponent<UIPanel>().clipRange = PanelScrollAreaOrgClipRange;

		if (iShowType == Delivery.TYPE_NORMAL) {
			// The new badge on the special button shows if any special area has no seen entry in
			// ClientData; on the special list it is always hidden.
			SGUtils.FindRecursive(base.gameObject, "SpNewIcon").SetActive(DeliveryManager.Instance.GetIsExistNewSpDeliveryArea());
		}
		else { // Delivery.TYPE_SPECIAL
			SGUtils.FindRecursive(base.gameObject, "SpNewIcon").SetActive(false);
		}

		Disabler.Hide();
	}
}
