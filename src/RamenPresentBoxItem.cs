/*
 * Displays one row of the present box from its RamenPresentBoxPresentBoxItemSkelton: item name,
 * sender, message, thumbnail, type icon, count and, for labor items, an attribute sprite. disp
 * resets the row and picks an alternating background from itemnum. It then branches on the
 * present's TypeId to look up the item definition and load its icon, and falls back to a
 * question-mark display when something is missing. Each frame, Update pins the row's z to 0 and
 * removes any UIPanel on it. The row's button reports this row to RamenPresentBoxDialog.
 */
using UnityEngine;

public class RamenPresentBoxItem : MonoBehaviour {

	public UILabel labelItemText;
	public UILabel labelSendFrom;
	public UILabel labelMessage;
	public RamenShopTypeIcon typeIcon;
	/// <summary>
	/// Indexed up to 4 by disp and dispQuestion, so at least five entries are needed.
	/// </summary>
	public GameObject[] thumbnailBases;
	public GameObject thumbnailAttachTarget;
	/// <summary>
	/// Two alternating row backgrounds: index 0 for even itemnum, index 1 for odd.
	/// </summary>
	public GameObject[] basecolorSprite;
	public int itemnum;
	
	public GameObject panelObjectItemCount;
	public UILabel labelItemCount;
	public UISprite buttonSprite;

	public GameObject laborZokuseiPanel;//laborの属性を表示する用
	/// <summary>
	/// Indexed by the labor attribute minus one.
	/// </summary>
	public GameObject[] zokuseiSprites;

