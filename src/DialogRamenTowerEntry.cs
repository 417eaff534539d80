/*
 * Lets the player pick one of three matching policies through a radio-style group of check
 * sprites, loads a banner image, and on confirm sends the chosen policy to the server. Input is
 * blocked with Disabler until the API callback arrives, which then closes the dialog and switches
 * to the "RamenTower" scene.
 */
using UnityEngine;

public class DialogRamenTowerEntry : BaseDialog, APIBase.IAPIBaseEventHandler
{
	public GameObject banner;
	public UISprite check1;
	public UISprite check2;
	public UISprite check3;

	/// <summary>
	/// Holds 1, 2 or 3 and is set only by the OnPress methods; Initialize replaces this initial 1
	/// with 2.
	/// </summary>
	private int policy = 1;

	public DialogRamenTowerEntry()
	{

	}

	public void Initialize()
	{
		// Selecting option 2 first makes policy and all three check sprites agree before the
		// player touches anything.
		OnPress2();

		// バナーロード
		TextureLoader.LoadTexture(banner, URLs.ResURL + "imagedata/ramentower/img/tower_clear_img.png", new TextureLoader.OnTextrueLoadedDelegate(onLoaded), 1, true);
	}

	/// <summary>
	/// Sizes the parent's BoxCollider to the loaded texture's scale and shifts it down by half its
	/// height, so that with a Top pivot at local zero the touch area covers the image. For example,
	/// scale (400,200,1) gives center (0,-100,0).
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
		APITowerSetMatchingPolicy.Exec(this, policy);
		Disabler.Show();
	}

	private void OnClickCloseButton()
	{
		DialogManager.Instance.Hide(this);
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		// iSuccess is not consulted, so the dialog closes and the scene changes on either outcome.
		if (iSender is APITowerSetMatchingPolicy)
		{
			Disabler.Hide();
			DialogManager.Instance.Hide(this);
			Loader.Instance.PopAndPush("RamenTower", new RamenPacket());
		}
	}

	/// <summary>
	/// Each OnPress stores its policy and shows "to_radio_btn1" only on its own check.
	/// </summary>
	public void OnPress1()
	{
		policy = 1;
		check1.spriteName = "to_radio_btn1";
		check2.spriteName = "to_radio_btn0";
		check3.spriteName = "to_radio_btn0";
	}

	public void OnPress2()
	{
		policy = 2;
		check1.spriteName = "to_radio_btn0";
		check2.spriteName = "to_radio_btn1";
		check3.spriteName = "to_radio_btn0";
	}

	public void OnPress3()
	{
		policy = 3;
		check1.spriteName = "to_radio_btn0";
		check2.spriteName = "to_radio_btn0";
		check3.spriteName = "to_radio_btn1";
	}
}
