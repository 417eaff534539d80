/*
 * Tints a GameObject and its whole child hierarchy plain white when enabled or grey when disabled,
 * writing the same color into any UIWidget, Renderer material and Light found on each object.
 * UpdateColor walks the tree depth-first and hands each node to SetColor, and UpdateSGButtonColor
 * feeds it a button's isEnabled flag.
 */
using UnityEngine;

/// <summary>
/// ボタンのON/OFF表示の色味調整 for SGButton
/// not_isEnabled指定で色味解除
/// </summary>
public class ColoringUtil
{
	/// <summary>
	/// 通常色
	/// </summary>
	public static Color NewDefColor() {
		return new Color( 1f, 1f, 1f, 1f );
	}
	/// <summary>
	/// isEnabled==FALSE表示に沿う色
	/// 0.501960814f, 0.501960814f, 0.501960814f, 1.000000000f, 
	/// </summary>
	public static Color NewDisableColor() {
		return new Color( 0.501960814f, 0.501960814f, 0.501960814f, 1.000000000f );
	}
	/// <summary>
	/// 再帰的にColor更新
	/// </summary>
	/// <param name="go">対象のGameObject</param>
	/// <param name="shouldBeEnabled">If set to <c>true</c> should be enabled.</param>
	public static void UpdateColor( GameObject go, bool shouldBeEnabled, string[] exception = null ) {
			// A name in exception only skips coloring that object itself; its children are still
			// visited below and get recolored unless they are listed too.
			if ( exception != null ) {
				bool en = true;
				for ( int i = 0; i < exception.Length; i++ ) {
					if ( go.name == exception[i] ) {
						en = false;
					}
			    }
				if ( en ) {
					Color c = ( !shouldBeEnabled ) ? NewDisableColor() : NewDefColor();
					SetColor( go, c );
				}
			}
			else {
				Color c = ( !shouldBeEnabled ) ? NewDisableColor() : NewDefColor();
				SetColor( go, c );
			}
		Transform trans = go.transform;
		for ( var i = 0; i < trans.childCount; i++ ) {
			UpdateColor( trans.GetChild( i ).gameObject, shouldBeEnabled, exception );
		}
    }
	
	public static void UpdateSGButtonColor( SGButton btn ) {
		if ( btn == null ) {
			return;
		}
		UpdateColor( btn.gameObject, btn.isEnabled );
	}
	
	/// <summary>
	/// 渡されたGameObjectの色味を引数に合わせる
	/// UIWidget
	/// Renderer
	/// Light
	/// </summary>
	private static void SetColor( GameObject go, Color c ) {

		UIWidget widget = null;
		Renderer rend = null;
		Material mat = null;
		Light lig = null;

		widget = go.GetComponent<UIWidget>();
		rend = go.renderer;
		if ( rend != null ) {
			// Reading rend.material gives this renderer its own material instance in Unity, so the
			// tint does not spread to other objects sharing that material asset.
			mat = rend.material;
		}
		lig = go.light;

		if ( widget != null ) {
			widget.color = c;
		}
		if ( mat != null ) {
			mat.color = c;
		}
		if ( lig != null ) {
			lig.color = c;
			lig.enabled = ( c.r + c.g + c.b > 0.01f );//アルファは機能しない。ON/OFFのためにほぼ黒の時は無効にしている。
		}
	}
}
