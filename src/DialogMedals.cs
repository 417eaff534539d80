/*
 * Shows one medal view per training history entry in a grid, newest first. Show clears the static
 * medals list, builds the dialog and displays it. OnClickCloseButton finalises each tracked medal
 * before hiding.
 */
using UnityEngine;
using System.Collections.Generic;

// 修業のメダル表示ダイアログ
public class DialogMedals : MonoBehaviour
{
	// 開始座標
	const int START_X = -240;
	const int START_Y = (  0);
	// 項目を出す位置
	const int OFFSET_X = 120;
	const int OFFSET_Y = (-200);
	const int X_COUNT = 5;

	/// <summary>
	/// 可視化しているメダル
	/// </summary>
	private static List<MedalEx> medals = new List<MedalEx>();



	public static void Show()
	{
		NetLog.Log.d(new object[] { "DialogMedals.Show" });
		medals.Clear();
		GameObject gameObject = (GameObject)Instantiate(Resources.Load("DialogMedals"));
		DialogMedals dialog = gameObject.GetComponent<DialogMedals>();
		dialog.initializeDialog();
		DialogManager.Instance.Show(null, gameObject, null); ;
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	private void OnClickCloseButton()
	{
		for (int i = 0; i < medals.Count; i++)
		{
			medals[i].FinalizeMedal();
		}
		medals.Clear();
		DialogManager.Instance.Hide(this);
	}

	private void initializeDialog()
	{
		NetLog.Log.d(new object[] { "DialogMedals.initializeDialog"});

		GameObject attach = SGUtils.FindRecursive(gameObject, "Attach_Medals");		
		
		List<ItemTrainingHistory> histories = StatusAccessor.Status.TrainingStatus.Histories;
		NetLog.Log.d(new object[] { "DialogMedals.initializeDialog history count:", histories.Count });
		
		// Attachに対して相対座標で置く　Historyの逆順が表示する正順になる
		int historyIndex = histories.Count - 1;
		for (int i = 0; i < histories.Count; i++)
		{
			// 表示場所計算
			int index_y = i / X_COUNT;
			// Grid slot for i with five per row: i = 7 gives row 1, column 2, so the view sits at
			// (-240+240, -200) = (0, -200).
			int index_x = i - index_y * X_COUNT; // 商の逆算
			
			// 表示場所
			int tgtx = START_X + OFFSET_X*index_x;
			int tgty = START_Y + OFFSET_Y*index_y;

			GameObject view = (GameObject)Instantiate(Resources.Load("ViewMedalEx"));
			MedalEx box = view.GetComponent<MedalEx>();
			medals.Add(box);
			view.transform.parent = attach.transform;
			view.transform.localPosition = new Vector3(tgtx, tgty, 0);
			
			// historyIndex walks the history backwards, so the last entry fills the first slot.
			box.SetMedalEx(histories[historyIndex]);
			historyIndex--;
		}
	}
}
