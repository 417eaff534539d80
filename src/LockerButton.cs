/*
 * Drives both the tab buttons and the item cells of the locker. A tab press, ignored when that tab
 * is already open, dims the old tab, lights its own, then sets selectType and selectedTab on
 * Locker and reloads the list. An item cell records where the press began; on a short release it
 * swaps the matching parts on the preview and in partsList, then recomputes Locker.isChanged from
 * the stored status. Initialize has to run before a cell's frame and icon can be shown.
 */
using UnityEngine;

public class LockerButton : MonoBehaviour
{
	public Locker main;
	public enum ButtonType {HAIR, BROW, EYE, NOSE, MOUTH, FACE, TOPS, BOTTOMS, ITEM};
	public ButtonType buttonType;
	public string itemId;
  public int spriteId = -1;
	private Vector3 mouseStart;
	private string avatarType;
	private GameObject emptySprite;
	public GameObject selectedFrame;
	public GameObject selectedIcon;

	// Use this for initialization
	private void Start()
	{
		// The Locker is found by a fixed scene path; GameObject.Find returns null if any name on
		// that path changes.
		main = GameObject.Find("Locker/UI Root (2D)/Camera/Anchor/Panel/Main").GetComponent<Locker>();
	}

	public void Initialize(string iItemID, string iURL, string iItemName)
	{
		itemId = iItemID;
		// Name, frame and icon are looked up among the parent's descendants, because the button
		// sits on the cell's Window child.
		SGUtils.FindRecursive(gameObject.transform.parent.gameObject, "Name").GetComponent<UILabel>().text = iItemName;
		selectedFrame = SGUtils.FindRecursive(gameObject.transform.parent.gameObject, "SelectedFrame");
		selectedIcon = SGUtils.FindRecursive(gameObject.transform.parent.gameObject, "SelectedIcon");
		TextureLoader.LoadTexture(this, iURL);
	}

	public void SelectedItem(bool iIsSelected) {
		// Only selectedFrame is tested; Initialize sets selectedFrame and selectedIcon from the
		// same cell.
		if (selectedFrame != null) {
			selectedFrame.SetActive(iIsSelected);
			selectedIcon.SetActive(iIsSelected);
		}
	}