	public RamenPresentBoxPresentBoxItemSkelton skeltonRef;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//なんか知らないが、UIGridとRamenPresentBoxItemは2dtoolkitでないと通っちゃいけない筈のStencilが通る。
		var z = this.gameObject.transform.localPosition;
		if( z.z != 0 ){
			this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x,this.gameObject.transform.localPosition.y,0);
		}
		
		if(this.gameObject.GetComponent<UIPanel>()!=null){
			Destroy(this.gameObject.GetComponent<UIPanel>());
		}
		
	}

	/// <summary>
	/// Every thumbnail base and attribute sprite is hidden first, so only the one chosen below ends
	/// up visible.
	/// </summary>
	public void disp(){

		resetThumbnail();

		for(int i = 0 ; i < thumbnailBases.Length ; i++){
			thumbnailBases[i].SetActive(false);
		}

		for( int i = 0 ; i < zokuseiSprites.Length;i++ ){
			zokuseiSprites[i].SetActive(false);
		}

		basecolorSprite[0].SetActive(false);
		basecolorSprite[1].SetActive(false);
		// The C# remainder keeps the sign, so a negative odd itemnum such as -1 gives -1 and
		// selects background 0.
		if( itemnum % 2 == 1 ){
			basecolorSprite[1].SetActive(true);
		}
		else{
			basecolorSprite[0].SetActive(true);
		}
		
		// With no skeleton the row keeps its previous labels and shows no thumbnail base.
		if( skeltonRef == null )
			return;
		
		if( skeltonRef.hasNormalPresentRef ){
			
			thumbnailAttachTarget.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			thumbnailAttachTarget.SetActive(true);
			NetLog.Log.d("skeltonRef.NormalPresentRef.TypeId="+skeltonRef.NormalPresentRef.TypeId);

			dispText(skeltonRef.NormalPresentRef.ItemName,skeltonRef.NormalPresentRef.NickName,skeltonRef.NormalPresentRef.Message);
			buttonSprite.spriteName = "kyo_btn_uketoru";
			// Types "1" and "3" both look up a soup recipe in dictionary "1"; only type "3" shows
			// the count panel.
			if(skeltonRef.NormalPresentRef.TypeId == "1"){
				ItemSoupRecipe soup = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>("1",skeltonRef.NormalPresentRef.ItemId);
				if(soup == null){
					dispQuestion();
					return;
				}
				TextureLoader.LoadTexture(thumbnailAttachTarget, soup.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded));
				typeIcon.dispIcon(soup.ItemCategory,soup.ItemSubCategory );
				panelObjectItemCount.SetActive(false);
			}
			else if(skeltonRef.NormalPresentRef.TypeId == "2"){
				ItemNoodle noodle = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>("2",skeltonRef.NormalPresentRef.ItemId);
				if(noodle == null){
					dispQuestion();
					return;
				}
				TextureLoader.LoadTexture(thumbnailAttachTarget, noodle.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded));
				typeIcon.dispIcon(noodle.ItemCategory,noodle.ItemSubCategory );
				panelObjectItemCount.SetActive(true);
				RamenLabelUtils.setLabelOfItemItemCount(labelItemCount,skeltonRef.NormalPresentRef.ItemNum);
			}
			else if(skeltonRef.NormalPresentRef.TypeId == "3"){
				ItemSoupRecipe soup = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>("1",skeltonRef.NormalPresentRef.ItemId);
				if(soup == null){
					dispQuestion();
					return;
				}
				TextureLoader.LoadTexture(thumbnailAttachTarget, soup.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded));
				typeIcon.dispIcon(soup.ItemCategory,soup.ItemSubCategory );
				panelObjectItemCount.SetActive(true);
				RamenLabelUtils.setLabelOfItemItemCount(labelItemCount,skeltonRef.NormalPresentRef.ItemNum);
			}
			else if(skeltonRef.NormalPresentRef.TypeId == "4"){
				ItemTopping topping = StatusAccessor.Status.GetItemInDictionary<ItemTopping>("4",skeltonRef.NormalPresentRef.ItemId);
				if(topping == null){
					dispQuestion();
					return;
				}
				TextureLoader.LoadTexture(thumbnailAttachTarget, topping.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded));
				typeIcon.dispIcon(topping.ItemCategory,topping.ItemSubCategory );
				panelObjectItemCount.SetActive(true);
				RamenLabelUtils.setLabelOfItemItemCount(labelItemCount,skeltonRef.NormalPresentRef.ItemNum);
			}
			else if(skeltonRef.NormalPresentRef.TypeId == "6"){
				ItemLabor labor = StatusAccessor.Status.GetItemInDictionary<ItemLabor>("6",skeltonRef.NormalPresentRef.ItemId);
				if(labor == null){
					dispQuestion();
					return;
				}
				if(labor.LaborAbility == null){
					dispQuestion();
					return;
				}

				laborZokuseiPanel.SetActive(true);
				// Attribute is 1-based and must lie within 1 to zokuseiSprites.Length: attribute 1
				// shows zokuseiSprites[0].
				zokuseiSprites[labor.LaborAbility.Attribute-1].SetActive(true);

				TextureLoader.LoadTexture(thumbnailAttachTarget, labor.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded));
				typeIcon.dispIcon(labor.ItemCategory,labor.ItemSubCategory );
				panelObjectItemCount.SetActive(false);
			}
			else if(skeltonRef.NormalPresentRef.TypeId == "7"){//アバター
				ItemAvatar avatar = StatusAccessor.Status.GetItemInDictionary<ItemAvatar>("7",skeltonRef.NormalPresentRef.ItemId);
				if(avatar == null){
					dispQuestion();
					return;
				}

				TextureLoader.LoadTexture(thumbnailAttachTarget, avatar.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded));
				typeIcon.dispIcon(avatar.ItemCategory,avatar.ItemSubCategory );
				panelObjectItemCount.SetActive(false);
			}
			else if(skeltonRef.NormalPresentRef.TypeId == "8"){//提携店
				// This type is searched in the master ShopTemplateRightsList by ItemId, not
				// through GetItemInDictionary like the others.
				ItemShopTemplateRights templateRights = StatusAccessor.Status.Master.ShopTemplateRightsList.Find(item => item.ItemId == skeltonRef.NormalPresentRef.ItemId);
				if(templateRights == null){
					dispQuestion();
					return;
				}

				TextureLoader.LoadTexture(thumbnailAttachTarget, templateRights.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded));
				typeIcon.dispIcon(templateRights.ItemCategory,templateRights.ItemSubCategory );
				panelObjectItemCount.SetActive(false);
			}
			else if(skeltonRef.NormalPresentRef.TypeId == "99"){

				thumbnailAttachTarget.SetActive(false);
				if(skeltonRef.NormalPresentRef.ItemId == "1"){
					typeIcon.gameObject.SetActive(false);
					thumbnailBases[1].SetActive(true);
					panelObjectItemCount.SetActive(true);
					RamenLabelUtils.setLabelOfItemItemCount(labelItemCount,skeltonRef.NormalPresentRef.ItemNum);
				}
				else if(skeltonRef.NormalPresentRef.ItemId == "3"){
					typeIcon.gameObject.SetActive(false);
					panelObjectItemCount.SetActive(true);
					RamenLabelUtils.setLabelOfItemItemCount(labelItemCount,skeltonRef.NormalPresentRef.ItemNum);
					thumbnailBases[2].SetActive(true);
				}
			}
			else{
				buttonSprite.spriteName = "kyo_btn_sakujo";
				panelObjectItemCount.SetActive(false);
				typeIcon.gameObject.SetActive(false);
				thumbnailBases[3].SetActive(true);
			}
		}
		else{
			dispQuestion();
		}
	}

	/// <summary>
	/// Used when the present or its item definition cannot be resolved: the name becomes ???,
	/// sender and message are emptied, and base 4 is shown.
	/// </summary>
	private void dispQuestion(){
		dispText("???",string.Empty,string.Empty);
		typeIcon.gameObject.SetActive(false);
		thumbnailBases[4].SetActive(true);
		panelObjectItemCount.SetActive(false);
	}

	private void dispText(string stritemName , string strfrom , string strmessage){
		labelItemText.text = stritemName;
		labelSendFrom.text = strfrom;
		labelMessage.text = strmessage;
	}

	/// <summary>
	/// Restores the type icon and base 0 and hides the labor attribute panel before disp chooses
	/// what to show.
	/// </summary>
	private void resetThumbnail(){
		typeIcon.gameObject.SetActive(true);
		thumbnailBases[0].SetActive(true);
		laborZokuseiPanel.SetActive(false);
	}

	/// <summary>
	/// Passes this row to the dialog singleton's ItemSelected.
	/// </summary>
	public void buttonClicked(){
		RamenPresentBoxDialog.instance.ItemSelected(this);
	}
	
	public void OnAssetLoaded(bool success, Object obj){
		if(!success)
			return;
	}
}
