/*
 * Shows the summary after presents are collected, reading the totals and the received-item
 * skeletons from the RamenPresentBoxDialog singleton. Start runs LayoutDialog once. In the NORMAL
 * layout it builds the message text, adds the received gold and coins to the player's status, and
 * fills a pooled grid of PresentBoxNewItemItem entries. The DAREKANI layout instead shows one
 * bottle item's name and type icon.
 */
using UnityEngine;
using System.Collections;

public class DialogPresentBoxReceivePresent : GlobalDialogBase {
	public UIGrid itemGrid;
	public ScrollItemObjectPool newItemPool;
	public UILabel labelMessage;
	public GameObject itemTemplateObject;
	public GameObject ScrollPanelObject;
	public GameObject ScrollBaseObject;
	public string Message_msg;
	public string Message_item;
	public string Message_kouketorimasita;
	public string Message_sakujosimasita;
	
	public GameObject panelBottle;
	public UILabel labelBottleItemName;
	public RamenShopTypeIcon typeIconBottleItem;
	public GameObject itemBaseObjectBottleItem;
	public GameObject thumbnailAttachtargetBottleItem;
	public UIPanel laborZokuseiPanel;
	public UISprite zokuseiSprite;

	public enum LAYOUT_TYPE{
		NORMAL,
		DAREKANI,
	}
	public LAYOUT_TYPE layoutType;
	
	// Use this for initialization
	void Start () {
		LayoutDialog();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each non-zero counter adds one line ending in a newline. For example, gotItemCount 3 with no
	/// messages and no currency gives a single line made of Message_item, "3" and
	/// Message_kouketorimasita. In DAREKANI the text stays empty, so the label is cleared.
	/// </summary>
	public void LayoutDialog(){

		string Message_text = string.Empty;

		if(layoutType == LAYOUT_TYPE.NORMAL){

			if(RamenPresentBoxDialog.instance.gotMessageCount > 0){
				Message_text = Message_text + Message_msg + RamenPresentBoxDialog.instance.gotMessageCount.ToString() + Message_sakujosimasita + "\n";
			}

			if(RamenPresentBoxDialog.instance.gotItemCount > 0){
				Message_text = Message_text + Message_item + RamenPresentBoxDialog.instance.gotItemCount.ToString() + Message_kouketorimasita + "\n";
			}
			
			if(RamenPresentBoxDialog.instance.gotTotalKinka > 0){
				Message_text = Message_text + "キンカを" + RamenPresentBoxDialog.instance.gotTotalKinka.ToString() + "枚受け取りました。\n";
				// The currency is credited here, as part of the layout, so every run of
				// LayoutDialog adds these totals to the status again.
				StatusAccessor.Status.MyStatus.Gold += RamenPresentBoxDialog.instance.gotTotalKinka;
			}

			if(RamenPresentBoxDialog.instance.gotTotalRaCoin > 0){
				Message_text = Message_text + "ラーコインを" + RamenPresentBoxDialog.instance.gotTotalRaCoin.ToString() + "枚受け取りました。\n";
				StatusAccessor.Status.MyStatus.Coin += RamenPresentBoxDialog.instance.gotTotalRaCoin;
			}

			panelBottle.SetActive(false);


			if(RamenPresentBoxDialog.instance.skeltonsOfNewIteminDialog.Count > 0){
				// The pool is reserved for the full count before getObject is called by index.
				newItemPool.reserveObject(RamenPresentBoxDialog.instance.skeltonsOfNewIteminDialog.Count);
				
				for( int i = 0 ; i < RamenPresentBoxDialog.instance.skeltonsOfNewIteminDialog.Count ; i++ ){
					GameObject itemEntry = newItemPool.getObject(i);
					itemEntry.SetActive(true);
					// Setting transform.parent keeps the world transform, which can alter the
					// local scale, so the scale is reset to 1 right after.
					itemEntry.gameObject.transform.parent = itemGrid.transform;
					itemEntry.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					var itemItem = itemEntry.GetComponent<PresentBoxNewItemItem>();
					if(itemItem != null){
						itemItem.skeltonref = RamenPresentBoxDialog.instance.skeltonsOfNewIteminDialog[i];
						itemItem.disp();
					}
				}
				// With items shown, the message label sits higher (y 166) above the scroll area.
				// With none, it drops to y 40 and the scroll objects are hidden.
				labelMessage.gameObject.transform.localPosition = new Vector3(labelMessage.gameObject.transform.localPosition.x,166,labelMessage.gameObject.transform.localPosition.z);
			
				itemGrid.Reposition();
				// Must follow Reposition, which sets the child positions; this call then flattens
				// their z to 0.
				repositionZOfNewItem();
				
			}
			else {
				ScrollPanelObject.SetActive(false);
				ScrollBaseObject.SetActive(false);
				
				labelMessage.gameObject.transform.localPosition = new Vector3(labelMessage.gameObject.transform.localPosition.x,40,labelMessage.gameObject.transform.localPosition.z);
			}
		}else if(layoutType == LAYOUT_TYPE.DAREKANI){

			ScrollPanelObject.SetActive(false);
			ScrollBaseObject.SetActive(false);

			labelBottleItemName.text = RamenPresentBoxDialog.instance.darekaniItemSkelton.ABItemRef.ItemName;

			typeIconBottleItem.dispIcon(RamenPresentBoxDialog.instance.darekaniItemSkelton.ABItemRef.CategoryId,RamenPresentBoxDialog.instance.darekaniItemSkelton.ABItemRef.SubCategoryId );


		}
		labelMessage.text = Message_text;
	}

	/// <summary>
	/// Sets every grid child's local z to 0 and keeps its x and y.
	/// </summary>
	private void repositionZOfNewItem(){
		for( int i = 0 ; i < itemGrid.transform.childCount ; i++ ){
			GameObject gobj = itemGrid.transform.GetChild(i).gameObject;
			Vector3 pos = gobj.transform.localPosition;
			gobj.transform.localPosition = new Vector3(pos.x,pos.y,0.0f);		
		}
	}

	/// <summary>
	/// On a successful load the placeholder base object is hidden; on failure it stays visible.
	/// </summary>
	public void OnAssetLoadedBottle(bool success, Object obj){
		if(!success)
			return;

		itemBaseObjectBottleItem.SetActive(false);
	}

	/// <summary>
	/// CLOSE closes the dialog with result "OK" and returns; every other button type is forwarded to
	/// messageReceiver.
	/// </summary>
	public override void DialogButtonClicked (GlobalDialogButton.ButtonType type){
		switch (type)
		{
		case GlobalDialogButton.ButtonType.CLOSE:
			V2Tutorial.Act("action_close_dialog_receivedpresent");
			Hashtable parameters = new Hashtable();
			parameters.Add("result","OK");
			DialogManager.Instance.Hide (this,parameters);
			return;
		}

		messageReceiver.GlobalDialogButtonClicked(gameObject,type);
	}
}
