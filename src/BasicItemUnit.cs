/*
 * Shows an item's master-data name on a child label and attaches a texture downloader for its
 * icon, whose URL is built from category and ID; callers must invoke initialize, since Start and
 * Update do nothing.
 */
using UnityEngine;

public class BasicItemUnit : MonoBehaviour
{
	private const float SCALE = 1.50f;

	public BasicItemUnit ()
	{
	}
	
	void Start()
	{}
	
	
	void Update()
	{}
	
	
	
	
	
	public void initialize(string iItemCategory, string iItemID) {
		string lItemName = StatusAccessor.Status.Master.GetItemName( iItemCategory, iItemID, "ItemName" );

		string lImageURL = StatusAccessor.Status.Master.GetItemIconUrl( iItemCategory, iItemID, string.Empty );
		// For example, category "food" and ID "12" give ResURL +
		// "imagedata/icon/item/food/12.png".
		lImageURL = URLs.ResURL + "imagedata/icon/item/"+iItemCategory+ "/" + iItemID + ".png";

		UILabel lLabel = transform.FindChild("Label_ItemName").GetComponent<UILabel>();
		lLabel.text = lItemName;
		

		// バブル部分の初期化
		GameObject txtrForP = SGUtils.FindRecursive( this.gameObject, "AttachThumbP" );
		GameObject txtrForNotP = SGUtils.FindRecursive( this.gameObject, "AttachThumb" );
		var texture = txtrForNotP.gameObject.AddComponent<DownloadTexture>();
		texture.url = lImageURL;
		// Enlarges the AttachThumbP object 1.5 times in x and y, keeping z at 1.
		txtrForP.transform.localScale = new Vector3(SCALE, SCALE, 1f);
	}
}