	private void OnPress(bool b)
	{
		if (b) {
			// 当たり判定開始位置を保存
			if (this.buttonType == ButtonType.HAIR) {
				if (main.selectType != 1) { // 2回以上は除外
					SoundManager.PlaySE("se28");
					// ButtonReset reads the current selectType, so it must run before selectType
					// is changed below.
					ButtonReset();
					GameObject.Find("ButtonHair").GetComponent<UISprite>().spriteName = "locker_btn_kami1";
					GameObject.Find("ButtonHair").GetComponent<UISprite>().MakePixelPerfect();
					main.selectType = 1;
					// Hair opens slot "10"; the other tabs use "13" to "17", "80" and "90", and
					// LoadParts gets the tab number.
					main.SelectedTab("10");
					main.LoadParts("1");
				}
			} else if (this.buttonType == ButtonType.BROW) {
				if(main.selectType != 2) { // 2回以上は除外
					SoundManager.PlaySE("se28");
					ButtonReset();
					GameObject.Find("ButtonBrow").GetComponent<UISprite>().spriteName = "locker_btn_mayu1";
					GameObject.Find("ButtonBrow").GetComponent<UISprite>().MakePixelPerfect();
					main.selectType = 2;
					main.SelectedTab("13");
					main.LoadParts("2");
				}
			} else if (this.buttonType == ButtonType.EYE) {
				if (main.selectType != 3) { // 2回以上は除外
					SoundManager.PlaySE("se28");
					ButtonReset();
					GameObject.Find("ButtonEye").GetComponent<UISprite>().spriteName = "locker_btn_me1";
					GameObject.Find("ButtonEye").GetComponent<UISprite>().MakePixelPerfect();
					main.selectType = 3;
					main.SelectedTab("14");
					main.LoadParts("3");
				}
			} else if (this.buttonType == ButtonType.NOSE) {
				if (main.selectType != 4) { // 2回以上は除外
					SoundManager.PlaySE("se28");
					ButtonReset();
					GameObject.Find("ButtonNose").GetComponent<UISprite>().spriteName = "locker_btn_hana1";
					GameObject.Find("ButtonNose").GetComponent<UISprite>().MakePixelPerfect();
					main.selectType = 4;
					main.SelectedTab("15");
					main.LoadParts("4");
				}
			} else if (this.buttonType == ButtonType.MOUTH) {
				if (main.selectType != 5) { // 2回以上は除外
					SoundManager.PlaySE("se28");
					ButtonReset();
					GameObject.Find("ButtonMouth").GetComponent<UISprite>().spriteName = "locker_btn_kuti1";
					GameObject.Find("ButtonMouth").GetComponent<UISprite>().MakePixelPerfect();
					main.selectType = 5;
					main.SelectedTab("16");
					main.LoadParts("5");
				}
			} else if (this.buttonType == ButtonType.FACE) {
				if (main.selectType != 6) { // 2回以上は除外
					SoundManager.PlaySE("se28");
					ButtonReset();
					GameObject.Find("ButtonFace").GetComponent<UISprite>().spriteName = "locker_btn_kaota1";
					GameObject.Find("ButtonFace").GetComponent<UISprite>().MakePixelPerfect();
					main.selectType = 6;
					main.SelectedTab("17");
					main.LoadParts("6");
				}
			} else if (this.buttonType == ButtonType.TOPS) {
				if (main.selectType != 7) { // 2回以上は除外
					SoundManager.PlaySE("se28");
					ButtonReset();
					GameObject.Find("ButtonTops").GetComponent<UISprite>().spriteName = "locker_btn_tops1";
					GameObject.Find("ButtonTops").GetComponent<UISprite>().MakePixelPerfect();
					main.selectType = 7;
					main.SelectedTab("80");
					main.LoadParts("7");
				}
			} else if (this.buttonType == ButtonType.BOTTOMS) {
				if(main.selectType != 8) { // 2回以上は除外 
					SoundManager.PlaySE("se28");
					ButtonReset();
					GameObject.Find("ButtonBottoms").GetComponent<UISprite>().spriteName = "locker_btnbottoms1";
					GameObject.Find("ButtonBottoms").GetComponent<UISprite>().MakePixelPerfect();
					main.selectType = 8;
					main.SelectedTab("90");
					main.LoadParts("8");
				}
			} else if (this.buttonType == ButtonType.ITEM) {
				mouseStart = Input.mousePosition;
			}
		} else {
			// 当たり判定開始位置と終了位置を比較
			if (this.buttonType == ButtonType.ITEM) {
				// A release counts as a tap only if it is strictly within 20 units of the press on
				// both axes: from (100,200), a release at (119,185) passes, and one at (100,180)
				// does not.
				if (mouseStart.y - 20 < Input.mousePosition.y) { // min Y size overflow.
					if (mouseStart.y + 20 > Input.mousePosition.y) { // max Y size overflow.
						if (mouseStart.x - 20 < Input.mousePosition.x) { // min X size overflow.
							if (mouseStart.x + 20 > Input.mousePosition.x) { // max X size overflow.
								SoundManager.PlaySE("se1");
					      // The sound plays on any tap, but the swap runs only when exactly one
					      // touch is active.
					      if (Input.touchCount == 1) {
          					ChangeAvatar();
					      }
							}
						}
					}
				}
			}
		}
	}

