/*
 * Shows a concession banner. The image URL is built from ResURL and the item's ConcId. Once the
 * image loads it is positioned, made a draggable button, and the root relays out the list. A tap
 * hands the stored item to RamenGachaRoot.ConcBannerTapped.
 */
using UnityEngine;

public class RamenGachaGachaConcBanner : RamenGachaItemBaseClass {

	public GameObject thumbnailAttachTarget;
	public APIGacha2GetGachaList.ConcItem concref;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public float disp(APIGacha2GetGachaList.ConcItem citem){
		concref = citem;
		NetLog.Log.d("ExtractRange:");

		TextureLoader.LoadTexture(thumbnailAttachTarget, URLs.ResURL+"imagedata/conc/conc"+concref.ConcId+".png", OnAssetLoaded,1 ,true);

		// Returns a fixed -10 straight away; the loaded height only reaches posBufferY later, in
		// OnAssetLoaded.
		return -10;
	}

	public void OnAssetLoaded(bool success, UnityEngine.Object obj){
		GameObject tmp = (obj as GameObject);
		if(tmp!=null && success){

			float thumbnailHeight = tmp.transform.localScale.y;
			// The image is centred half its height below the origin, at z -30. A height of 120
			// gives y -60 and posBufferY -130.
			tmp.transform.localPosition = new Vector3(0,-thumbnailHeight/2,-30);
			posBufferY = -thumbnailHeight -10;

			//座標合わせ
			//UIDragPanel対応
			UIDragPanelContents dpc = (obj as GameObject).AddComponent<UIDragPanelContents>();
			dpc.draggablePanel = transform.parent.gameObject.GetComponent<UIDraggablePanel>();
			//プッシュしたときに呼ばれるメソッド
			(obj as GameObject).AddComponent<BoxCollider>();
			SGButton button =(obj as GameObject).AddComponent<SGButton>();
			//アイコン
			button.isDraggable = true;
			button.target = gameObject;
			button.functionName = "tappedBanner";
		}
		// Called on failure too, so the layout is refreshed whether or not an image arrived.
		RamenGachaRoot.instance.repositionGachaItems();
	}

	public void tappedBanner(){
		RamenGachaRoot.instance.ConcBannerTapped(concref);
	}
	
}
