/*
 * Runs the avatar dressing screen: on show it copies the stored avatar parts into partsList,
 * builds a preview avatar and, once that is ready, asks the server for the hair list. Server
 * answers arrive in APIEventHandler, which either fills a newly made LockerAdapter panel or, after
 * a save, writes partsList back into the stored status and leaves the scene. LockerButton presses
 * switch tabs through selectType, SelectedTab and LoadParts, and swap parts through partsList and
 * master. selectType and selectedTab must be kept in step, because the adapter and
 * GetSelectedItemID read them together.
 */
using UnityEngine;
using System.Collections.Generic;

public class Locker : SceneController, APIBase.IAPIBaseEventHandler
{
	public GameObject unit;
	public GameObject panelPosition;
	public GameObject displayPanelPrefab;
	public GameObject displayPanel;
	public UIDragPanelContents dragPanel;
	public GameObject avatarWindow;
	public GameObject closeButton;
	/// <summary>
	/// Current look, keyed by slot: 10 to 17, 80 and 90. Values come from the stored status or from
	/// URLs.GetAvatarURL, and LockerButton.ChangeAvatar overwrites them.
	/// </summary>
	public Dictionary<string, string> partsList;
	/// <summary>
	/// Set by LockerButton after each swap; true while any checked slot differs from the stored
	/// status. It decides in onChangeAvatar whether a save request is sent, and it is passed to
	/// Main in the pop packet.
	/// </summary>
	public bool isChanged;
	public bool isTutorial;
	public Camera cameraTarget;

	private LockerAdapter adapter;
	/// <summary>
	/// Tab index 1 to 8 in the order hair, brow, eye, nose, mouth, face, tops, bottoms; the same
	/// number, as a string, is the category that LoadParts sends.
	/// </summary>
	public int selectType = 1;
	private LockerButton selectedItem;
	/// <summary>
	/// partsList key of the open tab: tab 1 maps to "10", tabs 2 to 6 map to "13" to "17", tab 7
	/// maps to "80" and tab 8 maps to "90".
	/// </summary>
	private string selectedTab;
	private List<string> parts = new List<string>();

	private RamenPacket packet = new RamenPacket(string.Empty);

	public Avatar master { get; private set; }
	public bool isChanging { get; set; }

	protected override string GetSoundName()
	{
		return "bgm06_system";
	}

	public override void OnShowScene(RamenPacket packet)
	{
		// Tutorial mode hides the close button and raises this camera's depth to 95 so it draws
		// over lower-depth cameras; TutorialEnd restores both.
		if (packet.ContainsKey("is_tutorial")) {
			isTutorial = true;
			closeButton.SetActive(false);
			cameraTarget.depth = 95f;
		}
		isChanging = false;
		isChanged = false;
		CreateLaborPanel();

		// ButtonReset dims the tab button of the selectType left over from the last visit, so it
		// has to run before selectType is set back to 1 and hair is lit.
		ButtonReset();
		GameObject.Find("ButtonHair").GetComponent<UISprite>().spriteName = "locker_btn_kami1";
		GameObject.Find("ButtonHair").GetComponent<UISprite>().MakePixelPerfect();
		selectType = 1;
		selectedTab = "10";
		CreateAvatar();
	}

	public override void OnHideScene(RamenPacket packet)
	{
		ClearStatus();
	}

	public override void ClearStatus()
	{
		// Removes the preview clip when leaving; does nothing if the preview was never built.
		if (this.master != null && this.master.AvatarClip != null) {
			this.master.AvatarClip.Remove(true, true);
		}
	}

