/*
 * Opens the same banner dialog with no policy choice: OnRamenTower closes it and switches straight
 * to the "RamenTower" scene with no server call.
 */
using UnityEngine;

public class DialogRamenTowerEntryOld : BaseDialog
{
	public GameObject banner;

	public DialogRamenTowerEntryOld()
	{

	}

	public void Initialize()
	{
		// バナーロード
		TextureLoader.LoadTexture(banner, URLs.ResURL + "imagedata/ramentower/img/tower_clear_img.png", new TextureLoader.OnTextrueLoadedDelegate(onLoaded), 1, true);
	}

	/// <summary>
	/// Fits the parent's collider to the loaded image, with the centre moved down by half the
	/// height to match the Top pivot. Does nothing unless iObject is a GameObject.
	/// </summary>
	public void onLoaded(bool iSuccess, Object iObject)
	{
		if (iObject is GameObject)
		{
			GameObject obj = iObject as GameObject;
			if (obj != null)
			{
				// BoxColliderのサイズを調整
				obj.transform.parent.GetComponent<BoxCollider>().size = obj.transform.localScale;
				obj.transform.parent.GetComponent<BoxCollider>().center = new Vector3(0, -obj.transform.localScale.y * 0.5f, 0);

				// 上端基準に変換
				UITexture texture = obj.GetComponent<UITexture>();
				texture.pivot = UIWidget.Pivot.Top;
				obj.transform.localPosition = Vector3.zero;
			}
		}
	}

	public void OnRamenTower()
	{
		DialogManager.Instance.Hide(this);
		Loader.Instance.PopAndPush("RamenTower", new RamenPacket());
	}

	private void OnClickCloseButton()
	{
		DialogManager.Instance.Hide(this);
	}
}