	private void ChangeAvatar()
	{
		NetLog.Log.d("Locker.ChangeAvatar:", main.isChanging);
		if (main.isChanging) {
			return;
		}
		main.isChanging = true;

		// 選択部位のパーツを置き換える
		if (main.selectType == 1) {
			// 現在選択している部位と選択したアイテムが同じ時は処理を無視する
			string tempList10 = main.partsList["10"];
			// One hair item fills three slots, 12, 10 and 11, but only slot 10 is checked for
			// sameness.
			string url10 = URLs.GetAvatarURL(this.itemId, 7, "10");
			// If this item is already on slot 10, nothing is replaced, but isChanged is still
			// recomputed below.
			if(tempList10 != url10) {
				// Preview parts are swapped in the order 12, 10, 11.
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "12"));
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "10"));
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "11"));
				main.partsList["10"] = url10;
				main.partsList["11"] = URLs.GetAvatarURL(this.itemId, 7, "11");
				main.partsList["12"] = URLs.GetAvatarURL(this.itemId, 7, "12");
				main.SelectedItem(this);
			}

		} else if (main.selectType == 2) {
			string tempList13 = main.partsList["13"];
			string url13 = URLs.GetAvatarURL(this.itemId, 7, "13");
			// Each single-slot tab follows the same steps: swap the preview part, store the URL,
			// move the selected frame.
			if (tempList13 != url13) {
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "13"));
				main.partsList["13"] = url13;
				main.SelectedItem(this);
			}

		} else if (main.selectType == 3) {
			string tempList14 = main.partsList["14"];
			string url14 = URLs.GetAvatarURL(this.itemId, 7, "14");
			if (tempList14 != url14) {
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "14"));
				main.partsList["14"] = url14;
				main.SelectedItem(this);
			}

		} else if (main.selectType == 4) {
			string tempList15 = main.partsList["15"];
			string url15 = URLs.GetAvatarURL(this.itemId, 7, "15");
			if (tempList15 != url15) {
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "15"));
				main.partsList["15"] = url15;
				main.SelectedItem(this);
			}

		} else if (main.selectType == 5) {
			string tempList16 = main.partsList["16"];
			string url16 = URLs.GetAvatarURL(this.itemId, 7, "16");
			if (tempList16 != url16) {
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "16"));
				main.partsList["16"] = url16;
				main.SelectedItem(this);
			}

		} else if (main.selectType == 6) {
			string tempList17 = main.partsList["17"];
			string url17 = URLs.GetAvatarURL(this.itemId, 7, "17");
			if (tempList17 != url17) {
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "17"));
				main.partsList["17"] = url17;
				main.SelectedItem(this);
			}

		} else if (main.selectType == 7) {
			string tempList80 = main.partsList["80"];
			string url80 = URLs.GetAvatarURL(this.itemId, 7, "80");
			if (tempList80 != url80) {
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "80"));
				main.partsList["80"] = url80;
				main.SelectedItem(this);
			}

		} else if(main.selectType == 8) {
			string tempList90 = main.partsList["90"];
			string url90 = URLs.GetAvatarURL(this.itemId, 7, "90");
			if (tempList90 != url90) {
				main.master.Change(URLs.GetAvatarURL(this.itemId, 7, "90"));
				main.partsList["90"] = url90;
				main.SelectedItem(this);
			}
		}
		// isChanged reflects every checked slot against the stored status, so it goes back to
		// false only when all of them match it again.
		main.isChanged = AnyPartChanged();
		main.isChanging = false;
	}

	private bool AnyPartChanged()
	{
		// Slots 11 and 12 are not listed, because they only change together with hair, which is
		// checked through 10. The first mismatch returns true, for example a new slot 14 while
		// every other slot is unchanged.
		string[] keys = {"10", "13", "14", "15", "16", "17", "80", "90"};
		foreach (string key in keys) {
			if (StatusAccessor.Status.MyStatus.GetAvatarParts(key) != main.partsList[key]) {
				return true;
			}
		}
		return false;
	}

	private void ButtonReset()
	{
		// Delegates so that opening the screen and switching tabs use the same dimming rule.
		main.ButtonReset();
	}
}
