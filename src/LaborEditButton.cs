/*
 * Handles drag and drop of workers on the labor edit screen; each instance is either a LABOR
 * button in the worker list or a WORKLABOR workplace slot. Pressing a list button starts a drag
 * with a thumbnail on main.dragPanel. Dragging raycasts for an object whose name contains "Slot",
 * and releasing over it places the worker through WorkerAdd. A release close to the press point
 * also opens a DialogBeitInfo detail dialog. Pressing an occupied slot drags the slot itself, and
 * releasing over "BackLabor" calls WorkerRemove. Shared state lives on the LaborEdit `main`:
 * isDrag as a one-drag lock, idList per slot, workerIdList and workerCount.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class LaborEditButton : BasicItemUtils, APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// This is found by a fixed scene path in Awake, and every handler below reads or writes its
	/// drag and worker state.
	/// </summary>
	private LaborEdit main;
	//===================================================================
	// @Params
	//===================================================================
	public enum ButtonType
	{
		LABOR,
		WORKLABOR,
	}							// ボタンのタイプ
	/// <summary>
	/// Chooses which branch of OnPress, OnDrag and OnApplicationPause runs for this instance.
	/// </summary>
	public ButtonType buttonType;
	public string itemId;		// アイテムのId
	/// <summary>
	/// On a slot button this is its index into main.idList. On a list button, LaborDragMove
	/// overwrites it with the number parsed from the hovered slot's name.
	/// </summary>
	public int slotId;			// 作業員のスロット番号
	public bool workingFlg;		// 作業中かどうかのフラグ
	public GameObject workingIcon;		// 働いているアイコン
	public GameObject selectedFrame;
	private ItemLabor item;				// アイテム情報
	/// <summary>
	/// Holds the mouse screen position for LABOR presses but the local position for WORKLABOR
	/// presses, which is restored on release.
	/// </summary>
	private Vector3 startPosition;
	public Transform startTransform;
	private GameObject targetSlot;		// ドラッグ対象
	/// <summary>
	/// Set only on the instance that started the current press, so release and drag logic run only
	/// there.
	/// </summary>
	private bool isButton;				// ボタンが押されたかのフラグ
	//===================================================================
	// @Params(初期化前の引き渡しパラメータ)
	//===================================================================
	public int spriteId = -1;	// Spriteの指定番号

	//===================================================================
	// @Method
	//===================================================================
	/** 初期化前プロシージャ */
	public void Awake()
	{
		main = GameObject.Find("LaborEdit/UI Root (2D)/Camera/Anchor/Panel/Main").GetComponent<LaborEdit>();

		// 労働者一覧のボタンがactiveを切る
		if (buttonType == ButtonType.LABOR)
		{
			// LABOR buttons expect sibling objects named WorkingIcon and SelectedFrame under their
			// parent; both start hidden.
			workingIcon = transform.parent.FindChild("WorkingIcon").gameObject;
			workingIcon.SetActive(false);

			selectedFrame = transform.parent.FindChild("SelectedFrame").gameObject;
			selectedFrame.SetActive(false);
		}
	}

	override public void Init()
	{
	}

	/** アイテム情報をセットする */
	private void ItemSet(string iItemId)
	{
		// Loads the master entry for this id into item, which the detail dialog reads.
		item = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", iItemId);
	}

	/** APIイベントハンドラ */
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
	}

	/** マウスプレスが押されたり離されたりしたときに呼ばれる */
	private void OnPress(bool b)
	{
		// ダイアログが表示されている場合処理を行わない
		if (!DialogManager.Instance.Exists("DialogBeitInfo"))
		{
			if (b)
			{
				// The main.isDrag check lets only one button own a drag at a time; it is cleared
				// on release.
				if (buttonType == ButtonType.LABOR && !main.isDrag)
				{
					isButton = true;
					main.isDrag = true;

					// Copies the material of the first child's texture onto the drag thumbnail so
					// the dragged image matches the button.
					UITexture bdTexture = gameObject.transform.GetChild(0).GetComponent<UITexture>();
					UITexture texture = main.dragPanel.transform.FindChild("Thumbnail").GetComponent<UITexture>();
					if (texture != null && bdTexture != null)
					{
						texture.material = bdTexture.material;
					}

					startPosition = Input.mousePosition;
				}
				else if (buttonType == ButtonType.WORKLABOR && workingFlg && !main.isDrag)
				{
					isButton = true;
					main.isDrag = true;

					// The slot is re-parented under main and moved to z -200 so it draws in front
					// while dragging. The UIDragObject added here moves it and is destroyed on
					// release.
					startPosition = transform.localPosition;
					startTransform = transform.parent;
					transform.parent = main.transform;
					UIDragObject gObject = gameObject.transform.gameObject.AddComponent<UIDragObject>();
					gObject.target = transform;
					gObject.dragEffect = UIDragObject.DragEffect.None;

					transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -200);
				}
			}
			else if (!b)
			{
				// ボタン
				if (buttonType == ButtonType.LABOR)
				{
					if (isButton)
					{
						isButton = false;
						main.isDrag = false;
						// ターゲットスロットがnullではない
						if (targetSlot != null && !WorkingCheck(itemId))
						{
							// すでに働いている場合はチェンジ
							if (targetSlot.GetComponent<LaborEditButton>().workingFlg)
							{
								targetSlot.GetComponent<LaborEditButton>().WorkerRemove();
								WorkerAdd();
							}
							// 働いていない場合はそのまま追加
							else
							{
								WorkerAdd();
							}
						}
						// ボタン離した時に前回から許す誤差
						if (startPosition.y - 10 < Input.mousePosition.y &&
							startPosition.y + 10 > Input.mousePosition.y &&
							startPosition.x - 10 < Input.mousePosition.x &&
							startPosition.x + 10 > Input.mousePosition.x)
						{
							ItemSet(itemId);
							// ダイアログ表示
							GameObject gameObject = DialogManager.Instance.CreateDialog("DialogBeitInfo");
							DialogBeitInfo beitInfo = gameObject.GetComponent<DialogBeitInfo>();
							beitInfo.Init();
							beitInfo.Name = item.ItemName;
							beitInfo.Ability = item.Ability;
							beitInfo.Motenashi = item.Motenashi;
							beitInfo.Description = item.Description;

							// スキルの処理
							System.Collections.Generic.List<ItemLaborSkill> skillList = StatusAccessor.Status.Master.LaborSkill;
							// Unlike the change dialog, every skill id is passed on; ids missing
							// from the master list are skipped.
							for (int skillCount = 0; skillCount < item.Skills.Length; skillCount++)
							{
								ItemLaborSkill tItemLaborSkill = skillList.Find(delegate(ItemLaborSkill iItemLaborSkill)
								{
									return iItemLaborSkill.ItemId == item.Skills[skillCount];
								});

								if (tItemLaborSkill != null)
								{
									beitInfo.SkillSet(tItemLaborSkill);
								}
							}

							// 労働者のスプライトのデータ
							GameObject move = gameObject.transform.FindChild("AvatarWindow").gameObject;
							Sprite root = move.GetComponent<Root>();
							// 労働者の作成
							AvatarBuilder.GetLaborAvatar(root, item.ItemId, delegate (Avatar iAvatar, bool iSuccess)
							{
								if (iSuccess)
								{
									iAvatar.Scale = 1.4f;
									iAvatar.SetFace("R");
									iAvatar.SetActDir("STAND", "F");
									Avatar.ScaleAndOffset(iAvatar, item.OffsetX, item.OffsetY, item.Scale);
								}
							});

							DialogManager.Instance.Show(null, gameObject, DialogOnClose);
						}
					}
				}

				else if (buttonType == ButtonType.WORKLABOR)
				{
					if (isButton)
					{
						isButton = false;

						// 働いている時の作業員スロットの場合労働者を外す処理を行う
						if (workingFlg)
						{
							main.isDrag = false;
							// UIDragObject process
							Destroy(transform.GetComponent<UIDragObject>());

							// ドラッグ終了時、働かせている位置から指を離した時
							if (targetSlot != null)
							{
								SoundManager.PlaySE("se32");
								// 作業員スロットから外す処理
								WorkerRemove();
							}

							// 位置を元に戻す
							transform.parent = startTransform;
							transform.localPosition = startPosition;
						}
					}
				}
			}
		}

		// This runs even while the info dialog exists, so a release with no drag active always
		// hides the drag panel.
		if (!b && !main.isDrag)
		{
			main.dragPanel.SetActive(false);
		}
	}

	/** マウスドラッグしたときに呼ばれる */
	private new void OnDrag(Vector2 delta)
	{
		// ダイアログが表示されている場合処理を行わない
		if (DialogManager.Instance.Exists("DialogBeitInfo"))
		{
			return;
		}

		// 変更OK
		if (buttonType == ButtonType.LABOR && isButton && !WorkingCheck(itemId))
		{
			LaborDragMove();
		}
		else if (buttonType == ButtonType.WORKLABOR && isButton && itemId != null)
		{
			WorkerDragMove();
		}
	}

	private void LaborDragMove()
	{
		// The drag panel follows the touch, converted to world space, at z -1.
		Vector2 pos = UICamera.lastTouchPosition;
		Vector2 dragPos = UICamera.currentCamera.ScreenToWorldPoint(pos);
		main.dragPanel.SetActive(true);
		main.dragPanel.transform.position = new Vector3(dragPos.x, dragPos.y, -1);

		Ray ray = main.uicamera.ScreenPointToRay(Input.mousePosition);
		// The first hit whose name contains "Slot" wins; targetSlot is reset first so moving off
		// every slot clears it.
		RaycastHit[] hits = Physics.RaycastAll(ray, 100);
		targetSlot = null;

		for (int count = 0; count < hits.Length; count++)
		{
			// Slotボタンを探す
			if (Regex.IsMatch(hits[count].collider.gameObject.name, "Slot"))
			{
				targetSlot = hits[count].collider.gameObject;
				// The characters after the fourth are parsed as the slot number, so "Slot3" gives
				// 3; a non-numeric suffix makes int.Parse throw.
				slotId = int.Parse(targetSlot.name.Substring(4));
				break;
			}
		}
	}

	private void WorkerDragMove()
	{
		// 働かせていた場合の処理
		Ray ray = main.uicamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit[] hits = Physics.RaycastAll(ray, 100);
		targetSlot = null;
		for (int count = 0; count < hits.Length; count++)
		{
			// BackLaborを探す
			if (Regex.IsMatch(hits[count].collider.gameObject.name, "BackLabor"))
			{
				targetSlot = hits[count].collider.gameObject;
				break;
			}
		}
	}

	/** 作業場にいる場合、アイコンのスプライトとフラグ変更 */
	public void WorkOn()
	{
		workingFlg = true;
		transform.FindChild("BackWindow").GetComponent<UISprite>().spriteName = "kyo_waku0";
	}

	/** 作業場にいない場合、アイコンのスプライトとフラグ変更 */
	public void WorkOff()
	{
		workingFlg = false;
		transform.FindChild("BackWindow").GetComponent<UISprite>().spriteName = "baito_waku1";
	}

	public void DialogOnClose(Component aSender, System.Collections.Hashtable aData)
	{
	}

	/** 作業場に働かせる */
	public void WorkerAdd()
	{
		// Server-adjusted epoch milliseconds, compared with the worker's blocked period.
		long time = APIBase.GetEpochMillsAdjustServer();

		// スーパープリセットの存在確認および条件判定
		ItemLabor targetLabor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", this.itemId);
		if (targetLabor != null)
		{
			// 期限内スーパープリセット
			if (targetLabor.SupStartDate <= time && time <= targetLabor.SupEndDate)
			{
				ItemLabor scLabor = targetLabor;
				MessageDialog.ShowMessage(scLabor.ItemName + "\n\nは今は働くことが出来ないよ！");
				targetSlot = null;
				return;
			}

			// 一緒に働けない判定
			foreach (string s in targetLabor.SameCharIds)
			{
				foreach (string id in main.workerIdList)
				{
					if (s == id)
					{
						ItemLabor wLabor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", id);
						MessageDialog.ShowMessage(targetLabor.ItemName + "\n\nと\n\n" + wLabor.ItemName + "\n\nは一緒に働くことが出来ないよ！");
						targetSlot = null;
						return;
					}
				}
			}
		}

		// 選んだ労働者の一緒に働けない判定
		foreach (string s in main.workerIdList)
		{
			Debug.Log("WorkerAdd workerIdList : " + s);
			ItemLabor workerLabor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", s);
			if (workerLabor != null)
			{
				foreach (string s2 in workerLabor.SameCharIds)
				{
					Debug.Log("sameCharIds : " + s2);
					if (s2 == this.itemId)
					{
						MessageDialog.ShowMessage(targetLabor.ItemName + "\n\nと\n\n" + workerLabor.ItemName + "\n\nは一緒に働くことが出来ないよ！");
						targetSlot = null;
						return;
					}
				}
			}
		}

		// SE再生
		SoundManager.PlaySE("se29");

		// Idセット
		string getItemId = itemId;

		// 指定のスロット上にアバター用ウインドウの生成
		GameObject move = main.CreateAvatarWindow(targetSlot);
		// 労働者のスプライトのデータ
		Sprite root = move.GetComponent<Root>();

		// 労働者の作成
		AvatarBuilder.GetLaborAvatar(root, getItemId, delegate (Avatar iAvatar, bool iSuccess)
		{
			if (iSuccess)
			{
				iAvatar.SetFace("R");
				iAvatar.SetActDir("STAND", "F");
				Avatar.ScaleAndOffset(iAvatar, targetLabor.OffsetX, targetLabor.OffsetY, targetLabor.Scale);
			}
		});

		ItemLabor item = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", getItemId);
		targetSlot.transform.Find("Name").GetComponent<UILabel>().text = item.ItemName;
		targetSlot.transform.Find("AbilityLabel").GetComponent<UILabel>().text = item.Ability.ToString();
		targetSlot.transform.Find("MotenashiLabel").GetComponent<UILabel>().text = item.Motenashi.ToString();
		targetSlot.transform.Find("Rarity").gameObject.SetActive(true);
		targetSlot.transform.Find("Rarity").GetComponent<UISprite>().spriteName = "kyo_icon_rare" + item.Rarity.ToString();

		// The slot receives the id and its working frame, while this list button shows its working
		// icon and selected frame.
		LaborEditButton laborEditButton = targetSlot.GetComponent<LaborEditButton>();
		laborEditButton.itemId = getItemId;
		laborEditButton.WorkOn();

		workingIcon.SetActive(true);
		selectedFrame.SetActive(true);

		// WorkerRemove undoes these three updates: the slot entry in idList, workerCount and
		// workerIdList.
		main.idList[laborEditButton.slotId] = getItemId;
		main.workerCount++; 

		main.workerIdList.Add(itemId);

		targetSlot = null;
	}

	/** 作業場から見習いを外す */
	public void WorkerRemove()
	{
		// アバターのゲームオブジェクト検索
		GameObject avatarWindow = transform.FindChild("AvatarWindow").gameObject;
		// アバターのデストロイ
		Destroy(avatarWindow);

		transform.Find("Name").GetComponent<UILabel>().text = null;
		transform.Find("AbilityLabel").GetComponent<UILabel>().text = "0";
		transform.Find("MotenashiLabel").GetComponent<UILabel>().text = "0";
		transform.Find("Rarity").gameObject.SetActive(false);

        //スプライト終了処理
        transform.GetComponent<LaborEditButton>().WorkOff();

		// The list entry is found by a GameObject named with the item id; if none exists, only the
		// slot is reset.
		GameObject labor = GameObject.Find(itemId.ToString());
		if (labor != null)
		{
			labor.transform.FindChild("LaborShowWindow").GetComponent<LaborEditButton>().workingIcon.SetActive(false);
			labor.transform.FindChild("LaborShowWindow").GetComponent<LaborEditButton>().selectedFrame.SetActive(false);
		}

        // Entries equal to itemId are removed from the shared list of current workers.
        for (int i = 0; i < main.workerIdList.Count; i++)
        {
            if (main.workerIdList[i] == itemId)
            {
				main.workerIdList.Remove(main.workerIdList[i]);
			}
        }

		main.workerCount--;
		itemId = null;
		// Clearing this slot's idList entry lets WorkingCheck treat the worker as free again.
		main.idList[slotId] = null;
	}

	/** 作業員が同じかチェック */
	private bool WorkingCheck(string iId)
	{
		// Linear scan of all slots; a match means the worker is already placed.
		for (int i = 0; i < main.idList.Length; i++)
		{
			if (main.idList[i] == iId)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// When the app pauses mid-drag, this runs the same steps as a slot release so the slot and the
	/// isDrag lock are not left in a dragged state, then hides the drag panel.
	/// </summary>
	void OnApplicationPause(bool b)
	{
		if (b)
		{
			// 作業員ドラッグ処理のキャンセル
			if (buttonType == ButtonType.WORKLABOR && isButton)
			{
				isButton = false;

				// 働いている時の作業員スロットの場合労働者を外す処理を行う
				if (workingFlg)
				{
					main.isDrag = false;
					// UIDragObject process
					Destroy(transform.GetComponent<UIDragObject>());

					// ドラッグ終了時、働かせている位置から指を離した時
					if (targetSlot != null)
					{
						SoundManager.PlaySE("se32");
						// 作業員スロットから外す処理
						WorkerRemove();
					}

					// 位置を元に戻す
					transform.parent = startTransform;
					transform.localPosition = startPosition;
				}
			}

			if (main.dragPanel.activeSelf)
			{
				main.dragPanel.SetActive(false);
			}
		}
	}
}
