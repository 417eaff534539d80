/*
 * Turns NGUI press events and pointer movement on a material card or a placed topping card into a
 * tap that selects the card, a swipe left to the scroll panel, or a drag handed to the editor
 * root. OnPress takes the active root's opLock and routes to the handler for the card type. That
 * handler and Update then move the phase field between waiting, distance checking, dragging and
 * swiping. Each root call goes to whichever of five singletons matches RamenEditorParam.usage, so
 * every step repeats once per usage. A release that gets past the early checks resets the phase,
 * re-enables the card's drag-panel component and frees the lock.
 */
using UnityEngine;

public class RamenEditorDragStarter : MonoBehaviour {

	/// <summary>
	/// Only the reference that matches type is read. The sozai paths use parentSozaicard and the
	/// topping press uses parentToppingcard, while startDraggingToppingCard fetches its own
	/// RamenEditorToppingCard from this GameObject instead.
	/// </summary>
	public RamenEditorSozaiCard parentSozaicard;
	public RamenEditorToppingCard parentToppingcard;
	/// <summary>
	/// Selects the handler in OnPress and startDragging. Update applies the long-tap cancel and the
	/// non-topping swipe rule only for SOZAICARD, and OnLongTapped acts only for SOZAICARD.
	/// </summary>
	public TYPE type;

	/// <summary>
	/// Screen-pixel travel from the press point that Update needs before it chooses between swipe
	/// and drag. A release after 40 pixels or less of travel counts as a tap.
	/// </summary>
	float checkingDistance = 40f;

	enum PHASE {
		WAIT_TAP,
		CHECKING_DISTANCE,
		DRAGGING,
		SWIPING_SCROLLPANEL,
		TAP_UP
	}
	/// <summary>
	/// Starts at WAIT_TAP, the enum's default first member. Update acts only in CHECKING_DISTANCE,
	/// so DRAGGING and SWIPING_SCROLLPANEL just hold until the release handler reads them.
	/// </summary>
	PHASE phase;

	/// <summary>
	/// Holds Input.mousePosition in screen pixels at the moment the tap began. Update measures each
	/// frame's pointer against it.
	/// </summary>
	Vector3 localPosWhenTapBegin;

	public enum TYPE {
		SOZAICARD,
		TOPPINGCARD
	}	

	void Start() {

		
	}

	/// <summary>
	/// NGUI calls this with true on press and false on release. Only the press takes the lock: if
	/// the active root's opLock is already held, the press is dropped before any handler runs, so a
	/// second card cannot start while one is in progress. Releases are not gated and always reach
	/// the handler.
	/// </summary>
	void OnPress(bool b) {
		if(b == true) {
			// If usage matches none of the five values, no lock is taken and the press still goes
			// on to the handler.
			if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
				if(RamenEditorRoot.instance.opLock) {
					//連打防止
					return;
				}				
				RamenEditorRoot.instance.opLock = true;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
				if(RamenEditorMotenashiRoot.instance.opLock) {
					//連打防止
					return;
				}				
				RamenEditorMotenashiRoot.instance.opLock = true;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
				if(RamenEditorDemaeRoot.instance.opLock) {
					//連打防止
					return;
				}				
				RamenEditorDemaeRoot.instance.opLock = true;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
				if(RamenEditorTowerBossRoot.instance.opLock) {
					//連打防止
					return;
				}				
				RamenEditorTowerBossRoot.instance.opLock = true;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
				if(RamenEditorTowerNormalRoot.instance.opLock) {
					//連打防止
					return;
				}				
				RamenEditorTowerNormalRoot.instance.opLock = true;
			}
		}

