/*
 * Shows the detail screen for the selected prefecture of a training area, and starts or aborts a
 * training challenge there. When the scene is shown, initialize caches child objects by name and
 * calls getDetail. getDetail asks TrainingManager for the user's status in that prefecture, and
 * its callback OnGotUserSyugyoPrefStatus runs drawDetail to rebuild textures, mission units,
 * rewards and the scroll layout. Starting or aborting goes through a confirm dialog and then an
 * API call, whose result comes back in APIEventHandler. TrainingManager.Instance.isBusy and
 * isGetDetail keep most click handlers from overlapping scene changes and pending requests.
 */
using System;
using UnityEngine;

public class TrainingDetail : SceneController, APIBase.IAPIBaseEventHandler
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	protected override string GetSoundName()
	{
		return "bgm01_base_rough";
	}

	/// <summary>
	/// Clears isBusy, which the click handlers set before they push or pop scenes, then rebuilds
	/// the whole screen from the selected prefecture.
	/// </summary>
	public override void OnShowScene(RamenPacket packet)
	{
		TrainingManager.Instance.isBusy = false;
		this.initialize();
	}

	/// <summary>
	/// The root is deactivated while another scene lies on top. OnClickCloseButton shows how the
	/// scene below is turned back on, by activating the entry below the top of Loader's SceneStack.
	/// </summary>
	public override void OnPushScene(RamenPacket packet)
	{
		base.GetRootGameObject().SetActive(false);
	}

	public override void OnHideScene(RamenPacket packet)
	{
	}

	/// <summary>
	/// Only releases the busy flag here; the screen is not redrawn when a scene above this one is
	/// popped.
	/// </summary>
	public override void OnPopScene(RamenPacket packet)
	{
		TrainingManager.Instance.isBusy = false;
	}

	public override void ClearStatus()
	{
	}

	/// <summary>
	/// Every named child must exist in the hierarchy, because the GetComponent results are used
	/// without checks. The left and right prefecture buttons are disabled while the area has a
	/// beginners prefecture (its ID is not "0") that is not yet fully cleared. When the ID is "0",
	/// browsing stays enabled.
	/// </summary>
	private void initialize()
	{
		NetLog.Log.d(new object[]
		{
			"TrainingDetail.initialize"
		});
		this.attachArea = SGUtils.FindRecursive(base.gameObject, "Attach_DetailArea");
		this.attachPrefecture = SGUtils.FindRecursive(base.gameObject, "Attach_DetailPrefecture");
		this.attachPrefectureL = SGUtils.FindRecursive(base.gameObject, "Attach_DetailPrefectureL");
		this.attachPrefectureR = SGUtils.FindRecursive(base.gameObject, "Attach_DetailPrefectureR");
		this.attachTitleIcon = SGUtils.FindRecursive(base.gameObject, "Attach_DetailTitleIcon");
		this.scrollObjects = SGUtils.FindRecursive(base.gameObject, "ScrollObjects");
		this.clearMarkN = SGUtils.FindRecursive(base.gameObject, "ClearMarkDetailN").GetComponent<UISprite>();
		this.clearMarkL = SGUtils.FindRecursive(base.gameObject, "ClearMarkDetailL").GetComponent<UISprite>();
		this.infoLabel0 = SGUtils.FindRecursive(base.gameObject, "Label_DetailInfo0").GetComponent<UILabel>();
		this.infoLabel1 = SGUtils.FindRecursive(base.gameObject, "Label_DetailInfo1").GetComponent<UILabel>();
		this.infoLabel2 = SGUtils.FindRecursive(base.gameObject, "Label_DetailInfo2").GetComponent<UILabel>();
		this.startTrainingButton = SGUtils.FindRecursive(base.gameObject, "Btn_StartTraining");
		this.attachTrainingMissions = SGUtils.FindRecursive(base.gameObject, "Attach_TrainingMissions");
		this.prefecturesBase = SGUtils.FindRecursive(base.gameObject, "PrefecturesBase");
		this.clearCountNLabel = SGUtils.FindRecursive(base.gameObject, "Label_ClearCountN").GetComponent<UILabel>();
		this.trainingGachaBanner = SGUtils.FindRecursive(base.gameObject, "TrainingGachaBanner");
		this.bottomUnit = SGUtils.FindRecursive(base.gameObject, "BottomUnit");
		this.attachTrainingRewardTitle = SGUtils.FindRecursive(base.gameObject, "Attach_TrainingRewardTitle");
		this.attachFooter = SGUtils.FindRecursive(base.gameObject, "AttachFooter");
		ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
		ItemArea selectedArea = StatusAccessor.Status.TrainingStatus.GetSelectedArea();
		string beginnersPrefId = StatusAccessor.Status.TrainingStatus.GetAreaByID(selectedPrefecture.AreaID).BeginnersPrefId;
		ItemPrefecture prefectureByID = StatusAccessor.Status.TrainingStatus.GetPrefectureByID(beginnersPrefId);
		bool flag = beginnersPrefId != "0" && !prefectureByID.IsCompClear;
		SGUtils.FindRecursive(base.gameObject, "Btn_PrefectureL").GetComponent<SGButton>().isEnabled = !flag;
		SGUtils.FindRecursive(base.gameObject, "Btn_PrefectureR").GetComponent<SGButton>().isEnabled = !flag;
		// The area image, title icon and info texts are drawn once here. The first request is then
		// sent with iIsFirstLoad true, so no Disabler is shown and the scene transition is hidden
		// by the callback instead.
		if (selectedPrefecture != null && selectedArea != null)
		{
			SGUtils.DestroyChildren(this.attachArea);
			TextureLoader.LoadTexture(this.attachArea, URLs.TrainingURL + "area/a_" + selectedArea.Id + ".png", null, 1, true);
			SGUtils.DestroyChildren(this.attachTitleIcon);
			TextureLoader.LoadTexture(this.attachTitleIcon, URLs.TrainingURL + "training_icon/trainingdetail_title_icon.png", null, 1, true);
			TrainingManager.Instance.DrawInfoText(selectedArea, this.infoLabel0, this.infoLabel1, this.infoLabel2);
			this.getDetail(selectedPrefecture.Id, true);
		}
	}

	/// <summary>
	/// isGetDetail blocks the start button until the response arrives. The selected ID is written
	/// into TrainingStatus before the request, so GetSelectedPrefecture in drawDetail and the click
	/// handlers already return the new prefecture.
	/// </summary>
	private void getDetail(string iPrefectureID, bool iIsFirstLoad)
	{
		NetLog.Log.d(new object[]
		{
			"TrainingDetail.getDetail",
			iPrefectureID,
			iIsFirstLoad
		});
		this.isGetDetail = true;
		StatusAccessor.Status.TrainingStatus.SelectedPrefectureID = iPrefectureID;
		this.isFirstLoad = iIsFirstLoad;
		// Later loads, from the left and right buttons, cover the screen with the Disabler, which
		// OnGotUserSyugyoPrefStatus hides again.
		if (!this.isFirstLoad)
		{
			Disabler.Show(false, false);
		}
		TrainingManager.Instance.GetUserSyugyoPrefStatus(new TrainingManager.OnGotUserSyugyoPrefStatus(this.OnGotUserSyugyoPrefStatus), iPrefectureID);
	}

	/// <summary>
	/// Runs only after a successful status request and rebuilds everything that depends on the
	/// prefecture. The neighbour images come from getNextPrefectureID, so they wrap around within
	/// the selected area.
	/// </summary>
	private void drawDetail()
	{
		ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
		ItemArea selectedArea = StatusAccessor.Status.TrainingStatus.GetSelectedArea();
		NetLog.Log.d(new object[]
		{
			"TrainingDetail.drawDetail",
			selectedPrefecture.Id
		});
		if (selectedPrefecture != null)
		{
			SGUtils.DestoroyChildrenAndLoadTexture(this.attachPrefecture, URLs.TrainingURL + "prefecture/p_" + selectedPrefecture.Id + ".png", null, true, false);
			SGUtils.DestoroyChildrenAndLoadTexture(this.attachPrefectureL, URLs.TrainingURL + "prefecture/p_" + this.getNextPrefectureID(selectedPrefecture.Id, -1) + ".png", null, true, false);
			SGUtils.DestoroyChildrenAndLoadTexture(this.attachPrefectureR, URLs.TrainingURL + "prefecture/p_" + this.getNextPrefectureID(selectedPrefecture.Id, 1) + ".png", null, true, false);
			this.drawTrainingButton();
			// Shows the prefecture's ClearCount against the number of its training missions.
			this.clearCountNLabel.text = string.Concat(new object[]
			{
				"クリア ",
				selectedPrefecture.ClearCount,
				" / ",
				selectedPrefecture.TrainingMissions.Count
			});
			// Text built from the two thresholds: ClearNum missions for the normal clear and
			// CompClearNum for the large clear.
			SGUtils.FindRecursive(base.gameObject, "Label_ClearInfo").GetComponent<UILabel>().text = string.Concat(new object[]
			{
				selectedPrefecture.ClearNum,
				"つクリアで並盛 / ",
				selectedPrefecture.CompClearNum,
				"つで大盛クリア！"
			});
			this.drawClearMark(selectedPrefecture.IsClear, selectedPrefecture.IsCompClear);
			// Old mission units are destroyed first, because this runs again on every prefecture
			// change. Each new unit gets its mission, the parent object and its index i.
			SGUtils.DestroyChildren(this.attachTrainingMissions);
			for (int i = 0; i < selectedPrefecture.TrainingMissions.Count; i++)
			{
				ItemTrainingMission iTrainingMission = selectedPrefecture.TrainingMissions[i];
				GameObject gameObject = UnityEngine.Object.Instantiate(this.trainintMissionUnit, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
				TrainingMissionUnit component = gameObject.GetComponent<TrainingMissionUnit>();
				component.Initialize(iTrainingMission, this.attachTrainingMissions, i);
			}
		}
		// Example: 3 missions give missionsHeight 1200, so the base is scaled to 1600 tall, the
		// banner sits at y -1500 and the bottom unit at y -1547.
		int missionsHeight = TrainingDetail.TRAINING_MISSION_UNIT_OFFSET_Y * selectedPrefecture.TrainingMissions.Count;
		// The base's Y scale is used as its height: 400 plus 400 for each mission.
		this.prefecturesBase.transform.localScale = new Vector3(this.prefecturesBase.transform.localScale.x, (float)(TrainingDetail.PREFECTURE_BASE_HEIGHT + missionsHeight), 1f);
		this.trainingGachaBanner.transform.localPosition = new Vector3(0f, (float)(-300 - missionsHeight), -1f);
		this.bottomUnit.transform.localPosition = new Vector3(0f, (float)(-347 - missionsHeight), -1.5f);
		string rewardTitleUrl = URLs.TrainingURL + "training_icon/training_rewardtitle.png";
		SGUtils.DestoroyChildrenAndLoadTexture(this.attachTrainingRewardTitle, rewardTitleUrl, new TextureLoader.OnTextrueLoadedDelegate(this.OnLoadTrainingRewardTitle), true, false);
		SGUtils.DestroyChildren(this.attachFooter);
		TextureLoader.LoadTexture(this.attachFooter, URLs.TrainingURL + "traingdetail_footer.png", new TextureLoader.OnTextrueLoadedDelegate(this.onLoadedFooter), 1, true);
		// Provisional scroll collider height: 640 plus the base height plus 650. With 3 missions
		// that gives 2890, centred at -1445 + 400 = -1045. onLoadedFooter enlarges it once the
		// footer texture has loaded.
		float z = 640f + this.prefecturesBase.transform.localScale.y + 650f;
		this.scrollObjects.GetComponent<BoxCollider>().size = new Vector3(960f, z, 0f);
		this.scrollObjects.GetComponent<BoxCollider>().center = new Vector3(0f, -z * 0.5f + 400f, 0f);
		GameObject rewardN = SGUtils.FindRecursive(base.gameObject, "ItemRewardN");
		GameObject questionIconN = SGUtils.FindRecursive(base.gameObject, "TrainingDetailQIconN");
		// The normal reward is shown only after the normal clear; until then a question icon
		// stands in its place. The icon, umasa value and count come from master data for the
		// prefecture's bonus item.
		rewardN.SetActive(selectedPrefecture.IsClear);
		questionIconN.SetActive(!selectedPrefecture.IsClear);
		if (selectedPrefecture.IsClear)
		{
			GameObject thumbnailN = rewardN.transform.FindChild("Thumb_Layer1/Attach_Thumbnail").gameObject;
			string itemIconUrl = StatusAccessor.Status.Master.GetItemIconUrl(selectedPrefecture.BonusItemCategoryID, selectedPrefecture.BonusItemID, string.Empty);
			int umasa = StatusAccessor.Status.Master.GetUmasa(selectedPrefecture.BonusItemCategoryID, selectedPrefecture.BonusItemID, -1);
			SGUtils.DestoroyChildrenAndLoadTexture(thumbnailN, itemIconUrl, null, true, false);
			UILabel umasaLabelN = rewardN.transform.FindChild("Thumb_Layer2/Label_Umasa").GetComponent<UILabel>();
			UILabel countLabelN = rewardN.transform.FindChild("Thumb_Layer2/Label_Count").GetComponent<UILabel>();
			umasaLabelN.text = umasa.ToString();
			countLabelN.text = "x" + selectedPrefecture.BonusItemNum.ToString();
		}
		// Same as the normal reward, but keyed on the large clear and the CompBonus item fields.
		GameObject rewardL = SGUtils.FindRecursive(base.gameObject, "ItemRewardL");
		GameObject questionIconL = SGUtils.FindRecursive(base.gameObject, "TrainingDetailQIconL");
		rewardL.SetActive(selectedPrefecture.IsCompClear);
		questionIconL.SetActive(!selectedPrefecture.IsCompClear);
		if (selectedPrefecture.IsCompClear)
		{
			GameObject thumbnailL = rewardL.transform.FindChild("Thumb_Layer1/Attach_Thumbnail").gameObject;
			string itemIconUrl = StatusAccessor.Status.Master.GetItemIconUrl(selectedPrefecture.CompBonusItemCategoryID, selectedPrefecture.CompBonusItemID, string.Empty);
			int umasa = StatusAccessor.Status.Master.GetUmasa(selectedPrefecture.CompBonusItemCategoryID, selectedPrefecture.CompBonusItemID, -1);
			SGUtils.DestoroyChildrenAndLoadTexture(thumbnailL, itemIconUrl, null, true, false);
			UILabel umasaLabelL = rewardL.transform.FindChild("Thumb_Layer2/Label_Umasa").GetComponent<UILabel>();
			UILabel countLabelL = rewardL.transform.FindChild("Thumb_Layer2/Label_Count").GetComponent<UILabel>();
			umasaLabelL.text = umasa.ToString();
			countLabelL.text = "x" + selectedPrefecture.CompBonusItemNum.ToString();
		}
		UILabel clearNumberLabelN = SGUtils.FindRecursive(base.gameObject, "Label_ClearNumberN").GetComponent<UILabel>();
		UILabel clearNumberLabelL = SGUtils.FindRecursive(base.gameObject, "Label_ClearNumberL").GetComponent<UILabel>();
		clearNumberLabelN.text = selectedPrefecture.ClearNum.ToString();
		clearNumberLabelL.text = selectedPrefecture.CompClearNum.ToString();
		// Both info panels receive the same area text as the labels drawn in initialize.
		GameObject detailInfo0 = SGUtils.FindRecursive(base.gameObject, "TrainingDetailInfo0");
		GameObject detailInfo1 = SGUtils.FindRecursive(base.gameObject, "TrainingDetailInfo1");
		UILabel info0Label0 = detailInfo0.transform.FindChild("Label_DetailInfo0").GetComponent<UILabel>();
		UILabel info0Label1 = detailInfo0.transform.FindChild("Label_DetailInfo1").GetComponent<UILabel>();
		UILabel info0Label2 = detailInfo0.transform.FindChild("Label_DetailInfo2").GetComponent<UILabel>();
		UILabel info1Label0 = detailInfo1.transform.FindChild("Label_DetailInfo0").GetComponent<UILabel>();
		UILabel info1Label1 = detailInfo1.transform.FindChild("Label_DetailInfo1").GetComponent<UILabel>();
		UILabel info1Label2 = detailInfo1.transform.FindChild("Label_DetailInfo2").GetComponent<UILabel>();
		TrainingManager.Instance.DrawInfoText(selectedArea, info0Label0, info0Label1, info0Label2);
		TrainingManager.Instance.DrawInfoText(selectedArea, info1Label0, info1Label1, info1Label2);
	}

	/// <summary>
	/// Each sprite name ends in "1" when that clear is reached and "0" otherwise.
	/// </summary>
	private void drawClearMark(bool iIsNormal, bool iIsLarge)
	{
		string normalStamp = (!iIsNormal) ? "0" : "1";
		this.clearMarkN.spriteName = "syugo02_stampn" + normalStamp;
		string largeStamp = (!iIsLarge) ? "0" : "1";
		this.clearMarkL.spriteName = "syugo02_stampl" + largeStamp;
	}

	/// <summary>
	/// Chooses the button image suffix: 3 after the large clear, 1 while a challenge runs in this
	/// prefecture, 2 while one runs in another prefecture, and 0 when none runs.
	/// OnClickStartTrainingButton uses the same 0/1/2 split for the dialog type.
	/// </summary>
	private void drawTrainingButton()
	{
		ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
		if (selectedPrefecture != null)
		{
			string iUrl = URLs.TrainingURL + "training_icon/training_startchallengebutton";
			if (selectedPrefecture.IsCompClear)
			{
				iUrl += "3.png";
			}
			else if (StatusAccessor.Status.TrainingStatus.IsChallenge)
			{
				if (StatusAccessor.Status.TrainingStatus.ChallengePrefectureID == selectedPrefecture.Id)
				{
					iUrl += "1.png";
				}
				else
				{
					iUrl += "2.png";
				}
			}
			else
			{
				iUrl += "0.png";
			}
			SGUtils.DestoroyChildrenAndLoadTexture(this.startTrainingButton, iUrl, new TextureLoader.OnTextrueLoadedDelegate(this.OnLoadStartTrainingTexture), true, false);
		}
	}

	/// <summary>
	/// Pins the loaded reward title by its bottom-left corner to the attach point's origin.
	/// </summary>
	private void OnLoadTrainingRewardTitle(bool iSuccess, UnityEngine.Object iObj)
	{
		if (iObj is GameObject)
		{
			GameObject gameObject = iObj as GameObject;
			if (gameObject != null)
			{
				UITexture component = gameObject.GetComponent<UITexture>();
				component.pivot = UIWidget.Pivot.BottomLeft;
				gameObject.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// The button is made clickable only while the prefecture lacks the large clear, so the
	/// suffix-3 image stays inert. UIDragPanelContents lets a drag that starts on the button still
	/// scroll the panel.
	/// </summary>
	private void OnLoadStartTrainingTexture(bool iSuccess, UnityEngine.Object iObj)
	{
		if (iSuccess)
		{
			ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
			if (!selectedPrefecture.IsCompClear)
			{
				SGButton sgbutton = (iObj as GameObject).AddComponent<SGButton>();
				if (sgbutton != null)
				{
					sgbutton.target = base.gameObject;
					sgbutton.functionName = "OnClickStartTrainingButton";
					(iObj as GameObject).AddComponent<UIDragPanelContents>();
				}
			}
		}
	}

	/// <summary>
	/// Clears isGetDetail in both cases. On success it hides whichever cover getDetail chose. On
	/// failure it hides everything that may be up and closes this scene.
	/// </summary>
	private void OnGotUserSyugyoPrefStatus(bool iSuccess)
	{
		this.isGetDetail = false;
		if (iSuccess)
		{
			this.drawDetail();
			if (this.isFirstLoad)
			{
				Transition.Hide(0L);
			}
			else
			{
				Disabler.Hide();
			}
		}
		else
		{
			Transition.Hide(0L);
			if (!this.isFirstLoad)
			{
				Disabler.Hide();
			}
			this.OnClickCloseButton();
		}
	}

	/// <summary>
	/// Texture loading completes later than drawDetail, so this recomputes the collider with the
	/// footer's height added to the provisional 640 + base + 650. The footer hangs from its top
	/// edge at the attach point.
	/// </summary>
	public void onLoadedFooter(bool iSuccess, UnityEngine.Object iObject)
	{
		if (iObject is GameObject)
		{
			GameObject gameObject = iObject as GameObject;
			if (gameObject != null)
			{
				UITexture component = gameObject.GetComponent<UITexture>();
				component.pivot = UIWidget.Pivot.Top;
				gameObject.transform.localPosition = Vector3.zero;
				float z = 640f + this.prefecturesBase.transform.localScale.y + 650f + gameObject.transform.localScale.y;
				this.scrollObjects.GetComponent<BoxCollider>().size = new Vector3(960f, z, 0f);
				this.scrollObjects.GetComponent<BoxCollider>().center = new Vector3(0f, -z * 0.5f + 400f, 0f);
			}
		}
	}

	/// <summary>
	/// Prefecture IDs must parse as integers, or int.Parse throws. If the neighbouring number is
	/// not a prefecture of the selected area, the result wraps around. For example, with the area
	/// list ["5","6","7"], "7" plus 1 gives "8", which is outside the area, so the result is "5".
	/// "5" minus 1 gives "4", so the result is "7".
	/// </summary>
	private string getNextPrefectureID(string iPrefectureID, int iOffset)
	{
		ItemArea selectedArea = StatusAccessor.Status.TrainingStatus.GetSelectedArea();
		int prefectureNo = int.Parse(iPrefectureID);
		string nextId = (prefectureNo + iOffset).ToString();
		bool isInArea = false;
		ItemPrefecture prefectureByID = StatusAccessor.Status.TrainingStatus.GetPrefectureByID(nextId);
		if (prefectureByID != null && prefectureByID.AreaID == selectedArea.Id)
		{
			isInArea = true;
		}
		if (!isInArea)
		{
			if (iOffset > 0)
			{
				nextId = selectedArea.Prefectures[0].Id;
			}
			else
			{
				nextId = selectedArea.Prefectures[selectedArea.Prefectures.Count - 1].Id;
			}
		}
		return nextId;
	}

	/// <summary>
	/// Receives results for the challenge and abort requests, and also for
	/// APITrainingLocalIngredient, which matches neither branch here. The Disabler is hidden for
	/// every result, before any branch runs.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d(new object[]
		{
			"DialogNinnikuGacha.APIEventHandler(",
			iSuccess,
			iSender,
			")"
		});
		ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
		Disabler.Hide();
		if (iSender is APITrainingChallengeSyugyo)
		{
			if (iSuccess)
			{
				// The client stores the last counted training SeqID, so EventCount rises only once
				// per SeqID even if challenges are started repeatedly.
				if (int.Parse(StatusAccessor.Status.TrainingStatus.SeqID) != StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.TrainingId, 0))
				{
					int eventCount = StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.EventCount, 0);
					eventCount++;
					StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.EventCount, eventCount);
					StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.TrainingId, int.Parse(StatusAccessor.Status.TrainingStatus.SeqID));
					StatusAccessor.Status.MyStatus.ClientData.Save();
					// The count is sent to Tapjoy cohort variable 5, as the number itself up to 12
					// and as a bucket of six after that. For example, 7 sends "7", 20 sends
					// "19～24" and 65 sends "61～".
					if (eventCount < 13)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, eventCount.ToString());
					}
					else if (eventCount <= 18)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "13～18");
					}
					else if (eventCount <= 24)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "19～24");
					}
					else if (eventCount <= 30)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "25～30");
					}
					else if (eventCount <= 36)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "31～36");
					}
					else if (eventCount <= 42)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "37～42");
					}
					else if (eventCount <= 48)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "43～48");
					}
					else if (eventCount <= 54)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "49～54");
					}
					else if (eventCount <= 60)
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "55～60");
					}
					else
					{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(5, "61～");
					}
				}
				// After the training starts locally, the button is redrawn (suffix 1 for this
				// prefecture) and a message shows the two thresholds. The voice plays once the
				// dialog is shown. The follow-up APITrainingLocalIngredient call reports back to
				// this handler.
				TrainingManager.Instance.StartTraining();
				this.drawTrainingButton();
				MessageDialog.ShowMessage(string.Concat(new object[]
				{
					"\n\nよし！ さっそく修行開始だ!!\n\n修行を",
					selectedPrefecture.ClearNum,
					"つ達成で「並盛クリア」\n",
					selectedPrefecture.CompClearNum,
					"つ達成で「大盛クリア」だ！\n\n熱いラーメン魂で、頑張れよ!!"
				}), null, false, new BaseDialog.OnShownDialogDelegate(this.PlayVoice));
				APITrainingLocalIngredient.Exec(this);
			}
		}
		else if (iSender is APITrainingAbortSyugyo && iSuccess)
		{
			NetLog.Log.d(new object[]
			{
				"中断成功",
				this.isChangePrefecture,
				selectedPrefecture.PrefectureName
			});
			TrainingManager.Instance.AbortTraining();
			if (this.isChangePrefecture)
			{
				Disabler.Show(true, true);
				APITrainingChallengeSyugyo.Exec(this, StatusAccessor.Status.TrainingStatus.SeqID, selectedPrefecture.Id);
			}
			else
			{
				this.drawTrainingButton();
			}
		}
	}

	private void PlayVoice()
	{
		Loader.Instance.voiceLoader.Play("TRAINING_START");
	}

	/// <summary>
	/// Ignored while a dialog is open. Before removing itself, the scene activates the one directly
	/// below it in the stack, if there is one.
	/// </summary>
	public void OnClickCloseButton()
	{
		if (!DialogManager.Instance.IsShow)
		{
			RamenPacket packet = new RamenPacket(string.Empty, null);
			if (Loader.Instance.SceneStack.Count >= 2)
			{
				NetLog.Log.d(new object[]
				{
					"TrainingDetai.OnClickCloseButton..." + Loader.Instance.SceneStack[Loader.Instance.SceneStack.Count - 2].name
				});
				Loader.Instance.SceneStack[Loader.Instance.SceneStack.Count - 2].SetActive(true);
			}
			this.RemoveSelf(packet);
		}
	}

	public void OnClickHowToButton()
	{
		if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
		{
			GameObject iAttach = Instantiater.Create("DialogTrainingHowto");
			DialogManager.Instance.Show(null, iAttach, null, 0, false);
		}
	}

	/// <summary>
	/// If the scene below is the training list, removing this scene is enough. Otherwise the whole
	/// stack is popped and a fresh "Training" scene is pushed. isBusy stays set until it is
	/// cleared, which this class does in OnShowScene and OnPopScene.
	/// </summary>
	public void OnClickBackToListButton()
	{
		if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
		{
			RamenPacket ramenPacket = new RamenPacket(string.Empty, null);
			TrainingManager.Instance.isBusy = true;
			if (Loader.Instance.SceneStack[Loader.Instance.SceneStack.Count - 2].name == "Training")
			{
				base.RemoveSelf(null);
			}
			else
			{
				Loader.Instance.PopAll(ramenPacket);
				Loader.Instance.PushScene("Training", ramenPacket);
			}
		}
	}

	/// <summary>
	/// Moves to the previous prefecture in the area, wrapping around, as a non-first load with the
	/// Disabler.
	/// </summary>
	public void OnClickDetailTraingLButton()
	{
		if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
		{
			ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
			string prefectureID = this.getNextPrefectureID(selectedPrefecture.Id, -1);
			this.getDetail(prefectureID, false);
		}
	}

	/// <summary>
	/// Moves to the next prefecture in the area, wrapping around, as a non-first load with the
	/// Disabler.
	/// </summary>
	public void OnClickDetailTraingRButton()
	{
		if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
		{
			ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
			string prefectureID = this.getNextPrefectureID(selectedPrefecture.Id, 1);
			this.getDetail(prefectureID, false);
		}
	}

	/// <summary>
	/// Unlike most handlers, this one does not check isBusy.
	/// </summary>
	public void OnClickCheckRewardButton()
	{
		if (!DialogManager.Instance.IsShow)
		{
			TrainingManager.Instance.ShowTrainingReward(StatusAccessor.Status.TrainingStatus.GetSelectedArea().Id);
		}
	}

	/// <summary>
	/// The ranking scene receives the currently shown prefecture's ID under "prefecture_id".
	/// </summary>
	public void OnClickRankingButton()
	{
		if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
		{
			RamenPacket ramenPacket = new RamenPacket(string.Empty, null);
			ramenPacket.SetValue("prefecture_id", StatusAccessor.Status.TrainingStatus.SelectedPrefectureID);
			TrainingManager.Instance.isBusy = true;
			Loader.Instance.PushScene("RankingLarge", ramenPacket);
		}
	}

	public void OnClickGachaButton()
	{
		if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
		{
			RamenPacket ramenPacket = new RamenPacket(string.Empty, null);
			TrainingManager.Instance.isBusy = true;
			Loader.Instance.PushScene("RamenGacha", ramenPacket);
		}
	}

	/// <summary>
	/// Also refused while a status request is pending (isGetDetail), so the dialog type is never
	/// chosen from a prefecture whose data has not arrived. The type is 0 with no running
	/// challenge, 1 when the challenge is in this prefecture, and 2 when it is in another.
	/// </summary>
	public void OnClickStartTrainingButton()
	{
		if (!DialogManager.Instance.IsShow && !this.isGetDetail && !TrainingManager.Instance.isBusy)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("DialogConfirmStartTraining")) as GameObject;
			DialogConfirmStartTraining component = gameObject.GetComponent<DialogConfirmStartTraining>();
			ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
			if (StatusAccessor.Status.TrainingStatus.IsChallenge)
			{
				if (StatusAccessor.Status.TrainingStatus.ChallengePrefectureID == selectedPrefecture.Id)
				{
					component.initializeDialog(1, new DialogConfirmStartTraining.OnDecide(this.onDecideStartTrainingDialog));
				}
				else
				{
					component.initializeDialog(2, new DialogConfirmStartTraining.OnDecide(this.onDecideStartTrainingDialog));
				}
			}
			else
			{
				component.initializeDialog(0, new DialogConfirmStartTraining.OnDecide(this.onDecideStartTrainingDialog));
			}
			DialogManager.Instance.Show(null, gameObject, null, 0, false);
		}
	}

	/// <summary>
	/// Acts only when no dialog is showing at the time of the call. Type 0 starts a challenge, type
	/// 1 aborts the running one, and type 2 aborts and then, through isChangePrefecture and
	/// APIEventHandler, starts a challenge here.
	/// </summary>
	private void onDecideStartTrainingDialog(int iDialogType)
	{
		if (!DialogManager.Instance.IsShow && !TrainingManager.Instance.isBusy)
		{
			ItemPrefecture selectedPrefecture = StatusAccessor.Status.TrainingStatus.GetSelectedPrefecture();
			switch (iDialogType)
			{
			case 0:
				Disabler.Show(true, true);
				APITrainingChallengeSyugyo.Exec(this, StatusAccessor.Status.TrainingStatus.SeqID, selectedPrefecture.Id);
				break;
			case 1:
				Disabler.Show(true, true);
				this.isChangePrefecture = false;
				APITrainingAbortSyugyo.Exec(this);
				break;
			case 2:
				Disabler.Show(true, true);
				this.isChangePrefecture = true;
				APITrainingAbortSyugyo.Exec(this);
				break;
			}
		}
	}

	/// <summary>
	/// Height added to the prefecture base for each mission unit, in drawDetail's layout.
	/// </summary>
	public const int TRAINING_MISSION_UNIT_OFFSET_Y = 400;

	/// <summary>
	/// Base height of the prefecture background when there are no missions.
	/// </summary>
	private const int PREFECTURE_BASE_HEIGHT = 400;

	/// <summary>
	/// Prefab instantiated once per training mission in drawDetail.
	/// </summary>
	public GameObject trainintMissionUnit;

	private GameObject attachArea;

	private GameObject attachPrefecture;

	private GameObject attachPrefectureL;

	private GameObject attachPrefectureR;

	private GameObject attachTitleIcon;

	private GameObject scrollObjects;

	private UISprite clearMarkN;

	private UISprite clearMarkL;

	private GameObject attachTrainingMissions;

	private UILabel infoLabel0;

	private UILabel infoLabel1;

	private UILabel infoLabel2;

	private GameObject startTrainingButton;

	private GameObject prefecturesBase;

	/// <summary>
	/// Chooses whether OnGotUserSyugyoPrefStatus hides the Transition or the Disabler.
	/// </summary>
	private bool isFirstLoad;

	private UILabel clearCountNLabel;

	/// <summary>
	/// Set by onDecideStartTrainingDialog; when true, a successful abort is followed by a new
	/// challenge.
	/// </summary>
	private bool isChangePrefecture;

	private GameObject trainingGachaBanner;

	private GameObject bottomUnit;

	private GameObject attachTrainingRewardTitle;

	private GameObject attachFooter;

	/// <summary>
	/// True from getDetail until its callback runs; it blocks OnClickStartTrainingButton.
	/// </summary>
	private bool isGetDetail;
}
