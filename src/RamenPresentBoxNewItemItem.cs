/*
 * Shows one newly received item in the receipt dialog, all taken from the assigned skeleton's
 * ABItemRef: name, type icon, thumbnail and, for labor items, an attribute marker.
 * RamenPresentBoxButtonSendToRoot, in the same file, forwards its button type to
 * RamenPresentBoxDialog when clicked.
 */
using UnityEngine;

public class PresentBoxNewItemItem : MonoBehaviour {
	public UILabel labelItemName;
	public GameObject thumbnailAttachTarget;
	public GameObject thumbnailBase;
	public RamenShopTypeIcon typeIcon;

	public RamenPresentBoxNewItemSkelton skeltonref;

	public GameObject laborZokuseiPanel;//laborの属性を表示する用
	public GameObject[] zokuseiObj;

	// Use this for initialization
	void Start () {
		typeIcon.useBoundWidth = true;//アイテム一覧にニュースを流すと、タイプアイコンが下側にずれた。バウンドで決定するので、バウンドを使うというフラグを立てる。
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void disp(){
		if(skeltonref==null)
			return;


		if( skeltonref.ABItemRef.CategoryId == "6" ){//まず、アイテムがマスターに存在するか調べる
			ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6",skeltonref.ABItemRef.ItemId);
			if(labor != null){//labor.LaborAbilityは、アイテムがマスターに存在してもnullの場合がある。そのまま表示系をとばすためにこの条件が必要
				if( labor.LaborAbility != null ){
					laborZokuseiPanel.SetActive(true);
					foreach( GameObject obj in zokuseiObj ){
						obj.SetActive(false);
					}
					// All markers are hidden first, then the one for the 1-based attribute is
					// shown: attribute 2 shows zokuseiObj[1].
					zokuseiObj[labor.LaborAbility.Attribute-1].SetActive(true);
				}
				else {
					NetLog.Log.w(labor.ItemName+":labor.LaborAbility==null");
					laborZokuseiPanel.SetActive(false);
				}
			}
			else{
				laborZokuseiPanel.SetActive(false);
			}
			
		}
		else{
			laborZokuseiPanel.SetActive(false);
		}


		labelItemName.text = skeltonref.ABItemRef.ItemName;
		typeIcon.scaledonce = false;
		typeIcon.dispIcon(skeltonref.ABItemRef.CategoryId,skeltonref.ABItemRef.SubCategoryId );
		typeIcon.scaledonce = false;
		// The scale is multiplied rather than set, so repeated disp calls compound it: with
		// typeIconScale 0.8, a scale of 1 becomes 0.8, then 0.64.
		typeIcon.gameObject.transform.localScale = new Vector3(typeIcon.gameObject.transform.localScale.x*typeIcon.typeIconScale,typeIcon.gameObject.transform.localScale.y*typeIcon.typeIconScale,1.0f);

		TextureLoader.LoadTexture(thumbnailAttachTarget, skeltonref.ABItemRef.IconURL, new TextureLoader.OnTextrueLoadedDelegate(OnAssetLoaded));
	}
	
	/// <summary>
	/// On a successful icon load the placeholder base is hidden; on failure it stays.
	/// </summary>
	public void OnAssetLoaded(bool success, Object obj){
		if(!success)
			return;

		for( int i = 0; i < thumbnailAttachTarget.transform.childCount;i++){
		}

		thumbnailBase.SetActive(false);
	}
}



public class RamenPresentBoxButtonSendToRoot : MonoBehaviour {
	public enum BUTTON_TYPE{
		QUIT,
		MATOME_RECEIVE,
	}
	public BUTTON_TYPE buttonType;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Reports this instance's buttonType, set per object, to the dialog singleton.
	/// </summary>
	private void OnClick(){
		RamenPresentBoxDialog.instance.buttonClicked(buttonType);
	}
}
