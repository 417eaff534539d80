/*
 * Shows one item on an editor card. dispHibaihinItem looks the item up by category and ID, writes
 * its name into ItemNameLabel across two lines, and passes its icon URL to loadICON. loadICON
 * hands that URL, attatchTarget and OnAssetLoaded to TextureLoader, which reports the result back
 * through OnAssetLoaded.
 */
using UnityEngine;

public class RamenEditorHibaihinCard : MonoBehaviour
{

	/// <summary>
	/// loadICON compares each new URL with this value and skips the load when they are equal.
	/// </summary>
	public string lastIconURL = string.Empty;

	public UILabel ItemNameLabel;

	public GameObject thumbnailBase;	//帯テクスチャを張るオブジェクト
	public GameObject attatchTarget;   //ラーメンテクスチャを張るオブジェクト
	
	public string iconURL;  //アイテムアイコンURL


	// Use this for initializing
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	//アイテム情報設定
	public void dispHibaihinItem(RamenEditorPlacementDataSet.HibaihinItem item) {
		// Only the categories "4", "2" and "1" are handled; any other CategoryID leaves the label,
		// iconURL and icon unchanged.
		switch(item.CategoryID) {
		case "4":
			var ItemTopping = StatusAccessor.Status.GetItemInDictionary<ItemTopping>(item.CategoryID ,item.ItemID);
			RamenLabelUtils.setLabelOfItemName2lines(ItemNameLabel, ItemTopping.ItemName, 23);
			iconURL = ItemTopping.IconURL;
			loadICON(iconURL);
			break;
			
		case "2":
			var ItemNoodle = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>(item.CategoryID ,item.ItemID);
			RamenLabelUtils.setLabelOfItemName2lines(ItemNameLabel, ItemNoodle.ItemName, 23);
			iconURL = ItemNoodle.IconURL;
			loadICON(iconURL);
			break;
			
		case "1":
			var ItemSoupRecipe = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>(item.CategoryID ,item.ItemID);
			RamenLabelUtils.setLabelOfItemName2lines(ItemNameLabel, ItemSoupRecipe.ItemName, 23);
			iconURL = ItemSoupRecipe.IconURL;
			loadICON(iconURL);
			break;
		}
	}
	private void loadICON(string URL)
	{
		if (lastIconURL == URL) return;

		this.iconURL = URL;

		//アイコン画像ロード
		TextureLoader.LoadTexture(this.attatchTarget , URL ,
		                          new TextureLoader.OnTextrueLoadedDelegate(this.OnAssetLoaded) ,
		                          1, true);
	}
	// テクスチャロード完了
	public void OnAssetLoaded(bool success, UnityEngine.Object obj)
	{
		// The result is only checked here; neither outcome does anything further in this method.
		if (success == false) {
			return;
		}
	}
}