		// Presses that got the lock and every release are routed by card type. A type outside the
		// two cases does nothing.
		switch(type) {
		case TYPE.SOZAICARD:
			OnPressSozaiCard(b);
			break;
		case TYPE.TOPPINGCARD:
			onPressTopping(b);
			break;
		}
	}
		
	/// <summary>
	/// Handles a material card. A press arms the distance check. The release then acts on how far
	/// the phase got: a drop after a drag, a selection after a tap, or nothing after a swipe. After
	/// that it resets the phase and frees the lock.
	/// </summary>
	void OnPressSozaiCard(bool b) {

		if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
			if(RamenEditorRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {			
			if(RamenEditorMotenashiRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
			if(RamenEditorDemaeRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
			if(RamenEditorTowerBossRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
			if(RamenEditorTowerNormalRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		

		// With no card attached there is nothing to select or drag, so the event is ignored.
		if(parentSozaicard == null) {
			return;
		}

		// An empty slot has no skeleton. Pressing it only reports the empty card and returns
		// before the tap state machine runs; emptySozaiCardTapped frees the lock taken in OnPress.
		if(parentSozaicard.skeltonref == null) {
			//変更前よりスケルトンが大きすぎて入れ替えることができなかったらスロットが空の状態になる

			if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
				RamenEditorRoot.instance.emptySozaiCardTapped(parentSozaicard);
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
				RamenEditorMotenashiRoot.instance.emptySozaiCardTapped(parentSozaicard);
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
				RamenEditorDemaeRoot.instance.emptySozaiCardTapped(parentSozaicard);
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
				RamenEditorTowerBossRoot.instance.emptySozaiCardTapped(parentSozaicard);
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
				RamenEditorTowerNormalRoot.instance.emptySozaiCardTapped(parentSozaicard);
			}
			return;			
		}

		// A disabled component still receives NGUI press events. This check keeps them from
		// driving the state machine; a release only resets the phase and frees the lock.
		if(enabled == false) {
			if(b == true) {
				return;
			}
			phase = PHASE.WAIT_TAP;
		}

		// A press only arms the check from WAIT_TAP, so a repeated press in another phase leaves
		// the current gesture alone.
		if(b == true) {
			//タップ開始			

			if(phase == PHASE.WAIT_TAP) {
				phase = PHASE.CHECKING_DISTANCE;
				// Recorded together with the phase change so Update's first distance check has a
				// start point.
				localPosWhenTapBegin = Input.mousePosition;
			}

		}
		else {
			//タップ終了
			if(phase == PHASE.DRAGGING) {
				// Release after a drag: the cursor icon is cleared first, then the root's
				// judgeDrop decides what happens to the dragged item.
				if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
					RamenEditorRoot.instance.setCursor(null);
					RamenEditorRoot.instance.judgeDrop();			
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
					RamenEditorMotenashiRoot.instance.setCursor(null);
					RamenEditorMotenashiRoot.instance.judgeDrop();
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
					RamenEditorDemaeRoot.instance.setCursor(null);
					RamenEditorDemaeRoot.instance.judgeDrop();
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
					RamenEditorTowerBossRoot.instance.setCursor(null);
					RamenEditorTowerBossRoot.instance.judgeDrop();
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
					RamenEditorTowerNormalRoot.instance.setCursor(null);
					RamenEditorTowerNormalRoot.instance.judgeDrop();
				}
			}
			else if(phase == PHASE.CHECKING_DISTANCE) {
				
				// Still in CHECKING_DISTANCE on release means the pointer never moved more than 40
				// pixels, so this counts as a tap. The card is highlighted and its skeleton is
				// selected, then the item's id is passed to the one-tap checks. Each check runs
				// only when its data reference is set.
				if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
					RamenEditorRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
					RamenEditorRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
					RamenEditorMotenashiRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
					RamenEditorMotenashiRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
					if(parentSozaicard.skeltonref.itemToppingDataRef != null) {
						RamenEditorMotenashiRoot.instance.checkEffectiveToppingSelectedWithOneTap(parentSozaicard.skeltonref.itemToppingDataRef.Topping.ItemId);
					}
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
					RamenEditorDemaeRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
					RamenEditorDemaeRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
					if(parentSozaicard.skeltonref.itemToppingDataRef != null) {
						RamenEditorDemaeRoot.instance.checkEffectiveToppingSelectedWithOneTap(parentSozaicard.skeltonref.itemToppingDataRef.Topping.ItemId);
					}
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
					RamenEditorTowerBossRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
					RamenEditorTowerBossRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
					if(parentSozaicard.skeltonref.itemToppingDataRef != null) {
						RamenEditorTowerBossRoot.instance.checkEffectiveToppingSelectedWithOneTap(parentSozaicard.skeltonref.itemToppingDataRef.Topping.ItemId);
					}
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
					RamenEditorTowerNormalRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
					RamenEditorTowerNormalRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
					// TOWERNORMAL checks the soup, noodle and topping categories one by one, where
					// the other usages check only the topping.
					if(parentSozaicard.skeltonref.itemSoupDataRef != null) {
						RamenEditorTowerNormalRoot.instance.checkBuildSoupCategorySelectedWithOneTap(parentSozaicard.skeltonref.itemSoupDataRef.Soup.ItemId);
					}
					if(parentSozaicard.skeltonref.itemNoodleDataRef != null) {
						RamenEditorTowerNormalRoot.instance.checkBuildNoodleCategorySelectedWithOneTap(parentSozaicard.skeltonref.itemNoodleDataRef.Noodle.ItemId);
					}
					if(parentSozaicard.skeltonref.itemToppingDataRef != null) {
						RamenEditorTowerNormalRoot.instance.checkBuildToppingCategorySelectedWithOneTap(parentSozaicard.skeltonref.itemToppingDataRef.Topping.ItemId);
					}
				}
			}

			// Runs for every release that reached here, including after a swipe or an aborted drag
			// start. It also re-enables the drag panel that Update disabled when dragging began.
			phase = PHASE.WAIT_TAP;
			setDragPanelContentEnable(true);

			// Frees the lock taken in OnPress. Without this, every later press on any card of this
			// root would be dropped.
			if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
				RamenEditorRoot.instance.opLock = false;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
				RamenEditorMotenashiRoot.instance.opLock = false;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
				RamenEditorDemaeRoot.instance.opLock = false;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
				RamenEditorTowerBossRoot.instance.opLock = false;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
				RamenEditorTowerNormalRoot.instance.opLock = false;
			}
		}
	}

	/// <summary>
	/// Handles a topping card already placed in the bowl. Unlike the material card, the press
	/// itself does the visible work: it shows the buy button and the selection highlight. A quick
	/// release adds no selection step, and only a drag release calls judgeDrop.
	/// </summary>
	void onPressTopping(bool b) {

		if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
			if(RamenEditorRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {			
			if(RamenEditorMotenashiRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
			if(RamenEditorDemaeRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
			if(RamenEditorTowerBossRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
			if(RamenEditorTowerNormalRoot.instance.isNowOpenDialog) {
				return;
			}
		}
	
		// The early returns above check only the dialog flag. There is no null or enabled check
		// here, so parentToppingcard must be set for the press branch.
		if(b == true) {
			//タップ開始			

			if(phase == PHASE.WAIT_TAP) {
				//タップ開始時にだけ反応するようにした処理
				if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
					// While the root reports an API call in progress, the press returns before the
					// phase changes, so no tap or drag is armed.
					if(RamenEditorRoot.instance.isNowAccessingAPI == true) {
						return;
					}				
					RamenEditorRoot.instance.showThisShiireButton(parentToppingcard.gameObject);					
					RamenEditorRoot.instance.showSelectedToppingBase(parentToppingcard.gameObject);
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
					if(RamenEditorMotenashiRoot.instance.isNowAccessingAPI == true) {
						return;
					}					
					RamenEditorMotenashiRoot.instance.showThisShiireButton(parentToppingcard.gameObject);					
					RamenEditorMotenashiRoot.instance.showSelectedToppingBase(parentToppingcard.gameObject);
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
					if(RamenEditorDemaeRoot.instance.isNowAccessingAPI == true) {
						return;
					}					
					RamenEditorDemaeRoot.instance.showThisShiireButton(parentToppingcard.gameObject);					
					RamenEditorDemaeRoot.instance.showSelectedToppingBase(parentToppingcard.gameObject);
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
					if(RamenEditorTowerBossRoot.instance.isNowAccessingAPI == true) {
						return;
					}					
					RamenEditorTowerBossRoot.instance.showThisShiireButton(parentToppingcard.gameObject);					
					RamenEditorTowerBossRoot.instance.showSelectedToppingBase(parentToppingcard.gameObject);
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
					if(RamenEditorTowerNormalRoot.instance.isNowAccessingAPI == true) {
						return;
					}					
					RamenEditorTowerNormalRoot.instance.showThisShiireButton(parentToppingcard.gameObject);					
					RamenEditorTowerNormalRoot.instance.showSelectedToppingBase(parentToppingcard.gameObject);
				}

				// Arming happens after the highlight calls, so a press that returned early leaves
				// phase at WAIT_TAP.
				phase = PHASE.CHECKING_DISTANCE;
				localPosWhenTapBegin = Input.mousePosition;

			}
		}
		else {
			//タップ終了
			if(phase == PHASE.DRAGGING) {
				// Same drop sequence as the material card: clear the cursor, then let the root
				// judge the drop.
				if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
					RamenEditorRoot.instance.setCursor(null);
					RamenEditorRoot.instance.judgeDrop();
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
					RamenEditorMotenashiRoot.instance.setCursor(null);
					RamenEditorMotenashiRoot.instance.judgeDrop();
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
					RamenEditorDemaeRoot.instance.setCursor(null);
					RamenEditorDemaeRoot.instance.judgeDrop();
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
					RamenEditorTowerBossRoot.instance.setCursor(null);
					RamenEditorTowerBossRoot.instance.judgeDrop();
				}
				else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
					RamenEditorTowerNormalRoot.instance.setCursor(null);
					RamenEditorTowerNormalRoot.instance.judgeDrop();
				}
			}

			// There is no CHECKING_DISTANCE branch for toppings because the press already selected
			// the card. Release only resets the phase, the panel and the lock.
			phase = PHASE.WAIT_TAP;
			setDragPanelContentEnable(true);

			if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
				RamenEditorRoot.instance.opLock = false;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
				RamenEditorMotenashiRoot.instance.opLock = false;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
				RamenEditorDemaeRoot.instance.opLock = false;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
				RamenEditorTowerBossRoot.instance.opLock = false;
			}
			else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
				RamenEditorTowerNormalRoot.instance.opLock = false;
			}
		}
	}

	/// <summary>
	/// Fetches the NGUI drag-panel component on this card each call. The call does nothing when the
	/// card has none, so cards without scrolling still work.
	/// </summary>
	void setDragPanelContentEnable(bool b) {

		UIDragPanelContents dragPanelref = gameObject.GetComponent<UIDragPanelContents>();
		if(dragPanelref == null) {
			return;
		}

		dragPanelref.enabled = b;
	}

	/// <summary>
	/// Decides each frame, while a tap is armed, whether the pointer has moved far enough to become
	/// a swipe or a drag. It does nothing while the active root has a dialog open.
	/// </summary>
	void Update () {

		if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
			if(RamenEditorRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {			
			if(RamenEditorMotenashiRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
			if(RamenEditorDemaeRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
			if(RamenEditorTowerBossRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
			if(RamenEditorTowerNormalRoot.instance.isNowOpenDialog) {
				return;
			}
		}

		// Only an armed tap is checked. After a decision the phase leaves CHECKING_DISTANCE, so
		// this block runs at most once per gesture.
		if(phase == PHASE.CHECKING_DISTANCE){

			Vector3 curPos = Input.mousePosition;

			// Example: a press at (100,100) with the pointer now at (130,120) gives a distance of
			// about 36.1, so it is still a possible tap. At (140,120) the distance is about 44.7
			// and a decision is made this frame.
			if(Vector3.Distance(curPos, localPosWhenTapBegin) > checkingDistance) {

				if(type == TYPE.SOZAICARD) {

					// Uses Unity's SendMessage to ask components on this GameObject to run
					// KillLongTapCheck, so moving beyond the threshold cancels a pending long tap.
					gameObject.SendMessage("KillLongTapCheck");

					// Material cards whose item is not a topping cannot be dragged. The gesture
					// ends here with the scroll panel still enabled, so the finger can keep
					// scrolling. The later release finds WAIT_TAP and only resets.
					if(parentSozaicard.skeltonref.itemType != ItemStatus.ITEMTYPE.TOPPING) {							
																
						//スワイプ処理
						phase = PHASE.WAIT_TAP;

						// The lock is freed now, not on release, because this gesture no longer
						// needs it.
						if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
							RamenEditorRoot.instance.opLock = false;
						}
						else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
							RamenEditorMotenashiRoot.instance.opLock = false;								
						}
						else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
							RamenEditorDemaeRoot.instance.opLock = false;								
						}
						else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
							RamenEditorTowerBossRoot.instance.opLock = false;								
						}
						else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
							RamenEditorTowerNormalRoot.instance.opLock = false;								
						}

						return;
					}
				}

				// Compares the movement per axis to tell a mostly horizontal move from the rest.
				float dX = Mathf.Abs(curPos.x - localPosWhenTapBegin.x);
				float dY = Mathf.Abs(curPos.y - localPosWhenTapBegin.y);

				// Example: a move from (100,100) to (150,110) gives dX=50 and dY=10, and 50*0.4=20
				// > 10, so it scrolls the panel. A move to (120,160) gives 8 > 60, which is false,
				// so it goes on to dragging. The split falls near 21.8 degrees from horizontal,
				// since atan(0.4) is about 21.8.
				if(dX * 0.4 > dY) {
					phase = PHASE.SWIPING_SCROLLPANEL;
				}
				else {
					// The lock is freed as soon as the gesture becomes a drag. The drag itself is
					// then tracked by the phase and finished on release.
					if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
						RamenEditorRoot.instance.opLock = false;
					}
					else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
						RamenEditorMotenashiRoot.instance.opLock = false;								
					}
					else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
						RamenEditorDemaeRoot.instance.opLock = false;								
					}
					else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
						RamenEditorTowerBossRoot.instance.opLock = false;								
					}
					else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
						RamenEditorTowerNormalRoot.instance.opLock = false;								
					}

					if(type == TYPE.SOZAICARD && dY < 0f) {
						//スワイプ優先
						phase = PHASE.SWIPING_SCROLLPANEL;
					}
					else {

						// The phase is set before the drag panel is disabled and the drag is
						// started, so a release in the same frame is handled as a drop.
						phase = PHASE.DRAGGING;
						// Stops the NGUI drag-panel component on this card from scrolling the list
						// while the card itself is being dragged. The release path turns it back
						// on.
						setDragPanelContentEnable(false);
						startDragging();
					}
				}
			}
		}
	}

	/// <summary>
	/// Clears the root's current selection state before a drag starts. The root's highlights are
	/// hidden, selectedPlaceNumber is set to -1 and draggingRotation to 0, so the drag starts from
	/// a neutral state. Then the type-specific setup runs.
	/// </summary>
	void startDragging() {

		if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {

			RamenEditorRoot.instance.showSelectedToppingBase(null);
			RamenEditorRoot.instance.showSelectedSozaiBase(null);
			// nothingToppingTapped is reset only for SAKUSEI and TOWERNORMAL. The other three
			// usages instead hide the buy button here.
			RamenEditorRoot.instance.nothingToppingTapped = false;
			RamenEditorRoot.instance.selectedPlaceNumber = -1;
			RamenEditorRoot.instance.draggingRotation = 0;
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {

			RamenEditorMotenashiRoot.instance.showSelectedToppingBase(null);
			RamenEditorMotenashiRoot.instance.showSelectedSozaiBase(null);
			RamenEditorMotenashiRoot.instance.selectedPlaceNumber = -1;
			RamenEditorMotenashiRoot.instance.draggingRotation = 0;
			RamenEditorMotenashiRoot.instance.showThisShiireButton(null);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
			
			RamenEditorDemaeRoot.instance.showSelectedToppingBase(null);
			RamenEditorDemaeRoot.instance.showSelectedSozaiBase(null);
			RamenEditorDemaeRoot.instance.selectedPlaceNumber = -1;
			RamenEditorDemaeRoot.instance.draggingRotation = 0;
			RamenEditorDemaeRoot.instance.showThisShiireButton(null);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
			
			RamenEditorTowerBossRoot.instance.showSelectedToppingBase(null);
			RamenEditorTowerBossRoot.instance.showSelectedSozaiBase(null);
			RamenEditorTowerBossRoot.instance.selectedPlaceNumber = -1;
			RamenEditorTowerBossRoot.instance.draggingRotation = 0;
			RamenEditorTowerBossRoot.instance.showThisShiireButton(null);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
			
			RamenEditorTowerNormalRoot.instance.showSelectedToppingBase(null);
			RamenEditorTowerNormalRoot.instance.showSelectedSozaiBase(null);
			RamenEditorTowerNormalRoot.instance.nothingToppingTapped = false;
			RamenEditorTowerNormalRoot.instance.selectedPlaceNumber = -1;
			RamenEditorTowerNormalRoot.instance.draggingRotation = 0;
		}

		// Runs only after the shared reset above, so the type-specific setup can re-highlight the
		// dragged card.
		switch(type) {
		case TYPE.SOZAICARD:
			startDraggingSozaiCard();
			break;
		case TYPE.TOPPINGCARD:
			startDraggingToppingCard();
			break;
		}
	}

	/// <summary>
	/// Only SAKUSEI and TOWERNORMAL recheck the dialog flag here. If it returns early, the phase
	/// stays DRAGGING, so the release still clears the cursor and calls judgeDrop.
	/// </summary>
	void startDraggingSozaiCard() {
		if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
			if(RamenEditorRoot.instance.isNowOpenDialog) {
				return;
			}
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
			if(RamenEditorTowerNormalRoot.instance.isNowOpenDialog) {
				return;
			}
		}

		// Resets to WAIT_TAP so the later release does not run a drop. The drag panel is still
		// re-enabled on that release.
		if(parentSozaicard == null) {
			phase = PHASE.WAIT_TAP;
			return;
		}

		// Plays the pickup sound before the root is updated.
		SoundManager.PlaySE("se1");

		if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {

			// Marks the drag as coming from the card list rather than from inside the bowl. The
			// topping drag sets this to true.
			RamenEditorRoot.instance.isDragFromDonburiInside = false;

			RamenEditorRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
			RamenEditorRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
			// The cursor shows the skeleton's topping data with the card's icon URL until the
			// release calls setCursor(null).
			RamenEditorRoot.instance.setCursorWithIcon(parentSozaicard.skeltonref.itemToppingDataRef, parentSozaicard.iconURL);
			// SAKUSEI and TOWERNORMAL also hide every buy button while a material card is dragged.
			RamenEditorRoot.instance.showThisShiireButton(null);
			RamenEditorRoot.instance.hideAllShiireButton();
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {

			RamenEditorMotenashiRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
			RamenEditorMotenashiRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
			RamenEditorMotenashiRoot.instance.setCursorWithIcon(parentSozaicard.skeltonref.itemToppingDataRef, parentSozaicard.iconURL);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {

			RamenEditorDemaeRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
			RamenEditorDemaeRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
			RamenEditorDemaeRoot.instance.setCursorWithIcon(parentSozaicard.skeltonref.itemToppingDataRef, parentSozaicard.iconURL);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {

			RamenEditorTowerBossRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
			RamenEditorTowerBossRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
			RamenEditorTowerBossRoot.instance.setCursorWithIcon(parentSozaicard.skeltonref.itemToppingDataRef, parentSozaicard.iconURL);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {

			RamenEditorTowerNormalRoot.instance.isDragFromDonburiInside = false;

			RamenEditorTowerNormalRoot.instance.showSelectedSozaiBase(parentSozaicard.gameObject);
			RamenEditorTowerNormalRoot.instance.sozaiCardSelected(parentSozaicard.skeltonref);
			RamenEditorTowerNormalRoot.instance.setCursorWithIcon(parentSozaicard.skeltonref.itemToppingDataRef, parentSozaicard.iconURL);
			RamenEditorTowerNormalRoot.instance.showThisShiireButton(null);
			RamenEditorTowerNormalRoot.instance.hideAllShiireButton();
		}
	}

	/// <summary>
	/// Starts dragging a topping already placed in the bowl. It requires a RamenEditorToppingCard
	/// on this GameObject whose placement has material data, and returns the phase to WAIT_TAP
	/// otherwise.
	/// </summary>
	void startDraggingToppingCard() {
		RamenEditorToppingCard toppingCardRef = gameObject.GetComponent<RamenEditorToppingCard>();
		if(toppingCardRef == null) {
			phase = PHASE.WAIT_TAP;
			return;
		}
		// A placement without material data has nothing to drag, so the gesture ends. The release
		// then only resets the phase, the panel and the lock.
		if(toppingCardRef.placementDataRef.Sozaidataref == null) {
			phase = PHASE.WAIT_TAP;
			return;
		}

		// Uses a different sound from the material card drag.
		SoundManager.PlaySE("se32");

		if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {

			// Tells the root the item is being lifted out of the bowl. The material card drag sets
			// this flag to false.
			RamenEditorRoot.instance.isDragFromDonburiInside = true;

			RamenEditorRoot.instance.showSelectedToppingBase(null);

			RamenEditorRoot.instance.setCursorWithIcon(toppingCardRef.placementDataRef.Sozaidataref, toppingCardRef.iconURL);

			// Passes the placement's PlaceNumber so the root knows which placed topping is being
			// moved.
			RamenEditorRoot.instance.toppingCardDragBegin(toppingCardRef.placementDataRef.PlaceNumber);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {

			RamenEditorMotenashiRoot.instance.showSelectedToppingBase(null);

			RamenEditorMotenashiRoot.instance.setCursorWithIcon(toppingCardRef.placementDataRef.Sozaidataref, toppingCardRef.iconURL);

			RamenEditorMotenashiRoot.instance.toppingCardDragBegin(toppingCardRef.placementDataRef.PlaceNumber);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {

			RamenEditorDemaeRoot.instance.showSelectedToppingBase(null);

			RamenEditorDemaeRoot.instance.setCursorWithIcon(toppingCardRef.placementDataRef.Sozaidataref, toppingCardRef.iconURL);

			RamenEditorDemaeRoot.instance.toppingCardDragBegin(toppingCardRef.placementDataRef.PlaceNumber);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {

			RamenEditorTowerBossRoot.instance.showSelectedToppingBase(null);

			RamenEditorTowerBossRoot.instance.setCursorWithIcon(toppingCardRef.placementDataRef.Sozaidataref, toppingCardRef.iconURL);

			RamenEditorTowerBossRoot.instance.toppingCardDragBegin(toppingCardRef.placementDataRef.PlaceNumber);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {

			RamenEditorTowerNormalRoot.instance.isDragFromDonburiInside = true;

			RamenEditorTowerNormalRoot.instance.showSelectedToppingBase(null);

			RamenEditorTowerNormalRoot.instance.setCursorWithIcon(toppingCardRef.placementDataRef.Sozaidataref, toppingCardRef.iconURL);

			RamenEditorTowerNormalRoot.instance.toppingCardDragBegin(toppingCardRef.placementDataRef.PlaceNumber);
		}
	}


	void OnDrop (GameObject go){
		
	}

	/// <summary>
	/// Handles a long press on a material card by opening its detail view. The phase is reset
	/// first, so the later release acts as neither a tap nor a drop.
	/// </summary>
	public void OnLongTapped() {

		NetLog.Log.d ("OnLongTapped");
		phase = PHASE.WAIT_TAP;

		// Topping cards and tutorial runs leave the lock held here. The later release frees it.
		if(type != TYPE.SOZAICARD) {
			return;
		}

		if(V2Tutorial.IsTutorial) {
			return;
		}

		// The lock is freed before the detail view opens, so pressing is not blocked after the
		// view closes.
		if(RamenEditorParam.usage == RamenEditorParam.USAGE.SAKUSEI) {
			RamenEditorRoot.instance.opLock = false;
			RamenEditorRoot.instance.OpenSozaiDetailAsZukan(parentSozaicard.skeltonref);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.MOTENASHI) {
			RamenEditorMotenashiRoot.instance.opLock = false;
			RamenEditorMotenashiRoot.instance.OpenSozaiDetailAsZukan(parentSozaicard.skeltonref);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.DEMAE) {
			RamenEditorDemaeRoot.instance.opLock = false;
			RamenEditorDemaeRoot.instance.OpenSozaiDetailAsZukan(parentSozaicard.skeltonref);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
			RamenEditorTowerBossRoot.instance.opLock = false;
			RamenEditorTowerBossRoot.instance.OpenSozaiDetailAsZukan(parentSozaicard.skeltonref);
		}
		else if(RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERNORMAL) {
			RamenEditorTowerNormalRoot.instance.opLock = false;
			RamenEditorTowerNormalRoot.instance.OpenSozaiDetailAsZukan(parentSozaicard.skeltonref);
		}
    }
}
