using UnityEngine;

/// <summary>
/// 複数獲得時の1アイテム表示
/// </summary>
public class ViewItemGachaItemN : MonoBehaviour
{
	public ItemGetPanel itemGetPanel;

	/// <summary>
	/// iTarget の下の (iX, iY) にアイテムを表示する
	/// </summary>
	public static void Show(GameObject iTarget, float iX, float iY, string iTypeId, string iItemId, int iNum, bool iIsNew)
	{
		//--------------------
		// 生成
		//--------------------
		// A failed load returns null and nothing is shown.
		GameObject go = Instantiater.Create("ViewItemGachaItemN");
		if (go == null)
		{
			return;
		}
		ViewItemGachaItemN aInstance = go.GetComponent<ViewItemGachaItemN>();
		go.transform.parent = iTarget.transform;
		go.transform.localPosition = new Vector3(iX, iY, 0);
		// Reparenting keeps world scale, so local scale is reset to one.
		go.transform.localScale = Vector3.one;

		//--------------------
		// 更新
		//--------------------
		// Drawn as the single-item result dialog draws its item.
		aInstance.itemGetPanel.SetItemEx(iTypeId, iItemId, iNum, iIsNew, true, false);
	}
}
