/*
 * Keeps its sprite tinted white every frame and passes clicks to the owning RamenShopCategoryTab,
 * which sets parentTab in its own Start.
 */
using UnityEngine;

public class RamenShopCategoryTabButton : MonoBehaviour
{
	public RamenShopCategoryTab parentTab;
	void Start()
	{
	}

	void Update()
	{
		GetComponent<UISprite>().color = Color.white;
	}

	void OnClick()
	{
		if(parentTab != null)
		{
			parentTab.tabClicked(gameObject);
		}
	}
}
