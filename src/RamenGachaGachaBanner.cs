/*
 * Shows one server banner. disp stores the banner, logs its range and starts an async texture
 * load. The load callback places the image, turns it into a draggable button that calls
 * tappedBanner, and asks the root to reposition all items. A tap passes the banner's Opt on to
 * Main.
 */
using UnityEngine;

public class RamenGachaGachaBanner : RamenGachaItemBaseClass {

	public GameObject thumbnailAttachTarget;
	public APIUtilsGetBannerList.Banner bannerRef;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public float disp(APIUtilsGetBannerList.Banner bannerItem){
		bannerRef = bannerItem;
		NetLog.Log.d("ExtractRange:"+BannerController.ExtractRange(bannerItem.Opt));

		TextureLoader.LoadTexture(thumbnailAttachTarget, bannerItem.BannerUrl, OnAssetLoaded,1 ,true);

		// -10 is only the height reported at once; the real height goes into posBufferY when the
		// image arrives.
		return -10;
	}

	public void OnAssetLoaded(bool success, UnityEngine.Object obj){
		GameObject tmp = (obj as GameObject);
		if(tmp!=null && success){

			float thumbnailHeight = tmp.transform.localScale.y;
			// Hangs the image below the banner's origin: a height of 200 puts it at y -100 and
			// sets posBufferY to -210, which is the height plus a 10-unit gap.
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
		// Runs even after a failed load, so the list is repositioned either way.
		RamenGachaRoot.instance.repositionGachaItems();
	}

	public void tappedBanner(){
		NetLog.Log.d("tappedBanner:"+ bannerRef.Opt);
		//PopOver : Bannerをしてされたときに移動
		Loader.Instance.Main.GetComponent<Main>().OnPressBanner(bannerRef.Opt);
	}
}