	public void CreateLaborPanel()
	{
		// Each call swaps in a new prefab instance, so the parts answer appends to a new adapter
		// rather than to one still holding the previous tab's items.
		if (this.displayPanel != null) {
			GameObject.Destroy(this.displayPanel);
		}
		this.displayPanel = GameObject.Instantiate(this.displayPanelPrefab) as GameObject;
		this.displayPanel.transform.parent = this.panelPosition.transform;
		this.displayPanel.transform.localScale = Vector3.one;
		this.displayPanel.transform.localPosition = new Vector3(0, 0, 0);
		dragPanel.draggablePanel = this.displayPanel.GetComponent<UIDraggablePanel>();
		this.adapter = displayPanel.GetComponent<LockerAdapter>();
		this.adapter.main = this;
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APIAvatarUserAvatarParts) {
			if (iSuccess) {
				// Each returned ID is looked up in master data under category "7" and appended in
				// server order; ReloadItems then redraws the grid.
				APIAvatarUserAvatarParts.PartsItem[] items = APIAvatarUserAvatarParts.PartsItems;
				for (int i = 0, l = APIAvatarUserAvatarParts.ItemCount; i < l; ++i) {
					string itemID = items[i].ItemId;
					ItemAvatar item = StatusAccessor.Status.Master.GetItem<ItemAvatar>("7", itemID);
					adapter.items.Add(item);
				}
				adapter.ReloadItems();
			}
			// Both overlays are hidden whether or not the request succeeded, so a failed load does
			// not leave the screen blocked.
			Transition.Hide();
			Disabler.Hide();
		}
		if (iSender is APIAvatarUserAvatarEntry) {
			// On failure nothing else changes here, and partsList keeps the unsaved look.
			Disabler.Hide();
			if (iSuccess) {
				// parts is rebuilt first so that the mission report below reads the saved look.
				ListUpdate();
				// All ten slots are written back, including 11 and 12, which hair swaps set
				// together with 10.
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("10", partsList["10"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("11", partsList["11"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("12", partsList["12"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("13", partsList["13"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("14", partsList["14"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("15", partsList["15"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("16", partsList["16"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("17", partsList["17"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("80", partsList["80"]);
				StatusAccessor.Status.MyStatus.ChangeAvatarParts("90", partsList["90"]);

				if (this.master != null) {
					this.master.StopAll(this.master.AvatarClip);
				}

				// Outside the tutorial the scene stack is popped to Main with isChanged, and each
				// part URL is turned into an avatar ID for Mission.
				if (!isTutorial) {
					packet.SetValue("is_change_avatar", isChanged);
					packet.SetValue("key_push_scene_name", "Main");

					Loader.Instance.PopAll(packet);

					string[] convArr = new string[parts.Count];
					for (int i = 0, l = parts.Count; i < l; i++) {
						convArr[i] = URLs.GetAvatarID(parts[i]);
					}
					Mission.Instance.ChangedAvatarParts(convArr);
				} else {
					// MissionCheckerに渡さないようにする
					if (isTutorial) {
						TutorialEnd();
					}

					// skip + send
					this.RemoveSelf(new RamenPacket(string.Empty));
				}
			}
		}
	}

	public void SelectedItem(LockerButton iButton)
	{
		NetLog.Log.d("Locker.isChangeing->false");
		// 選択中のアイテム枠の表示を消す
		if (this.selectedItem != null) {
			this.selectedItem.SelectedItem(false);
		}
		// The adapter also calls this for the cell whose URL matches the current part, so only one
		// cell keeps the frame.
		this.selectedItem = iButton;
		this.selectedItem.SelectedItem(true);
	}

	public void SelectedTab(string iTabID) {
		this.selectedTab = iTabID;
	}

	public string GetSelectedItemID() {
		// Throws KeyNotFoundException if selectedTab is not one of the ten partsList keys.
		return this.partsList[this.selectedTab];
	}

	/// <summary>
	/// Copies the stored look into partsList and builds the preview from it. The Disabler shown
	/// here is hidden once the first parts list that OnReady asks for is answered, or when the build
	/// fails.
	/// </summary>
	private void CreateAvatar() {
		Disabler.Show(true, true);
		partsList = new Dictionary<string, string>();
		partsList.Add("10", StatusAccessor.Status.MyStatus.GetAvatarParts("10"));
		partsList.Add("11", StatusAccessor.Status.MyStatus.GetAvatarParts("11"));
		partsList.Add("12", StatusAccessor.Status.MyStatus.GetAvatarParts("12"));
		partsList.Add("13", StatusAccessor.Status.MyStatus.GetAvatarParts("13"));
		partsList.Add("14", StatusAccessor.Status.MyStatus.GetAvatarParts("14"));
		partsList.Add("15", StatusAccessor.Status.MyStatus.GetAvatarParts("15"));
		partsList.Add("16", StatusAccessor.Status.MyStatus.GetAvatarParts("16"));
		partsList.Add("17", StatusAccessor.Status.MyStatus.GetAvatarParts("17"));
		partsList.Add("80", StatusAccessor.Status.MyStatus.GetAvatarParts("80"));
		partsList.Add("90", StatusAccessor.Status.MyStatus.GetAvatarParts("90"));
		ListUpdate();

		Root root = avatarWindow.GetComponent<Root>();
	  root.Sorting = true;
    // parts was just filled by ListUpdate; the builder receives that list and calls OnReady when
    // it is done.
    master = AvatarBuilder.GetMasterAvatar(root, parts, OnReady);
	}

	private void onChangeAvatar()
	{
		// 着替えていた場合のみ通知
		if (this.isChanged) {
	  	// The request sends the IDs the preview reports; on success APIEventHandler then copies
	  	// partsList into the status.
	  	var parts = master.GetPartsIDs();
    	APIAvatarUserAvatarEntry.Exec(this, parts.ToArray());
    	Disabler.Show(true, true);
		} else {
			// tutorialではparts情報が変更されなかったので通知処理はなし
			if (isTutorial) {
				TutorialEnd();
			}
			// skip + send
			this.RemoveSelf(new RamenPacket(string.Empty));
		}
	}

	private void TutorialEnd()
	{
		isTutorial = false;
		closeButton.SetActive(true);
		cameraTarget.depth = 0f;
	}

	private void ListUpdate()
	{
		// Builds a new list on each call, in a fixed slot order; a missing partsList key throws.
		parts = new List<string>()
		{
		  partsList["10"],
		  partsList["11"],
		  partsList["12"],
		  partsList["13"],
		  partsList["14"],
		  partsList["15"],
		  partsList["16"],
		  partsList["17"],
		  partsList["80"],
		  partsList["90"],
		};
	}

	/// <summary>
	/// On success, the preview is posed facing front at 1.7 scale and the hair list ("1") is
	/// requested, matching the hair tab chosen in OnShowScene. On failure no request is made and
	/// the transition and the Disabler are lifted, so the screen can be left.
	/// </summary>
	public void OnReady(Avatar iAvatar, bool iSuccess)
	{
		if (iSuccess) {
			iAvatar.SetActDir("STAND", "F");
			iAvatar.SetFace("R");
			iAvatar.Scale = 1.7f;
			iAvatar.StopAll(iAvatar.AvatarClip);
			iAvatar.AvatarClip.OnEnterFrame = OnEnterFrame;
			APIAvatarUserAvatarParts.Exec(this, "1", 0, 0);
		} else {
			Transition.Hide();
			Disabler.Hide();
		}
	}

	private void OnEnterFrame(Sprite sprite)
	{
		if (sprite != null) {
			// Priority starts at 0 for each sprite and is passed by reference, so SetPriority can
			// write a value back.
			int draw_priority = 0;
			sprite.Flip();
			sprite.SetPriority(ref draw_priority);
		}
	}

	// 選択されたタブに対応したパーツの読み込みをサーバーに要求
	public void LoadParts(string index)
	{
		// Disabler stays up until APIEventHandler receives the answer; index is the tab number,
		// for example "3" for eyes.
		Disabler.Show(true, true);
		CreateLaborPanel();
		APIAvatarUserAvatarParts.Exec(this, index, 0, 0);
	}

	public void OnSpin(object value)
	{
		// Each press moves to the next of four poses: F/R, then O/L, then O/R, then F/L, then back
		// to F/R. Any other direction or face is left as it is.
		string face = master.GetFace();
		string dir = master.CurrentDir;
		if (dir == "F") {
			if (face == "R") {
				master.SetDir("O");
				master.SetFace("L");
			} else if (face == "L") {
				master.SetFace("R");
			}
		} else if (dir == "O") {
			if (face == "L") {
				master.SetFace("R");
			} else if (face == "R") {
				master.SetDir("F");
				master.SetFace("L");
			}
		}
		master.StopAll(master.AvatarClip);
	}

	public void OnClose(object value)
	{
		// close
		this.RemoveSelf(new RamenPacket(string.Empty));
	}

	public void ButtonReset()
	{
		// Only the button of the current selectType is set back to its unlit sprite (the name
		// ending in 0).
		switch (this.selectType) {
			case 1:
				GameObject.Find("ButtonHair").GetComponent<UISprite>().spriteName = "locker_btn_kami0";
				GameObject.Find("ButtonHair").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 2:
				GameObject.Find("ButtonBrow").GetComponent<UISprite>().spriteName = "locker_btn_mayu0";
				GameObject.Find("ButtonBrow").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 3:
				GameObject.Find("ButtonEye").GetComponent<UISprite>().spriteName = "locker_btn_me0";
				GameObject.Find("ButtonEye").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 4:
				GameObject.Find("ButtonNose").GetComponent<UISprite>().spriteName = "locker_btn_hana0";
				GameObject.Find("ButtonNose").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 5:
				GameObject.Find("ButtonMouth").GetComponent<UISprite>().spriteName = "locker_btn_kuti0";
				GameObject.Find("ButtonMouth").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 6:
				GameObject.Find("ButtonFace").GetComponent<UISprite>().spriteName = "locker_btn_kaota0";
				GameObject.Find("ButtonFace").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 7:
				GameObject.Find("ButtonTops").GetComponent<UISprite>().spriteName = "locker_btn_tops0";
				GameObject.Find("ButtonTops").GetComponent<UISprite>().MakePixelPerfect();
				break;
			case 8:
				GameObject.Find("ButtonBottoms").GetComponent<UISprite>().spriteName = "locker_btnbottoms0";
				GameObject.Find("ButtonBottoms").GetComponent<UISprite>().MakePixelPerfect();
				break;
		}
	}

	public override void PressBack()
	{
		// Backキー無効
		if (Disabler.isShown) {
			return;
		}

		// Outside the tutorial, Back leaves without a save request; in the tutorial it goes
		// through onChangeAvatar, which saves only if isChanged is true.
		if (isTutorial) {
			// close
			onChangeAvatar();
		} else {
			// skip + send
			this.RemoveSelf(new RamenPacket(string.Empty));
		}
	}

	public override void PresentBoxReceived()
	{
		// Reloads the open tab's list; for example, selectType 7 requests category "7".
		LoadParts(this.selectType.ToString());
	}
}
