/*
 * Shows a pickup image whose id and optional jump link come from the scene packet's opt value, and
 * makes the image open that link when tapped. OnShowScene splits opt, then initialize clears the
 * attach point, starts the texture load and picks the link for the current platform. onLoaded
 * later sizes the collider and adds a button only when a link was found. The jumpURL field carries
 * the parsed link from initialize to onLoaded and OnPickupClick.
 */
using UnityEngine;

public class Pickup : SceneController
{
	/// <summary>
	/// Null when no link applies to this platform; onLoaded then leaves the image as a plain
	/// picture.
	/// </summary>
	string			jumpURL;

	void
	Start()
	{
	}

	void
	Update()
	{
	}

	protected override string GetSoundName()
	{
		return "bgm06_system";
	}

	override public void OnShowScene(RamenPacket packet)
	{
		// Without opt, the id stays 0 and the link stays empty.
		int iPickupID = 0;
		string jURL = string.Empty;
		if (packet.ContainsKey("opt"))
		{
			NetLog.Log.d("Pickup.opt:", packet.GetValue("opt").ToString());
			string str = packet.GetValue("opt").ToString();
			// Only the first underscore splits the value: opt 12_pickup_x; gives id 12 and link
			// text pickup_x;.
			if (str.Contains ("_")) {
				int index = str.IndexOf("_");
				jURL = str.Substring( index + 1 );
				str = str.Substring( 0, index );
			}
			iPickupID = int.Parse(str);
		}

		initialize( iPickupID, jURL );
	}

	override public void OnPushScene(RamenPacket packet)
	{
		// Hidden while another scene is pushed on top, and shown again in OnPopScene.
		this.GetRootGameObject().SetActive(false);
	}

	override public void OnHideScene(RamenPacket packet)
	{
		ClearStatus();
	}

	override public void OnPopScene(RamenPacket packet)
	{
		this.GetRootGameObject().SetActive(true);
	}

	override public void ClearStatus()
	{
	}

	// 初期化
	void initialize( int iPickupID, string iJumpURL )
	{
		NetLog.Log.d("Pickup.initialize >>", iPickupID, iJumpURL );
		GameObject pickup = SGUtils.FindRecursive( gameObject, "Attach_Pickup" );
		SGUtils.DestroyChildren(pickup);
		// The collider stays off until onLoaded sizes it to the loaded image.
		pickup.GetComponent<BoxCollider>().enabled = false;

		TextureLoader.LoadTexture(
			pickup,
			URLs.ResURL + "imagedata/info/pickup"+iPickupID+".png",
			new TextureLoader.OnTextrueLoadedDelegate(onLoaded), 1, true
		);
		// URL取得
		jumpURL = null;
		// Link entries look like pickup_ios_X;, and the URL runs from just after the prefix up to
		// the next semicolon. If either platform prefix is present, only the entry for the current
		// platform is used and other platforms get no link; otherwise a generic pickup_ entry
		// applies. For example, pickup_ios_abc; on iOS gives sIndex = pIndex + 11, the length of
		// pickup_ios_, so jumpURL becomes abc.
		if( iJumpURL != string.Empty ) {
			int pIndex = iJumpURL.IndexOf("pickup_ios_");
			int aIndex = iJumpURL.IndexOf("pickup_android_");
			if( pIndex >= 0 || aIndex >= 0 ) {
				if( Application.platform == RuntimePlatform.IPhonePlayer ) {
					if( pIndex >= 0 ) {
						int sIndex = pIndex + 11;
						int cIndex = iJumpURL.IndexOf(";", pIndex);
						int length = cIndex - sIndex;
						jumpURL = iJumpURL.Substring( sIndex, length);
					}
				}
				else if( Application.platform == RuntimePlatform.Android ){
					if( aIndex >= 0 ) {
						int sIndex = aIndex + 15;
						int cIndex = iJumpURL.IndexOf(";", aIndex);
						int length = cIndex - sIndex;
						jumpURL = iJumpURL.Substring( sIndex, length);
					}
				}
			}
			else {
				int gIndex = iJumpURL.IndexOf("pickup_");
				if( gIndex >= 0 ) {
					int sIndex = gIndex + 7;
					int cIndex = iJumpURL.IndexOf(";", gIndex);
					int length = cIndex - sIndex;
					jumpURL = iJumpURL.Substring( sIndex, length);
				}
			}
		}
		// 一度見えない状態にしておく
		Transition.Hide(0);
	}

	// ロード終了
	public void onLoaded( bool iSuccess, UnityEngine.Object iObject )
	{
		if( iObject is GameObject )
		{
			GameObject loadedObject = iObject as GameObject;
			if (loadedObject != null)
			{
				// The image becomes tappable only when there is a link; SGButton reaches
				// OnPickupClick by name on this scene object, and press scaling is disabled.
				if( jumpURL != null ) {
					// ボタンを取り付ける
					SGButton button = loadedObject.AddComponent<SGButton>();
					button.target = gameObject;
					button.functionName = "OnPickupClick";
					loadedObject.AddComponent<UIDragPanelContents>();
					button.onInitialized = onInitializedButton;
					button.GetComponent<SGButtonScale>().enabled = false;
				}
				// コライダー有効
				loadedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;

				// サイズ決め
				loadedObject.transform.parent.GetComponent<BoxCollider>().size = loadedObject.transform.localScale;
				loadedObject.transform.parent.GetComponent<BoxCollider>().center = new Vector3( 0.0f, -loadedObject.transform.localScale.y * 0.5f, 0.0f );
				UITexture texture = loadedObject.GetComponent<UITexture >();
				texture.pivot = UIWidget.Pivot.Top;
				loadedObject.transform.localPosition = Vector3.zero;
			}
		}
	}

	// ボタン初期化
	void onInitializedButton( SGButton iButton )
	{
		// A pressed scale of one keeps the image still when tapped, and a collider center of -0.5
		// in local units matches the top pivot.
		iButton.GetComponent<UIButtonScale>().pressed = new Vector3( 1.0f, 1.0f, 1.0f );
		iButton.GetComponent<BoxCollider>().center = new Vector3( 0.0f, -0.5f, 0.0f );
		UITexture texture = iButton.GetComponent<UITexture >();
		texture.pivot = UIWidget.Pivot.Top;
		iButton.transform.localPosition = Vector3.zero;
	}

	// ピックアップ画像クリック
	public void OnPickupClick()
	{
		NetLog.Log.d("OnPickupClick...URL:", jumpURL );
		OpenBrowser.Open(jumpURL);
	}

	// 閉じるボタンが押されたらさよなら
	private void OnClickCloseButton()
	{
		RemoveSelf(null);
	}
}
