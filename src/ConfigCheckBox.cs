/*
 * A two-state toggle that shows its flag by changing the sprite name on its own UISprite: isPush
 * boxes use a sprite pair based on their starting sprite, and the others use the set_btn_base
 * pair.
 */
using UnityEngine;

public class ConfigCheckBox : MonoBehaviour
{
	private bool _flag = false;
	private UISprite targetSprite;
	public bool isPush = false;
	public string isPushBase = string.Empty;

	private void Start() {
		this.targetSprite = base.gameObject.GetComponent<UISprite>();
		// Drops the last character of the starting sprite name, so "xyz0" gives the base "xyz",
		// and SetFlag adds "1" or "0" to it.
		this.isPushBase = targetSprite.spriteName.Substring(0, targetSprite.spriteName.Length - 1);
	}

	private void Update()
	{
	}

	public void SetFlag(bool iFlag) {
		this._flag = iFlag;

		// Before Start runs, the flag is stored but the sprite does not change.
		if (this.targetSprite != null) {
			if (isPush == true) {
				if (this._flag == true) {
					this.targetSprite.spriteName = isPushBase + "1";
				}
				else {
					this.targetSprite.spriteName = isPushBase + "0";
				}
			}
			else {
				if (this._flag == true) {
					this.targetSprite.spriteName = "set_btn_base1";
				}
				else {
					this.targetSprite.spriteName = "set_btn_base0";
				}
			}
		}
	}

	public bool GetFlag() {
		return this._flag;
	}
}
