/*
 * Builds a one-choice list dialog. InstantShow adds one row per string under the "Grid" child,
 * marks the row at the given index as selected, and points each row's button message at the
 * dialog. The rows are stored in items_ in the same order as the strings, so a tapped row's
 * position there is the string's index. Tapping a row, the close button or back all go through
 * Select, which hides the dialog and then calls the callback with that index, or -1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 文字列の一覧から1つを選ぶダイアログクラス（並び替え・カテゴリ選択）
/// </summary>
public class ListSelectDialog : BaseDialog
{
	/// <summary>
	/// 選択時のコールバック
	/// </summary>
	/// <param name="iSelectedIndex">選んだ項目の番号。選ばずに閉じた時は-1</param>
	public delegate void OnSelectDelegate(int iSelectedIndex);

	/// <summary>
	/// 項目1行のプレファブ（子に「Label」と選択中の印「Selected」を持つ）
	/// </summary>
	public GameObject itemPrefab;

	/// <summary>
	/// May be null; Select then only hides the dialog.
	/// </summary>
	private OnSelectDelegate onSelect_;
	/// <summary>
	/// Row i here is the row for iItems[i], which is what OnSelectItem relies on.
	/// </summary>
	private List<GameObject> items_ = new List<GameObject>();

	/// <summary>
	/// ダイアログを生成してすぐに表示する
	/// </summary>
	/// <param name="iItems">項目の文字列</param>
	/// <param name="iOnSelect">選択時のコールバック</param>
	/// <param name="iSelectedIndex">現在選ばれている項目の番号</param>
	/// <param name="iParent">親要素（nullならDialogManager）</param>
	public static GameObject InstantShow(string[] iItems, OnSelectDelegate iOnSelect, int iSelectedIndex, GameObject iParent = null)
	{
		GameObject go = Instantiater.Create("ListSelectDialog");
		if (go != null)
		{
			ListSelectDialog dialog = go.GetComponent<ListSelectDialog>();
			dialog.onSelect_ = iOnSelect;

			// 項目を並べる
			GameObject grid = SGUtils.FindRecursive(go, "Grid");
			for (int i = 0; i < iItems.Length; i++)
			{
				GameObject item = Instantiate(dialog.itemPrefab) as GameObject;
				// A four-digit zero-padded name, e.g. i = 7 gives "Item_0007".
				item.name = "Item_" + string.Format("{0:D4}", i);
				item.transform.parent = grid.transform;
				item.transform.localPosition = Vector3.zero;
				item.transform.localScale = Vector3.one;

				SGUtils.FindRecursive<UILabel>(item, "Label").text = iItems[i];
				// Only the row whose index equals iSelectedIndex shows the mark; -1 or an index
				// past the end marks none.
				SGUtils.FindRecursive(item, "Selected").SetActive(i == iSelectedIndex);

				UIButtonMessage message = item.GetComponent<UIButtonMessage>();
				// The target is the dialog's own object, so the press reaches OnSelectItem on this
				// component.
				message.target = go;
				message.functionName = "OnSelectItem";

				dialog.items_.Add(item);
			}
			// Runs once, after all rows are parented, so the grid lays out the full list.
			grid.GetComponent<UIGrid>().Reposition();

			DialogManager.Instance.Show(iParent, go);
		}
		return go;
	}

	/// <summary>
	/// 項目押下（UIButtonMessageから押された行が渡される）
	/// </summary>
	public void OnSelectItem(GameObject iItem)
	{
		// A row missing from items_ gives IndexOf -1, which the callback sees the same as a close.
		Select(items_.IndexOf(iItem));
	}

	/// <summary>
	/// 閉じるボタン押下
	/// </summary>
	public void OnPressClose()
	{
		Select(-1);
	}

	public override void PressBack()
	{
		Select(-1);
	}

	/// <summary>
	/// Closes first, so the caller's list rebuild runs with the dialog gone.
	/// </summary>
	private void Select(int iSelectedIndex)
	{
		DialogManager.Instance.Hide(this, null);
		if (onSelect_ != null)
		{
			onSelect_(iSelectedIndex);
		}
	}
}
