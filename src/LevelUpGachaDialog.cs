using UnityEngine;

/// <summary>
/// レベルアップ時に店主体力ガチャを案内するダイアログクラス
/// The server turns it off with "fs_no_lvup_gacha".
/// </summary>
public class LevelUpGachaDialog : BaseDialog
{
	/// <summary>
	/// ダイアログを表示する
	/// </summary>
	/// <returns>生成したゲームオブジェクト</returns>
	public static GameObject Show()
	{
		if (StatusAccessor.Status.ServerStatus.GetBool(ServerStatus.PARAM_FS_NO_LVUP_GACHA, false))
		{
			return null;
		}

		// A failed load returns null and no dialog is shown. It queues behind the level-up dialog.
		GameObject dlg = Instantiater.Create("LevelUpGachaDialog");
		if (dlg != null)
		{
			DialogManager.Instance.Show(null, dlg);
		}
		return dlg;
	}

	/// <summary>
	/// 閉じるボタン押下
	/// </summary>
	public void OnCloseClick()
	{
		DialogManager.Instance.Hide(this, null);
	}

	/// <summary>
	/// ガチャボタン押下
	/// </summary>
	public void OnGachaClick()
	{
		DialogManager.Instance.Hide(this, null);
		// The dialog is closed before the gacha scene is pushed.
		Loader.Instance.PushScene(Loader.SceneGacha, new RamenPacket(string.Empty));
	}
}
