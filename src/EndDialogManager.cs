using UnityEngine;

/// <summary>
/// Shows the title-back / quit query (DialogEndQuery) outside the DialogManager queue and holds the
/// blocker that covers the screen while the game returns to the title or ends.
/// </summary>
public class EndDialogManager : MonoBehaviour
{
	//--------------------------------------------------
	// singleton
	//--------------------------------------------------
	private static EndDialogManager instance_;

	/// <summary>
	/// 終了処理中の画面全体のタップ禁止
	/// </summary>
	public GameObject mEndDisabler;

	/// <summary>
	/// 表示中の終了確認ダイアログ
	/// </summary>
	private GameObject mCreateDialog;

	void Awake()
	{
		if (instance_ == null) { instance_ = this; }
	}

	public static EndDialogManager Instance
	{
		// Creates the manager on demand, as DialogManager does. Loader reaches it in Awake, before
		// any scene object could have set it.
		get
		{
			if (instance_ == null)
			{
				GameObject go = new GameObject("End Dialog Manager");
				instance_ = go.AddComponent<EndDialogManager>();

				// The blocker is a collider over the whole 720x1280 layout.
				instance_.mEndDisabler = new GameObject("EndDisabler");
				instance_.mEndDisabler.transform.parent = go.transform;
				instance_.mEndDisabler.AddComponent<BoxCollider>().size = new Vector3(SGConstants.ScreenWidth, SGConstants.ScreenHeight, 1f);
			}
			return instance_;
		}
	}

	/// <summary>
	/// 終了確認ダイアログを表示中か
	/// The dialog destroys itself when the title-back is chosen, so this follows the object.
	/// </summary>
	public static bool IsShow
	{
		get { return instance_ != null && instance_.mCreateDialog != null; }
	}

	public GameObject GetCreateDialog()
	{
		return mCreateDialog;
	}

	/// <summary>
	/// 終了確認ダイアログを表示する
	/// </summary>
	/// <param name="type">タイトルへ戻る／ゲーム終了</param>
	public void Show(DialogEndQuery.TYPE type)
	{
		// A failed load returns null and no dialog is shown.
		GameObject go = Instantiater.Create("DialogEndQuery");
		if (go != null)
		{
			mCreateDialog = go;
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;

			// The back key is answered by DialogEndQuery itself, not through DialogManager.
			go.GetComponent<BaseDialog>().pressBackFlag = false;

			go.GetComponent<DialogEndQuery>().Initalize(type);
		}
	}

	/// <summary>
	/// 終了確認ダイアログを閉じる
	/// The blocker is left as it is: closing after "quit" must not lift it.
	/// </summary>
	public void Clear()
	{
		if (mCreateDialog != null)
		{
			Destroy(mCreateDialog);
		}
		mCreateDialog = null;
	}
}
