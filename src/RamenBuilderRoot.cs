/*
 * Assembles a ramen image from a placement data set: soup and noodle sprites go into their panels,
 * and one topping object per slot is arranged around the bowl.
 * getRamenPlacementDataSetWithSlotItemRamen turns a saved slot ramen into such a data set by
 * looking up its soup, noodle and toppings in the player's item list. putRamen then draws that
 * set. It destroys the old children, rebuilds the topping objects at fixed positions, and loads a
 * topping into each FILLED slot, found by place number.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenBuilderRoot : MonoBehaviour {

	private const int MAX_SLOTCOUNT = 23;
	public GameObject noodlePanel;
	public GameObject soupPanel;
	public GameObject soupPanelBackGround;
	public GameObject toppingPanel;
	public GameObject duplicatingToppingObject;
	
	/// <summary>
	/// Must not exceed the 23 positions that addToppingTargetObject puts in positionList, since
	/// object i reads positionList[i].
	/// </summary>
	private int toppingObjectCount = 23;
	private List<RamenRendererToppingObject> toppingObjectList;

	public List<Vector2> positionList;
	public float positionScale = 1.0f;

	public RamenEditorPlacementDataSet placementdataset;

	private RamenEditorPlacementDataSet pdataset;


	// Use this for initialization
	void Start () {
		initialize();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void initialize(){
	}

	/// <summary>
	/// Recreates both positionList and toppingObjectList on each call, so positions set in the
	/// inspector are replaced. Three positions sit near the centre, then come a ring of 8 at about
	/// 73 units and an outer ring of 12 at about 130 to 150 units.
	/// </summary>
	private void addToppingTargetObject(){
		
		positionList = new List<Vector2>();
		positionList.Add(new Vector2(0.0f,1.0f));
		positionList.Add(new Vector2(0.0f,1.0f));
		positionList.Add(new Vector2(0.0f,1.0f));

		positionList.Add(new Vector2(0.05f,-73.65f));
		positionList.Add(new Vector2(73.0f,-72.25f));
		positionList.Add(new Vector2(74.5f,0.9f));
		positionList.Add(new Vector2(73.0f,73.75f));
		positionList.Add(new Vector2(0.05f,75.35f));
		positionList.Add(new Vector2(-73.0f,73.75f));
		positionList.Add(new Vector2(-74.45f,0.85f));
		positionList.Add(new Vector2(-73.0f,-72.25f));
		
		positionList.Add(new Vector2(0.0f,-149.25f));
		
		positionList.Add(new Vector2(150.0f,0.75f));
		
		positionList.Add(new Vector2(0.5f,151.25f));
		
		positionList.Add(new Vector2(-150.0f,0.75f));
		
		positionList.Add(new Vector2(33.05f,-127.05f));
		
		positionList.Add(new Vector2(129.35f,34.0f));
		
		positionList.Add(new Vector2(-33.0f,129.8f));
		
		positionList.Add(new Vector2(-129.35f,-32.25f));
		
		positionList.Add(new Vector2(106.3f,-105.45f));
		
		positionList.Add(new Vector2(106.3f,106.65f));
		
		positionList.Add(new Vector2(-105.85f,107.4f));
		
		positionList.Add(new Vector2(-105.8f,-104.75f));

		
		toppingObjectList = new List<RamenRendererToppingObject>();

		for( int i = 0 ; i < toppingObjectCount ; i++ ){
			GameObject obj = (GameObject)Instantiate(duplicatingToppingObject);
			obj.name = "toppingObject_"+i.ToString();
			obj.transform.parent = toppingPanel.transform;
			obj.transform.localScale = new Vector3(1f,1f,1f);
			
			Vector2 pos = positionList[i];
			// The y is negated and both axes are scaled. For example, with positionScale 1, entry
			// (0.05, -73.65) lands at (0.05, 73.65, -15).
			obj.transform.localPosition = new Vector3(pos.x*positionScale,pos.y*positionScale*-1.0f,-15.0f);
			
			RamenRendererToppingObject rendererToppingObject = obj.GetComponent<RamenRendererToppingObject>();
			// PlaceNumber equals the list index, which is what getToppingObjectByPlaceNumber
			// matches against.
			rendererToppingObject.PlaceNumber = i;
			toppingObjectList.Add(rendererToppingObject);
		}
		
	}

	/// <summary>
	/// Topping i of the slot ramen fills entry i of the list, so the data set must hold at least as
	/// many entries as rset.Toppings. The target slot is stored in PlaceNumber from
	/// ToppingPosition, not taken from the index. Entries past the topping count keep the status
	/// the constructor gave them.
	/// </summary>
	public static RamenEditorPlacementDataSet getRamenPlacementDataSetWithSlotItemRamen(SlotItemRamen rset , int slotcount = RamenBuilderRoot.MAX_SLOTCOUNT){

		RamenEditorPlacementDataSet pset = new RamenEditorPlacementDataSet(slotcount);

		pset.RamenName = rset.ItemName;
		pset.ZaikoCount = rset.LotCount;
		pset.RamenID = rset.ItemId;
		pset.SlotNumber = rset.SlotNo;
		// The first argument picks the item kind in the player's list: "3" with UserItemSoup, "2"
		// with UserItemNoodle and "4" with UserItemTopping.
		pset.SoupSozaiData = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoup>("3",rset.SoupId);
		pset.NoodleSozaiData = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemNoodle>("2",rset.NoodleId);

		for( int i = 0 ; i < rset.Toppings.Count ; i++ ){
			pset.ToppingSozaiPlaceDataList[i].Status = RamenEditorSozaiPlaceData.STATUS.FILLED;
			pset.ToppingSozaiPlaceDataList[i].Sozaidataref = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>("4",rset.Toppings[i].ToppingId);
			pset.ToppingSozaiPlaceDataList[i].Rotation = rset.Toppings[i].ToppingAngle;
			pset.ToppingSozaiPlaceDataList[i].ZIndex = rset.Toppings[i].ToppingZIndex;
			pset.ToppingSozaiPlaceDataList[i].PlaceNumber = rset.Toppings[i].ToppingPosition;
		}
				
		return pset;
	}

	/// <summary>
	/// Stores pset in both placementdataset and pdataset. Soup and noodle sprites load only when
	/// their data is non-null; otherwise those panels stay empty after clearing.
	/// </summary>
	public void putRamen(RamenEditorPlacementDataSet pset){
	
		clearSozaiObjects();

		placementdataset = pset;
		pdataset = placementdataset;
		
		//現時点ではダウンロードを開始
		
		//テクスチャ付与
		
		if( pdataset.SoupSozaiData != null ){
			//スープが重複して読み込まれる制御。
			int cn = soupPanel.transform.childCount;
			for ( int i = 0; i < cn;i++ ){
				// Destroy takes effect at the end of the frame, so the child count stays fixed
				// while this loop runs.
				Destroy(soupPanel.transform.GetChild(i).gameObject);
			}
			SpriteLoader.LoadSprite( soupPanel  , pdataset.SoupSozaiData.Soup.URL,new OnAssetLoadedDelegate(OnSoupAssetLoaded),true);
			
			if(soupPanelBackGround!=null){
				for ( int i = 0; i < cn;i++ ){
					Destroy(soupPanelBackGround.transform.GetChild(i).gameObject);
				}
				SpriteLoader.LoadSprite( soupPanelBackGround  , pdataset.SoupSozaiData.Soup.URL,new OnAssetLoadedDelegate(OnSoupAssetLoaded),true);
			}
		}
		
		if( pdataset.NoodleSozaiData != null ){
			//麺が重複して読み込まれる制御。
			int cn = noodlePanel.transform.childCount;
			for ( int i = 0; i < cn;i++ ){
				Destroy(noodlePanel.transform.GetChild(i).gameObject);		
			}
			SpriteLoader.LoadSprite(noodlePanel, pdataset.NoodleSozaiData.Noodle.URL ,new OnAssetLoadedDelegate(OnNoodleAssetLoaded),true);
		}
		
		
		
		// Must run after clearSozaiObjects has destroyed the previous topping objects, and before
		// the lookup below, which searches the list built here.
		addToppingTargetObject();
		
		for( int i = 0 ; i < pdataset.ToppingSozaiPlaceDataList.Count ; i++ ){
			RamenEditorSozaiPlaceData tmsp = pdataset.ToppingSozaiPlaceDataList[i];

			RamenRendererToppingObject tempToppingObj = getToppingObjectByPlaceNumber(tmsp.PlaceNumber);

			// Place data whose PlaceNumber has no matching slot object is skipped.
			if( tempToppingObj == null )
				continue;

			switch( tmsp.Status ){
			case RamenEditorSozaiPlaceData.STATUS.UNAVAILABLE:
				break;
			case RamenEditorSozaiPlaceData.STATUS.AVAILABE:
				break;
			case RamenEditorSozaiPlaceData.STATUS.FILLED:
				tempToppingObj.Rotation = tmsp.Rotation;
				tempToppingObj.loadSozai( tmsp.Sozaidataref );
				// A higher ZIndex moves the topping further toward negative z; ZIndex 3 gives z
				// -15.003 against the base -15.
				float zoffset = tmsp.ZIndex * 0.001f;
				tempToppingObj.gameObject.transform.localPosition = new Vector3(tempToppingObj.transform.localPosition.x,tempToppingObj.transform.localPosition.y,-15.0f-zoffset);
				break;
			}
		}
	}

	private string getRamdonString(){
		string s1 = "renTex";
		return s1 + Random.value.ToString();
	}

	/// <summary>
	/// Linear search that returns the first object with that place number, or null if there is
	/// none. The list exists only once addToppingTargetObject has run.
	/// </summary>
	public RamenRendererToppingObject getToppingObjectByPlaceNumber(int n){
		RamenRendererToppingObject o = null;
		for( int i = 0 ; i < toppingObjectList.Count ; i++ ){
			if( toppingObjectList[i].PlaceNumber == n ){
				o = toppingObjectList[i];
				break;
			}
		}
		return o;
	}

	/// <summary>
	/// Runs whatever the value of success, resizing every UISprite child of the soup panel, and of
	/// the background panel if present, to its pixel-perfect size.
	/// </summary>
	public void OnSoupAssetLoaded(bool success, Object obj){

		int childCount = soupPanel.transform.childCount;
		for( int i = 0 ; i < childCount;i++ ){
			UISprite sp = soupPanel.transform.GetChild(i).GetComponent<UISprite>();
			if(sp!=null)
				sp.MakePixelPerfect();
		}

		if(soupPanelBackGround!=null){
			childCount = soupPanelBackGround.transform.childCount;
			for( int i = 0 ; i < childCount;i++ ){
				UISprite sp = soupPanelBackGround.transform.GetChild(i).GetComponent<UISprite>();
				if(sp!=null)
					sp.MakePixelPerfect();
			}
		}
	}
	
	public void OnNoodleAssetLoaded(bool success, Object obj){
		
		int childCount = noodlePanel.transform.childCount;
		for( int i = 0 ; i < childCount;i++ ){
			UISprite sp = noodlePanel.transform.GetChild(i).GetComponent<UISprite>();
			if(sp!=null)
				sp.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Empties the soup, background, noodle and topping panels; the topping objects are rebuilt
	/// afterwards by addToppingTargetObject.
	/// </summary>
	private void clearSozaiObjects(){
		for( int i = 0 ; i < soupPanel.transform.childCount;i++ ){
			Destroy(soupPanel.transform.GetChild(i).gameObject);		
		}
		if(soupPanelBackGround!=null){
			for( int i = 0 ; i < soupPanelBackGround.transform.childCount;i++ ){
				Destroy(soupPanelBackGround.transform.GetChild(i).gameObject);		
			}
		}
		
		for( int i = 0 ; i < noodlePanel.transform.childCount;i++ ){
			Destroy(noodlePanel.transform.GetChild(i).gameObject);		
		}

		for( int i = 0 ; i < toppingPanel.transform.childCount;i++ ){
			Destroy(toppingPanel.transform.GetChild(i).gameObject);		
		}

	}

	public void reset(){
		initialize();
	}

}
