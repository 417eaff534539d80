using UnityEngine;

/// <summary>
/// 素材(スープ・麺・トッピング)カードのコントローラ
/// </summary>
public class RamenEditorSozaiCard : MonoBehaviour
{
	public RamenEditorSozaiCardSkelton skeltonref;

	[HideInInspector]
	public string iconURL;

	public UILabel labelOfItemname;

	public UILabel labelOfUmasa;

	public UILabel labelOfHaveCount;

	public GameObject baseHaveCount;

	public GameObject attachTarget;

	public GameObject thumbnailbase;

	/// <summary>
	/// Marks an item that counts for this editor's goal (a guest's favourite, a delivery's order, a
	/// tower build item).
	/// </summary>
	public GameObject effectiveIcon;

	/// <summary>
	/// Draws the skeleton; an empty card (no skeleton) shows only its base.
	/// </summary>
	public void disp(bool isEffective)
	{
		SGUtils.DestroyChildren(attachTarget);
		thumbnailbase.SetActive(true);
		effectiveIcon.SetActive(isEffective);

		if (skeltonref == null) {
			labelOfItemname.text = string.Empty;
			labelOfUmasa.text = string.Empty;
			labelOfHaveCount.text = string.Empty;
			baseHaveCount.SetActive(false);
			return;
		}

		ItemFood item;
		switch (skeltonref.itemType) {
		case ItemStatus.ITEMTYPE.SOUP:
			item = skeltonref.itemSoupDataRef.Soup;
			break;
		case ItemStatus.ITEMTYPE.NOODLE:
			item = skeltonref.itemNoodleDataRef.Noodle;
			break;
		default:
			item = skeltonref.itemToppingDataRef.Topping;
			break;
		}

		RamenLabelUtils.setLabelOfItemName2linesInEditor(labelOfItemname, item.ItemName, 24);
		RamenLabelUtils.setLabelOfUmasaPoint(labelOfUmasa, item.Umasa);
		baseHaveCount.SetActive(true);
		refreshHaveCount();

		iconURL = item.IconURL;
		TextureLoader.LoadTexture(attachTarget, iconURL, OnAssetLoaded, 1, true);
	}

	/// <summary>
	/// An empty stock is drawn in red.
	/// </summary>
	public void refreshHaveCount()
	{
		if (skeltonref.itemHaveCount > 0) {
			RamenLabelUtils.setLabelOfItemHaveCount(labelOfHaveCount, skeltonref.itemHaveCount, baseHaveCount.GetComponent<UISprite>());
		} else {
			RamenLabelUtils.setLabelOfItemHaveCountRed(labelOfHaveCount, skeltonref.itemHaveCount, baseHaveCount.GetComponent<UISprite>());
		}
	}

	public void OnAssetLoaded(bool success, Object obj)
	{
		if (!success) {
			return;
		}
		thumbnailbase.SetActive(false);
	}
}
