/*
 * Drives the gacha content screen. initialize2 reads the gacha id and icon URL from the scene
 * packet and requests the content list. APIEventHandler receives the reply, getContentList builds
 * one skeleton per entry into the shared data holder, and displayItem reloads the grid and stacks
 * the description and probability section beneath it. The grid adapter reads that holder through
 * the instance singleton, so the list must be rebuilt before the grid reloads. ItemSelected opens
 * a type-specific detail dialog for a tapped cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RamenGachaContentRoot : MonoBehaviour , IGlobalDialogMessageReceive , APIBase.IAPIBaseEventHandler
{
	public static RamenGachaContentRoot _instance;
	
	/// <summary>
	/// Created in Start; its array is rebuilt on each content response and read by the grid adapter
	/// through itemDataHolder.
	/// </summary>
	RamenGachaContentItemDataHolder _itemDataHolder;
	
	public GameObject dialogAttachTarget;
	GameObject dialogObject;
	
	public GameObject itemDisplayGrid;
	public UIPanel itemScrollPanel;
	
	public GameObject templateItemObject;
	public GameObject bottomDesctiptionObject;
	public GameObject rarelityListObject;
	public GameObject popupButtonObject;
	
	public GameObject thumbnailAttachTarget;
	private string iconURL;
	
	/// <summary>
	/// Height of one grid row; displayItem counts cells three per row.
	/// </summary>
	float itemHeight = 235.0f;
	
	public void Awake()
	{
		
		// Only the first instance becomes the singleton; later ones leave it untouched.
		if (_instance == null){
			_instance = this;
		}
	}
	
	public static RamenGachaContentRoot instance {
		get { return _instance; }
	}
	
	void Start() {
		_itemDataHolder = new RamenGachaContentItemDataHolder();
	}
	
	public void initialize2(RamenPacket packet)
	{
		
		string gachaid = packet.GetStringValue("gachaidtoviewcontent",string.Empty);
		iconURL = packet.GetStringValue("gachaiconurltoviewcontent",string.Empty);
		
		// The icon is loaded only when the packet supplied a non-empty URL, and no completion
		// callback is passed.
		if(iconURL != string.Empty)
		{
			TextureLoader.LoadTexture ( thumbnailAttachTarget, iconURL, null ); 
		}
		
		// The reply arrives asynchronously in APIEventHandler, with this object as the handler.
		APIGacha2GetGachaContent.Exec(this,gachaid);
	}
	
	void Update() {
		
	}
	
	public void OnDestroy() {
		
	}
	
	void resetScrollposition()
	{
		UIDraggablePanel scroll = itemDisplayGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
		scroll.RestrictWithinBounds(false);
	}
	
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		// Result codes flagged by SpAPILists.isBlack end handling before any type check.
		if(SpAPILists.isBlack(iSender.ResultCode))
			return;
		
		if(iSender is APIGacha2GetGachaContent)
		{
			// Only a zero result code rebuilds and shows the list; any other code leaves the
			// screen as it was.
			if( iSender.ResultCode != 0 )
				return;
			
			getContentList(iSender);
			displayItem();
		}
	}
	
	void getContentList(APIBase iSender)
	{
		if(iSender.ResultCode == 0){
			_itemDataHolder.isGet = true;
		}
		// A fresh list replaces the old one, so repeated responses do not accumulate entries.
		_itemDataHolder.array = new System.Collections.Generic.List<RamenGachaContentItemSkelton>();
		
		int gachaItemNum = APIGacha2GetGachaContent.GachaItems.Length;
		
		for(int i = 0; i < gachaItemNum; i++)
		{
			RamenGachaContentItemSkelton item = new RamenGachaContentItemSkelton( APIGacha2GetGachaContent.GachaItems[i].TypeId , 
				APIGacha2GetGachaContent.GachaItems[i].ItemId );
			_itemDataHolder.array.Add(item);
		}
	}
	
	void displayItem()
	{
		// Pulls the scroll view back within its bounds before the grid is reloaded.
		resetScrollposition();
		RamenGachaContentUIGridAdopter adapter = itemDisplayGrid.GetComponent<RamenGachaContentUIGridAdopter>();
		
		adapter.ReloadItems();
		
		bottomDesctiptionObject.SetActive(true);
		// Integer division counts rows of three: 7 items give (6/3)+1 = 3 rows, so ypos =
		// -3*235+345 = -360; 0 items still count as one row because -1/3 truncates to 0.
		float ypos = Mathf.Floor(((_itemDataHolder.array.Count-1) / 3)+1) * itemHeight * -1.0f + 345.0f;
		bottomDesctiptionObject.transform.localPosition = new Vector3(-345.0f , ypos , 0.0f );
		
		string txt = APIGacha2GetGachaContent.Annotation;
		// Escaped \n sequences become real newlines before the HTML-to-label conversion.
		string formatTxt = SGRegEx.HTMLtoUILabelTextWithColor(txt.Replace("\\n" , "\n"));
		bottomDesctiptionObject.GetComponent<RamenGachaContentBottomDescription>().dispText(formatTxt);
		bottomDesctiptionObject.transform.localPosition = new Vector3(-345.0f , ypos , 0.0f );
		
		// ypos moves down by the description's measured height, so the next section starts below
		// it.
		ypos -= bottomDesctiptionObject.GetComponent<RamenGachaContentBottomDescription>().panelHeight;
		
		Debug.Log("APIGacha2GetGachaContent.ProbabilityType="+APIGacha2GetGachaContent.ProbabilityType);
		
		// Type 0 hides both the rate button and the table, 1 shows the button under the
		// description, and 2 shows the filled rarity table 10 units lower; any other value leaves
		// both as they were.
		if(APIGacha2GetGachaContent.ProbabilityType == 0)
		{
			rarelityListObject.SetActive(false);
			popupButtonObject.SetActive(false);
		}
		if(APIGacha2GetGachaContent.ProbabilityType == 1)
		{
			rarelityListObject.SetActive(false);
			popupButtonObject.transform.localPosition = new Vector3(0.0f , ypos , 0.0f );
		}
		if(APIGacha2GetGachaContent.ProbabilityType == 2)
		{
			ypos = ypos - 10.0f;
			popupButtonObject.SetActive(false);
			rarelityListObject.transform.localPosition = new Vector3(0.0f , ypos , 0.0f );
			rarelityListObject.GetComponent<RamenGachaContentRarityList>().disp();
		}
		
		// Hides the transition screen once the content is laid out.
		tryTransitionRemove();
	}
	
	public void OpenItemProbabilityDialog()
	{
		DialogGachaRate.Show();
	}
	
	void tryTransitionRemove() {
		
		Transition.Hide();
	}
	
	/// <summary>
	/// Each non-null reference opens its own dialog; a skeleton built by its constructor holds at
	/// most one, so one tap opens at most one dialog.
	/// </summary>
	public void ItemSelected(GameObject go) 
	{
		Debug.Log("ItemSelected:"+go.name);
		RamenGachaContentItemSkelton selectedItem = go.GetComponent<RamenGachaContentItem>().skeltonref;
		GameObject dialogObj;
		
		if( selectedItem.itemSoupRecepiDataRef != null)
		{
			dialogObj = ((GameObject)Instantiate(Resources.Load("GlobalDialogDetailSoupRecepi"))) as GameObject;
			// The shown dialog is stored in dialogObject, set to the ZUKAN layout and given this
			// root as its message receiver before the item data is attached.
			dialogObject = DialogManager.Instance.Show(null, dialogObj, OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().srdata = selectedItem.itemSoupRecepiDataRef;
		}
		
		if( selectedItem.itemSoupKanseiDataRef != null)
		{
			dialogObj = ((GameObject)Instantiate(Resources.Load("GlobalDialogDetailSoupRecepi"))) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, dialogObj, OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSoupRecepi>().srdata = selectedItem.itemSoupKanseiDataRef;
		}
		
		if( selectedItem.itemToppingDataRef != null)
		{
			dialogObj = ((GameObject)Instantiate(Resources.Load("GlobalDialogDetailSozai"))) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, dialogObj, OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSozai>().tdata = selectedItem.itemToppingDataRef;
		}
		
		if( selectedItem.itemNoodleDataRef != null)
		{
			dialogObj = ((GameObject)Instantiate(Resources.Load("GlobalDialogDetailSozai"))) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, dialogObj, OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailSozai>().ndata = selectedItem.itemNoodleDataRef;
		}
		
		if( selectedItem.itemLaborRef != null)
		{
			ItemLabor item = selectedItem.itemLaborRef;
			GameObject dialog = DialogManager.Instance.CreateDialog("DialogBeitInfo");
			DialogBeitInfo dailogBeitInfo = dialog.GetComponent<DialogBeitInfo>();
			dailogBeitInfo.Init();
			
			dailogBeitInfo.Name = item.ItemName;
			// Defaults come from the item; the first LaborAbilityList entry whose LaborId matches
			// then overrides Motenashi, and Ability from its Service.
			int ability = item.Ability;
			int motenashi = item.Motenashi;
			for (int i = 0; i < StatusAccessor.Status.Master.LaborAbilityList.Count; ++i)
			{
				if (item.ItemId == StatusAccessor.Status.Master.LaborAbilityList[i].LaborId)
				{
					motenashi = StatusAccessor.Status.Master.LaborAbilityList[i].Motenashi;
					ability   = StatusAccessor.Status.Master.LaborAbilityList[i].Service;
					break;
				}
			}
			dailogBeitInfo.Ability = ability;
			dailogBeitInfo.Motenashi = motenashi;

			dailogBeitInfo.Description = item.Description;
			dailogBeitInfo.Star.GetComponent<UISprite>().spriteName = "kyo_icon_rare" + item.Rarity;
			dailogBeitInfo.Attribute.GetComponent<UISprite>().spriteName = "kyo_attribute_l" + item.LaborAbility.Attribute;
			
			List<ItemLaborSkill> skilsList = StatusAccessor.Status.Master.LaborSkill;
			
			for(int i = 0; i < item.Skills.Length; i++){
				
				// Find runs the delegate during the call, so the captured i is the current index;
				// skill ids with no master entry are skipped.
				ItemLaborSkill mySkill = skilsList.Find(
					delegate(ItemLaborSkill iItemLaborSkill ) 
					{
						return iItemLaborSkill.ItemId == item.Skills[i]; 
					});
				
				if(mySkill != null){
					dailogBeitInfo.SkillSet(mySkill);
				}
			}
			
			GameObject avatarObj = dialog.transform.FindChild("AvatarWindow").gameObject;
			Root root = avatarObj.GetComponent<Root>();
			// The avatar loads asynchronously; the callback scales and poses it only on success,
			// and the dialog is shown without waiting for it.
			AvatarBuilder.GetLaborAvatar(root,item.ItemId, (Avatar iAvatar, bool iSuccess) =>
			                              {
				if (iSuccess)
				{
					iAvatar.Scale = 1.4f;
					iAvatar.SetFace("R");
					iAvatar.SetActDir("STAND", "F");
					
					Avatar.ScaleAndOffset(iAvatar,item.OffsetX,item.OffsetY,item.Scale);
				}
			});
			DialogManager.Instance.Show(null, dialog, OnClose, 0, false);
		}
		
		if( selectedItem.itemAvatarPartsRef != null)
		{
			dialogObj = ((GameObject)Instantiate(Resources.Load("GlobalDialogDetailAvatarParts"))) as GameObject;
			dialogObject = DialogManager.Instance.Show(null, dialogObj, OnClose, 0, false);
			dialogObject.GetComponent<GlobalDialogBase>().layoutMode = GlobalDialogBase.LAYOUT_MODE.ZUKAN;
			dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
			dialogObject.GetComponent<GlobalDialogDetailAvatarParts>().avdata = selectedItem.itemAvatarPartsRef;
			// isAlreadyHave is forced to false for the avatar detail opened from this screen.
			dialogObject.GetComponent<GlobalDialogDetailAvatarParts>().isAlreadyHave = false;
		}
	}
	
	public void OnClose(Component sender,System.Collections.Hashtable hash)
	{
	}
	
	public void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type){
		
	}
	
	public void buttonClicked( RamenGachaContentButtonSendToRoot.BUTTON_TYPE buttontype )
	{
		switch(buttontype)
		{
		// QUIT plays a sound effect and asks the scene controller to remove this scene; OPEN_NOAH
		// does nothing.
		case RamenGachaContentButtonSendToRoot.BUTTON_TYPE.QUIT :
			RamenPacket sndPacket = new RamenPacket("");
			SoundManager.PlaySE("se6");
			RamenGachaContentSceneController.instance.RemoveSelf(null);
			
			break;
		case RamenGachaContentButtonSendToRoot.BUTTON_TYPE.OPEN_NOAH :
			
			break;
		}
	}
	
	public RamenGachaContentItemDataHolder itemDataHolder {
		get { return _itemDataHolder; }
		set { _itemDataHolder = value; }
	}
	
}
