/*
 * Turns queued ramen placement data sets into 512x512 textures, one entry at a time. Callers add
 * entries with EnqueueRamen or EnqueueSlotItemRamen and keep the returned ID. When Update sees the
 * idle COMPLETE phase, it peeks at the queue head and calls putRamen, which clears the panels,
 * starts sprite loads for soup, noodle and the 23 topping slots, and sets PUTTING. The load
 * callbacks set flags that checkPutCompleted reads to reach PUTTING_COMPLETE. Thirty frames later,
 * renderFrame2 renders the camera, stores the texture under the head's ID, raises EventHandler and
 * only then dequeues. The static helpers build placement data sets from API data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ラーメン画像生成に使うオブジェクトをセットにした物。
/// </summary>
public class RamenRendererRoot : MonoBehaviour {
	/// <summary>
	/// Number of topping slots; it matches the 23 entries that addToppingTargetObject puts in
	/// positionList, since slot i reads positionList[i].
	/// </summary>
	private const int MAX_SLOTCOUNT = 23;
	
	/// <summary>
	/// レンダリング用カメラ
	///</summary>
	public Camera renderCamera;
	
	/// <summary>
	/// カメラ撮影用RenderTexture
	///</summary>
	public RenderTexture myRenderTexture;
	
	/// <summary>
	/// コップ、七味等にターゲットテクスチャの描画先が必要
	///</summary>
	public Material targetMaterial;
	
	/// <summary>
	/// 麺オブジェクト格納パネル
	///</summary>
	public GameObject noodlePanel;
	
	/// <summary>
	/// スープオブジェクト格納パネル
	///</summary>
	public GameObject soupPanel;
	
	/// <summary>
	/// スープオブジェクト格納パネル背景
	///</summary>
	public GameObject soupPanelBackGround;
	
	/// <summary>
	/// 具オブジェクト格納パネル
	///</summary>
	public GameObject toppingPanel;
	
	/// <summary>
	/// 具オブジェクト化するための雛形
	///</summary>
	public GameObject duplicatingToppingObject;
	/// <summary>
	/// Rebuilt by addToppingTargetObject on every putRamen and searched by
	/// getToppingObjectByPlaceNumber.
	/// </summary>
	private List<RamenRendererToppingObject> toppingObjectList;
	
	/// <summary>
	/// 盛り付け位置座標の配列
	///</summary>
	public List<Vector2> positionList;
	
	/// <summary>
	/// 位置調整
	///</summary>
	public float positionScale = 1.0f;
	
	public interface IRamenRendereCompleteEventHandler
	{
		void RamenRendereCompleteEventHandler(RamenRendererRoot root, string renderID, Texture2D texture2d);
	}
	
	/// <summary>
	/// Receives the root, the RenderID that EnqueueRamen returned, and the finished texture, which
	/// is also kept in TextureDictionary and TexturesList.
	/// </summary>
	public delegate void RamenRendereCompleteEventHandler(
		RamenRendererRoot	root			,
		string				renderID		, 
		Texture2D			texture2d		);
	
	/// <summary>
	/// Raised from renderFrame2 before the entry is dequeued; it is not raised when renderToTexture
	/// is false.
	/// </summary>
	public event RamenRendereCompleteEventHandler EventHandler = null;
	
	private int toppingObjectCount = MAX_SLOTCOUNT;
	
	/// <summary>
	/// When false, an entry is dequeued as soon as its put completes, and no texture, dictionary
	/// entry or event is produced; initialize also reads it to decide whether to make a new
	/// RenderTexture.
	/// </summary>
	public bool renderToTexture = true;
	
	/// <summary>
	/// The head stays in the queue while it is being put and rendered, so Update and renderFrame2
	/// both use Peek and only the finishing step dequeues.
	/// </summary>
	public Queue<RamenRenderQueueEntry> RenderQueue;		

	private int renderWidth = 512;
	private int renderHeight = 512;

	/// <summary>
	/// Set by the soup and noodle load callbacks and cleared by clearSozaiObjects; both must be
	/// true before checkPutCompleted can advance.
	/// </summary>
	private bool soupAttached;
	private bool noodleAttached;

	/// <summary>
	/// COMPLETE also serves as the idle state in which Update starts the next queued entry.
	/// </summary>
	public enum PHASE{
		
		WAIT_INITIALIZE	=0,
		
		INITIALIZE_DONE	=1,
		
		PUTTING				, 
		
		PUTTING_COMPLETE	,
		
		RENDER_WAIT 	 	,
		
		RENDERING			, 
		
		COMPLETE			, 
	}
	
	public bool initializeDone	= false;

	/// <summary>
	/// Set by putRamen even before initialization; while it is null, Update does nothing beyond the
	/// COMPLETE branch.
	/// </summary>
	public RamenEditorPlacementDataSet placementdataset;
	
	/// <summary>
	/// Finished textures keyed by RenderID; initialize recreates it empty, so reset drops earlier
	/// lookups.
	/// </summary>
	public Dictionary<string, Texture2D> TextureDictionary;
	
	public List<Texture2D> TexturesList;
	
	private string RenderingID;
	
	/// <summary>
	/// Working reference that checkPutCompleted walks; it is set only after putRamen passes the
	/// initialization check.
	/// </summary>
	private RamenEditorPlacementDataSet pdataset;
	
	/// <summary> 最初のフレームで何か変な事が起きるので描画前にウェイトをする </summary>
	private int renderwaitcnt = 0;
	
	private	Texture2D	tempTexture2D				;

	private PHASE phase;

	/// <summary>
	/// initialize moves phase straight to COMPLETE, so the first Update can already start a queued
	/// entry.
	/// </summary>
	void Start(){
		phase = PHASE.WAIT_INITIALIZE;
		initialize();
	}
	
	/// <summary>
	/// The phase checks are sequential ifs, so a PUTTING frame in which loading finishes falls into
	/// the PUTTING_COMPLETE block in the same Update and starts the wait count there.
	/// </summary>
	void Update(){
		// コンプリートを早期リターン
		if(phase == PHASE.COMPLETE){
			if(RenderQueue == null)RenderQueue = new Queue<RamenRenderQueueEntry>();
			// The entry is peeked, not dequeued: putRamen switches to PUTTING, so this branch runs
			// once per entry. If initializeDone is false, putRamen returns before changing phase
			// and is called again every frame.
			if(RenderQueue.Count>0){
				putRamen(
					RenderQueue.Peek().PlacementDataSet
					);
			}
			return;
		}
		
		if(placementdataset == null) {
			return;
		}
		
		if(phase == PHASE.INITIALIZE_DONE){			
			phase = PHASE.COMPLETE;
		}
		if(phase == PHASE.PUTTING){
			checkPutCompleted();
		}
		if(phase == PHASE.PUTTING_COMPLETE){
			checkPutCompleted();			
			// Without texture output the entry is finished here, and the early return skips the
			// wait counter.
			if(renderToTexture == false){
				phase = PHASE.COMPLETE;
				RenderQueue.Dequeue();
				return;
			}
			// Counts frames spent in PUTTING_COMPLETE since putRamen zeroed the counter. The
			// equality test fires once, and renderFrame2 then sets COMPLETE. Example: if loading
			// is seen done on frame 5 after putRamen, the render happens on frame 34.
			renderwaitcnt++;
			if(renderwaitcnt == 30){
				renderFrame2();
			}			
			return;
		}

	}
	
	/// <summary>
	/// A topping counts as unfinished only when its object exists, its Attached is true and its
	/// Loaded is false; places with no object are ignored. Soup and noodle must both be attached
	/// first.
	/// </summary>
	private void checkPutCompleted(){
		
		if(soupAttached && noodleAttached){
			bool tempCompleted = true;
			for(int i=0; i<pdataset.ToppingSozaiPlaceDataList.Count; i++){
				RamenEditorSozaiPlaceData sdata = pdataset.ToppingSozaiPlaceDataList[i];
				RamenRendererToppingObject tobj	= getToppingObjectByPlaceNumber(sdata.PlaceNumber);
				if(tobj != null && tobj.Attached == true && tobj.Loaded == false){
					tempCompleted = false;
				}
			}
			if(tempCompleted == true){
				phase = PHASE.PUTTING_COMPLETE;
			}
		}
		
	}
	
	/// <summary>
	/// Must run while the entry is still at the queue head, because both the dictionary key and the
	/// event ID come from Peek.
	/// </summary>
	private void renderFrame2(){
		// Sized to the 512x512 RenderTexture that initialize creates, so the full-rect ReadPixels
		// below fits.
		tempTexture2D = new Texture2D(renderWidth,renderHeight, TextureFormat.RGB24, false, false);
						
		// TargetTextureに結果を描画するようにカメラを設定
		renderCamera.orthographicSize = 1.6f;
		renderCamera.targetTexture = myRenderTexture;

		// 設定したカメラを実行
		renderCamera.Render();

		// Texture2Dにレンダリング結果が反映されるようRenderTextureに対して作業する設定
		RenderTexture.active = myRenderTexture;
		// Texture2Dに対してRenderTextureの内容を適用
		tempTexture2D.ReadPixels( new Rect(0,0,myRenderTexture.width,myRenderTexture.height), 0, 0 );
		// The return value of BlackToAlpha replaces the texture; Apply then uploads the pixel
		// changes.
		tempTexture2D = TextureEditer.BlackToAlpha(tempTexture2D);
		tempTexture2D.Apply();
		// Dictionary.Add throws ArgumentException when the same RenderID is already a key.
		TextureDictionary.Add(RenderQueue.Peek().RenderID,tempTexture2D);
		
		TexturesList.Add(tempTexture2D);
		
		phase = PHASE.COMPLETE;
		
		// Listeners run before Dequeue, so inside a handler the entry is still the queue head and
		// phase is already COMPLETE.
		if(EventHandler != null) EventHandler(this, RenderQueue.Peek().RenderID, tempTexture2D) ;
		
		RenderQueue.Dequeue();

	}

	
	/// <summary>
	/// Puts the root straight into the idle COMPLETE phase with fresh texture stores; an existing
	/// queue is kept.
	/// </summary>
	public void initialize(){
		phase = PHASE.COMPLETE;
		initializeDone = true;	
		TextureDictionary = new Dictionary<string, Texture2D>();		
		TexturesList = new List<Texture2D>();
		
		if(RenderQueue == null)RenderQueue = new Queue<RamenRenderQueueEntry>();

		if(renderToTexture == true){
			RenderTexture.active = null;
			// With renderToTexture on, any RenderTexture assigned in the inspector is replaced by
			// a new 512x512 ARGB32 one with a 32-bit depth buffer, and renderFrame2 draws into
			// that one.
			myRenderTexture = new RenderTexture(512, 512, 32, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
			RenderTexture.active = myRenderTexture ;	
				
		}
	}

	/// <summary>
	/// 具（トッピング）配置オブジェのセットアップ
	/// </summary>
	private void addToppingTargetObject(){
		// 23 entries, one per slot index from 0 to 22; the first three share (0, 1), and the rest
		// lie around the centre at radii of roughly 73 to 151.
		positionList = new List<Vector2>();
		positionList.Add(new Vector2(0f, 1f));
		positionList.Add(new Vector2(0f, 1f));
		positionList.Add(new Vector2(0f, 1f));
		
		positionList.Add(new Vector2(0.05f,-73.65f));
		positionList.Add(new Vector2(73f, -72.25f));
		positionList.Add(new Vector2(74.5f, 0.9f));
		positionList.Add(new Vector2(73f, 73.75f));
		positionList.Add(new Vector2(0.05f,75.35f));
		positionList.Add(new Vector2(-73f,73.75f));
		positionList.Add(new Vector2(-74.45f,0.85f));
		positionList.Add(new Vector2(-73f,-72.25f));
		positionList.Add(new Vector2(0f,-149.25f));
		positionList.Add(new Vector2(150f,0.75f));
		positionList.Add(new Vector2(0.5f,151.25f));
		positionList.Add(new Vector2(-150f,0.75f));
		positionList.Add(new Vector2(33.05f,-127.05f));
		positionList.Add(new Vector2(129.35f,34f));
		positionList.Add(new Vector2(-33f,129.8f));
		positionList.Add(new Vector2(-129.35f,-32.25f));
		positionList.Add(new Vector2(106.3f,-105.45f));
		positionList.Add(new Vector2(106.3f,106.65f));
		positionList.Add(new Vector2(-105.85f,107.4f));
		positionList.Add(new Vector2(-105.8f,-104.75f));

		toppingObjectList = new List<RamenRendererToppingObject>();
		
		// Each instance's localPosition is positionList[i] scaled by positionScale with y negated,
		// at z -15. Example: slot 3 at (0.05, -73.65) with positionScale 1 lands at (0.05, 73.65,
		// -15).
		for(int i=0; i<toppingObjectCount; i++){
			
			GameObject tempObject = (GameObject) GameObject.Instantiate(duplicatingToppingObject);
			tempObject.name = "toppingObject_" + i;
			tempObject.transform.parent = toppingPanel.transform;
			tempObject.transform.localScale = new Vector3(1,1,1);
			Vector2 pos = positionList[i];
			tempObject.transform.localPosition = new Vector3(
				pos.x * positionScale, pos.y * positionScale * -1, -15);
			RamenRendererToppingObject rro = tempObject.GetComponent<RamenRendererToppingObject>();
			// PlaceNumber equals the list index, so place n is found at index n.
			rro.PlaceNumber = i;
			toppingObjectList.Add(rro);

		}
	}
	
	/// <summary>
	/// Builds a SlotItemRamen almost entirely from the static APIUramenRamenEntry fields; pdataset
	/// only supplies the Exp value.
	/// </summary>
	public static SlotItemRamen getSlotItemRamenWithRamenEditorPlacementDataSet(
		RamenEditorPlacementDataSet pdataset
		)
	{
		
		APIUramenRamenListDesc.Item sir = new APIUramenRamenListDesc.Item();
		              sir.ItemId = APIUramenRamenEntry.ItemId;
		              sir.SlotNo = APIUramenRamenEntry.SlotNo;
		            sir.ItemName = APIUramenRamenEntry.ItemName;
		               sir.Count = APIUramenRamenEntry.Count;
		               sir.Price = APIUramenRamenEntry.Price;
		               sir.Taste = APIUramenRamenEntry.Taste;
		              sir.SoupId = APIUramenRamenEntry.SoupId;
		            sir.DonburiId = APIUramenRamenEntry.DonburiId;
		              sir.RengeId = APIUramenRamenEntry.RengeId;
		         sir.ChopstickId = APIUramenRamenEntry.ChopStickId;
		            sir.NoodleId = APIUramenRamenEntry.NoodleId;
		sir.NoodleSubCategoryId = APIUramenRamenEntry.NoodleSubCategoryId;

		// Toppings stays unset when ToppingCount is 0 or less; otherwise the array length follows
		// ToppingLines.Length, not ToppingCount.
		if(APIUramenRamenEntry.ToppingCount >0){
		 	sir.ToppingCount = APIUramenRamenEntry.ToppingCount;
		 	sir.Toppings = new APIUramenRamenListDesc.Topping[APIUramenRamenEntry.ToppingLines.Length];
			for(int i=0; i<APIUramenRamenEntry.ToppingLines.Length; i++){
				// Each line needs at least six comma-separated fields: ID, category ID, name, then
				// position, angle and z-index as integers. A short line throws
				// IndexOutOfRangeException, and a non-integer field makes int.Parse throw
				// FormatException.
				string[] splitstr = APIUramenRamenEntry.ToppingLines[i].Split(',');
				APIUramenRamenListDesc.Topping tdata = new APIUramenRamenListDesc.Topping();
				                           tdata.ToppingId = splitstr[0];
				                           tdata.ToppingCategoryId = splitstr[1];
				                           tdata.ToppingName = splitstr[2];
				                              tdata.ToppingPosition = int.Parse(splitstr[3]);
				                               tdata.ToppingAngle = int.Parse(splitstr[4]);
				                               tdata.ToppingZIndex = int.Parse(splitstr[5]);
                sir.Toppings[i]=tdata;
			}

		}

		// Exp is the sum of the three taste totals; for example, 10 + 4 + 6 gives 20.
		int	ajiPoint	= pdataset.totalAjiNiku + pdataset.totalAjiGyokai + pdataset.totalAjiYasai;
		int	expPoint	= ajiPoint;
		
		sir.Exp = expPoint;

		return new SlotItemRamen(sir);

	}
	
	/// <summary>
	/// Fills the first Toppings.Count entries of ToppingSozaiPlaceDataList in list order and marks
	/// them FILLED; where each topping sits comes from PlaceNumber, not from the list index.
	/// </summary>
	public static RamenEditorPlacementDataSet getRamenPlacementDataSetWithSlotItemRamen(
		SlotItemRamen rset, int slotcount = RamenRendererRoot.MAX_SLOTCOUNT
		)
	{
		RamenEditorPlacementDataSet dataset = new RamenEditorPlacementDataSet(slotcount);
		dataset.RamenName = rset.ItemName;
		dataset.ZaikoCount = rset.LotCount;
		dataset.RamenID = rset.ItemId;
		dataset.SlotNumber = rset.SlotNo;
		dataset.SoupSozaiData = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoup>("3" , rset.SoupId);
		dataset.NoodleSozaiData	=	StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemNoodle>("2" , rset.NoodleId);
		
			for(int tcpos = 0; tcpos<rset.Toppings.Count; tcpos++){
				dataset.ToppingSozaiPlaceDataList[tcpos].Status = RamenEditorSozaiPlaceData.STATUS.FILLED;
				dataset.ToppingSozaiPlaceDataList[tcpos].Sozaidataref = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>("4" , rset.Toppings[tcpos].ToppingId);
				dataset.ToppingSozaiPlaceDataList[tcpos].Rotation = rset.Toppings[tcpos].ToppingAngle;
				dataset.ToppingSozaiPlaceDataList[tcpos].ZIndex = rset.Toppings[tcpos].ToppingZIndex;
				dataset.ToppingSozaiPlaceDataList[tcpos].PlaceNumber = rset.Toppings[tcpos].ToppingPosition;
			}
		return dataset;
	}
	
	/// <summary>
	/// Same as the SlotItemRamen version but for a tower member: name and IDs are empty, counts are
	/// zero, and the topping loop runs ToppingNum times over member.Toppings.
	/// </summary>
	public static RamenEditorPlacementDataSet getRamenPlacementDataSetWithTowerStatusmember(
		APITowerGetStatus.Member member, int slotcount = RamenRendererRoot.MAX_SLOTCOUNT
		)
	{
		RamenEditorPlacementDataSet dataset = new RamenEditorPlacementDataSet(slotcount);
		dataset.RamenName = "";
		dataset.ZaikoCount = 0;
		dataset.RamenID = "";
		dataset.SlotNumber = 0;
		dataset.SoupSozaiData = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoup>("3" , member.SoupId);
		dataset.NoodleSozaiData	=	StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemNoodle>("2" , member.NoodleId);
		
			for(int tcpos = 0; tcpos<member.ToppingNum; tcpos++){
				APITowerGetStatus.Topping	toppintItem = member.Toppings[tcpos];
				
				dataset.ToppingSozaiPlaceDataList[tcpos].Status = RamenEditorSozaiPlaceData.STATUS.FILLED;
				dataset.ToppingSozaiPlaceDataList[tcpos].Sozaidataref = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>("4" , toppintItem.ToppingId);
				dataset.ToppingSozaiPlaceDataList[tcpos].Rotation = toppintItem.Angle;
				dataset.ToppingSozaiPlaceDataList[tcpos].ZIndex = toppintItem.ZOrder;
				dataset.ToppingSozaiPlaceDataList[tcpos].PlaceNumber = toppintItem.Pos;
			}
		return dataset;
	}			
	/// <summary>
	/// 指定したラーメンオブジェクトデータセットをレンダリングキューに加える
	/// </summary>
	public string EnqueueSlotItemRamen(SlotItemRamen rset){
		RamenEditorPlacementDataSet dataset=getRamenPlacementDataSetWithSlotItemRamen(rset,MAX_SLOTCOUNT);
		return this.EnqueueRamen(dataset);

	}
	/// <summary>
	/// 指定したラーメンオブジェクトデータセットをレンダリングキューに加える
	/// </summary>
	public string EnqueueRamen(RamenEditorPlacementDataSet pset){
		// Each call makes a new ID, and RenderingID keeps only the latest one; callers match the
		// returned value against the renderID passed to EventHandler or the TextureDictionary key.
		this.RenderingID = getRamdonString();
		RamenRenderQueueEntry entry = new RamenRenderQueueEntry(this.RenderingID, pset, false);
		if(this.RenderQueue == null) this.RenderQueue = new Queue<RamenRenderQueueEntry>();
		this.RenderQueue.Enqueue(entry);

		return this.RenderingID;
		
	}
	
	/// <summary>
	/// 指定したラーメンオブジェクトデータセットをレンダー
	/// </summary>
	public void putRamen(RamenEditorPlacementDataSet pset){
		
		// Clearing happens before the initialization check, so even an early return leaves the
		// panels emptied and both attach flags false.
		clearSozaiObjects();
		
		renderwaitcnt = 0;

		this.placementdataset = pset;

		// Before initialize has run, pset is stored but phase is unchanged and nothing loads.
		if(this.initializeDone == false)return;

		phase = PHASE.PUTTING;
		
		this.pdataset = this.placementdataset;
		// Both soup loads report through OnSoupAssetLoaded, and either call sets soupAttached.
		// Without soup or noodle data no load starts, that flag stays false and checkPutCompleted
		// never advances, so an entry needs both.
		if(this.pdataset.SoupSozaiData != null){

			var children = soupPanel.transform.childCount;
			for(int c=0; c<children; c++){
				GameObject.Destroy(this.soupPanel.transform.GetChild(c).gameObject);
			}

			SpriteLoader.LoadSprite(soupPanel, this.pdataset.SoupSozaiData.Soup.URL,OnSoupAssetLoaded,true);

			if(this.soupPanelBackGround != null)
			{
				children = soupPanelBackGround.transform.childCount;
				for(int c=0; c<children; c++){
					GameObject.Destroy(this.soupPanelBackGround.transform.GetChild(c).gameObject);
				}
				
				SpriteLoader.LoadSprite(soupPanelBackGround, this.pdataset.SoupSozaiData.Soup.URL,OnSoupAssetLoaded,true);
			}
		}

		if(this.pdataset.NoodleSozaiData != null){

			var children = noodlePanel.transform.childCount;
			for(int c=0; c<children; c++){
				GameObject.Destroy(this.noodlePanel.transform.GetChild(c).gameObject);
			}
			SpriteLoader.LoadSprite(noodlePanel, this.pdataset.NoodleSozaiData.Noodle.URL,OnNoodleAssetLoaded,true);

		}
		
		// Rebuilds all 23 topping objects; the previous ones were only scheduled for destruction
		// by clearSozaiObjects, and the loop below searches the new list.
		addToppingTargetObject();
		
		for(int i=0; i<this.pdataset.ToppingSozaiPlaceDataList.Count; i++){
			
			RamenEditorSozaiPlaceData sdata = this.pdataset.ToppingSozaiPlaceDataList[i];
			RamenRendererToppingObject tobj	= getToppingObjectByPlaceNumber(sdata.PlaceNumber);
			// Places with no matching object, such as PlaceNumber 23 or a negative number, are
			// skipped.
			if(tobj == null){
				continue;					
			}
			// Only FILLED entries load a sprite; every other status moves on to the next entry.
			switch(sdata.Status){
				case RamenEditorSozaiPlaceData.STATUS.UNAVAILABLE	:
					continue	;
				case RamenEditorSozaiPlaceData.STATUS.AVAILABE		:
					continue	;
				case RamenEditorSozaiPlaceData.STATUS.FILLED		:
					break		;	
				default :
					continue	;
			}
			tobj.Rotation = sdata.Rotation;
			tobj.loadSozai(sdata.Sozaidataref);
			// A higher ZIndex moves the topping further toward negative z; ZIndex 5 gives z = -15
			// - 0.005 = -15.005.
			float tzpos				= ((float)sdata.ZIndex)*0.001f;
			tobj.transform.localPosition = new Vector3(
				tobj.transform.localPosition.x,
				tobj.transform.localPosition.y,
				-15 - tzpos
				);
		}
		
	}
	
	/// <summary>
	/// レンダーされたラーメンアセットを識別するIDを取得
	/// </summary>
	private string getRamdonString(){
		// The ID is the text "renTex" followed by Random.value, a float from 0 to 1 inclusive.
		string ret = "renTex";
		return ret + UnityEngine.Random.value.ToString();
	}

	/// <summary>
	/// 盛り付け場所を番号で指定して具（トッピング）オブジェを取得
	/// </summary>
	public RamenRendererToppingObject getToppingObjectByPlaceNumber(int n){
		// A linear search that returns the first object with that PlaceNumber, or null when none
		// matches; toppingObjectList must already have been built by addToppingTargetObject.
		RamenRendererToppingObject ret = null;
		for(int i=0; i<this.toppingObjectList.Count; i++){
			if(toppingObjectList[i].PlaceNumber == n){
				ret = toppingObjectList[i];
				break;
			}
		}
		return ret;
	}	
	
	public void OnSoupAssetLoaded(bool success, UnityEngine.Object obj){

		// A null asset still marks the soup as attached, so one failed load does not hold up the
		// put; the success flag is not read.
		if(obj == null){
			soupAttached = true;
			return;
		}
		var children = soupPanel.transform.childCount;
		for(int i=0; i<children; i++){
			// Each UISprite child in the panel, and then in the background panel, is resized by
			// MakePixelPerfect.
			UISprite us = soupPanel.transform.GetChild(i).GetComponent<UISprite>();
			if(us != null){
				us.MakePixelPerfect();
			}
		}
		if(this.soupPanelBackGround != null){
			children = soupPanelBackGround.transform.childCount;
			for(int i=0; i<children; i++){
				UISprite us = soupPanelBackGround.transform.GetChild(i).GetComponent<UISprite>();
				if(us != null){
					us.MakePixelPerfect();
				}
			}
		}
		soupAttached = true;
	}	
	
	public void OnNoodleAssetLoaded(bool success, UnityEngine.Object obj){
		
		// As with the soup, a null asset still sets noodleAttached, so the put can continue.
		if(obj == null){
			noodleAttached = true;
			return;
		}		
		var children = noodlePanel.transform.childCount;
		for(int i=0; i<children; i++){
			UISprite us = noodlePanel.transform.GetChild(i).GetComponent<UISprite>();
			if(us != null){
				us.MakePixelPerfect();
			}
		}
		noodleAttached = true;
	}

	/// <summary>
	/// Unity defers Destroy to the end of the frame, so childCount stays the same during each loop
	/// and every child gets scheduled.
	/// </summary>
	private void clearSozaiObjects(){
		
		for(int c=0; c<this.soupPanel.transform.childCount; c++){
			GameObject.Destroy(this.soupPanel.transform.GetChild(c).gameObject);
		}
		
		if(this.soupPanelBackGround != null){
			for(int c=0; c<this.soupPanelBackGround.transform.childCount; c++){
				GameObject.Destroy(this.soupPanelBackGround.transform.GetChild(c).gameObject);
			}
		}
		soupAttached = false;

		
		for(int c=0; c<this.noodlePanel.transform.childCount; c++){
			GameObject.Destroy(this.noodlePanel.transform.GetChild(c).gameObject);
		}
		noodleAttached = false;
		
		for(int c=0; c<this.toppingPanel.transform.childCount; c++){
			GameObject.Destroy(this.toppingPanel.transform.GetChild(c).gameObject);
		}
		
	}
	
	/// <summary>
	/// Clears the flags and reruns initialize, which sets phase to COMPLETE again, replaces the
	/// texture stores and, with renderToTexture on, makes a new RenderTexture; the queue is kept.
	/// </summary>
	public void reset(){
		this.phase = PHASE.WAIT_INITIALIZE;
		soupAttached = false;
		noodleAttached = false;
		initializeDone = false;
		initialize();
	}
	
}
