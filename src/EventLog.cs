/*
 * Shows the player's event log. Each time the scene is shown, a fresh copy of displayUnit becomes
 * the scrolling list window and the log is requested. A successful reply produces one row per
 * event, with a date label and a message that MessageCreate builds from the event type and its
 * option string. The window is destroyed when the scene hides. Tapping a name is handled by
 * EventLogButton, which receives the event's friend id.
 */
using System;
using MiniJSON;
using UnityEngine;

public class EventLog : SceneController 
                      , APIBase.IAPIBaseEventHandler
{
    private const string CEventGa = "が";
    private const string CEventCount = "回";

    private const string CEventHelp1 = "手伝ってくれて";
    private const string CEventHelp2 = "キンカ増えた";
    private const string CEventHelp3 = "が手伝ってくれた";
    private const string CEventEating = "食べてくれた";

    private const string CEventNormalPresent = "が具材をくれた";
    private const string CEventFreePresent = "がプレゼントをくれた";
    private const string CEventPresent1 = "が";
    private const string CEventPresent2 = "をくれた";
    private const string CEventPresent3 = "プレゼント";

    private const string CEventBattleWin = "と戦って、勝利した！";
    private const string CEventBattleLose = "と戦って、敗北した...";
    private const string CEventBattleDraw = "と戦って、引き分けた";

    private const string CEventInvited = "さんからラーとも申請が来たよ！";

    private const string CEventReceivedPresent1 = "から";
    private const string CEventReceivedPresent2 = "が届いた";
    private const string CEventReceivedThanks = "にお礼された";

	/// <summary>
	/// Base date for the event times, which the reply gives as milliseconds since the Unix epoch.
	/// </summary>
	private DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	
	public GameObject eventLogUnit;	
    public GameObject displayUnit;
	public GameObject displayWindow;
	
	public UIDragPanelContents dragField;
	public UILabel eventLabel;

	void start()
	{
		Disabler.Show(true,true);
		APIEventlogGetEventlog2.Exec(this);
	}

	#region SceneController
	protected override string GetSoundName()
	{
		return "bgm01_base_rough";
	}
	#endregion
	
	// 表示された
	public override void OnShowScene (RamenPacket packet)
	{
        // A new window each time the scene is shown; ClearStatus destroys it on hide, so rows from
        // earlier visits do not pile up.
        displayWindow = (GameObject)GameObject.Instantiate(displayUnit);
        displayWindow.transform.parent = transform;
        displayWindow.transform.localScale = Vector3.one;
        displayWindow.transform.localPosition = Vector3.zero;

        // The drag area is pointed at the new window's panel so it scrolls this copy.
        dragField.draggablePanel = displayWindow.GetComponent<UIDraggablePanel>();

		APIEventlogGetEventlog2.Exec(this);
	}

	public override void OnHideScene (RamenPacket packet)
	{
		ClearStatus();
	}	

	// メモリ解放
	public override void ClearStatus()
	{
		// Unity's object test is false when the window was never created or is already destroyed.
		if (displayWindow)
        {
            GameObject.Destroy(displayWindow);
        }
	}
	
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if(iSender is APIEventlogGetEventlog2)
		{
			if(iSuccess)
			{
				Disabler.Hide();
				
				// With no events, the label shows guidance text and no rows are created.
				if(APIEventlogGetEventlog2.ItemCount == 0)
				{
					eventLabel.text = "出来事はまだありません\n\nラーとも(ラーメン魂の友達)が手伝ってくれたり\n食べてくれたことなどが表示されるよ。\nラーともは、下部メニューボタン\n｢ラーとも｣から作れるよ。";
				}
				else
				{
					eventLabel.text = string.Empty;
					
					GameObject obj = null;
					
					string frId;
					string frName;
					int type;
					string opt;

					long epocheMill = 0;

					for ( int i=0; i<APIEventlogGetEventlog2.ItemCount; i++)
					{
						obj = (GameObject)GameObject.Instantiate(eventLogUnit);
						
						if(obj != null)
						{
							// Parenting under the window puts the row inside the grid that is
							// repositioned after the loop.
							obj.transform.parent = displayWindow.transform;
							obj.transform.localScale = Vector3.one;
							obj.transform.localPosition = Vector3.zero;
							
							frId = APIEventlogGetEventlog2.EventItems[i].FriendMixiId;
							frName = APIEventlogGetEventlog2.EventItems[i].FriendName;
							type = APIEventlogGetEventlog2.EventItems[i].EventType;
							opt = APIEventlogGetEventlog2.EventItems[i].Opt;

							epocheMill = APIEventlogGetEventlog2.EventItems[i].EventMSec;
														
							// MessageCreate also puts the name into the row's Text label and binds
							// its drag; that text is then replaced with the trimmed full message.
							string S = MessageCreate(obj, frId, frName, type, opt);
							
							// Milliseconds become a UTC time that is then moved nine hours
							// forward; 0 ms becomes 1970-01-01 00:00 UTC and shows as "01/01
							// 09:00".
							DateTime dt = unixEpoch.AddMilliseconds(epocheMill);
							dt = dt.AddHours(9);

							// Format is MM/DD hh:mm with no year.
							obj.transform.FindChild("Date").GetComponent<UILabel>().text = dt.Month.ToString("00") + "/" + dt.Day.ToString("00") + " " + dt.Hour.ToString("00") + ":" + dt.Minute.ToString("00");
							obj.transform.FindChild("Text").GetComponent<UILabel>().text = SGUtils.TrimmingText(S);

							// The name button uses this id to open that friend; see
							// EventLogButton.
							obj.transform.FindChild("Text").GetComponent<EventLogButton>().userId = frId;

							// Zero-padded index names ("0000", "0012") compare in log order, so
							// name-based sorting keeps the rows as received.
							obj.name = i.ToString("0000");
						}
					}
					// Lays out the rows once, after all of them exist.
					displayWindow.GetComponent<UIGrid>().Reposition();
				}
				
				Transition.Hide(0);
			}
		}
	}
	
	public string MessageCreate(GameObject go, string frId, string frName, int type, string opt)
	{
		string[] opts;
		string S = null;
		string T = null;
			
		// System entries show the name plain; friend names are wrapped in NGUI colour tags.
		if(frId == "__SYSTEM__")
		{
			S = frName;
		}
		else
		{
			S = "[0000FF]" + frName + "[000000]";
		}

		UILabel txt = go.transform.FindChild("Text").GetComponent<UILabel>();

		if (txt != null)
		{
			// The name is written first, so a row whose Text lacks UIDragPanelContents shows and
			// returns just the name.
			txt.text = S;
		}

		UIDragPanelContents dragField = go.transform.FindChild("Text").GetComponent<UIDragPanelContents>();

        // Only rows with the drag component get their drag panel bound and the event-specific text
        // appended.
        if (dragField != null)
		{
			dragField.draggablePanel = displayWindow.GetComponent<UIDraggablePanel>(); 

			switch (type)
			{
				case 1:
					// opt holds two comma-separated values; opts[1] is placed before the count
					// word and opts[0] before the gain text.
					opts = opt.Split(',');
					S = S + CEventGa + opts[1] + CEventCount + CEventHelp1 + opts[0] + CEventHelp2;
					break;

				case 2:
					// opt is used as-is for the count.
					S = S + CEventGa + opt + CEventCount + CEventEating;
					break;
	
				case 3:
                    {
					
					
					// Needs at least four fields. opts[1] picks the lookup table, and opts[2] and
					// opts[3] are the lookup keys. Type "3" is looked up as type "1" but gets a
					// different suffix. Type "8" matches a shop template right whose ItemId equals
					// opts[3].
					opts = opt.Split(',');
					ItemBaseItem item = null;
					
					if(opts!=null && opts.Length>3)
					{
	
						if(opts[1] == "1")
						{
							item = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>(opts[1], opts[2], opts[3]);
						}

						if(opts[1] == "2")
						{
							item = StatusAccessor.Status.GetItemInDictionary<ItemNoodle>(opts[1], opts[2], opts[3]);
						}
						
						if(opts[1] == "3")
						{
							item = StatusAccessor.Status.GetItemInDictionary<ItemSoupRecipe>("1", opts[2], opts[3]);
						}	
						
						if(opts[1] == "4")
						{
							item = StatusAccessor.Status.GetItemInDictionary<ItemTopping>(opts[1], opts[2], opts[3]);
						}	
						
						if(opts[1] == "5")
						{
							item = StatusAccessor.Status.GetItemInDictionary<ItemBaseItem>(opts[1], opts[2], opts[3]);
						}
						
						if(opts[1] == "6")
						{
							item = StatusAccessor.Status.GetItemInDictionary<ItemLabor>(opts[1], opts[2], opts[3]);
						}
						
						if(opts[1] == "7")
						{
							item = StatusAccessor.Status.GetItemInDictionary<ItemAvatar>(opts[1], opts[2], opts[3]);
						}	

						if(opts[1] == "8")
						{
							item = StatusAccessor.Status.Master.ShopTemplateRightsList.Find((ItemShopTemplateRights irights)=>{return irights.ItemId == opts[3];});
						}						
						
						// An unknown type or an item that is not found falls back to the generic
						// present word.
						if(item == null)
						{
							T = CEventPresent3;
						}
						else
						{
							T = item.ItemName;
							
							if(opts[1] == "1")
							{
								T = T + "(レシピ)";
							}
							else if(opts[1] == "3")
							{
								T = T + "(完成済)";
							}
						}
					}
					else
					{
						T = CEventPresent3;
					}
					
					S = S + CEventGa + T + CEventPresent2;
					break;
                    }
				case 4:
					// Only W, L and D add a result; any other opt leaves just the name.
					switch (opt)
					{
						case "W":
							S = S + CEventBattleWin;
							break;
							
						case "L":
							S = S + CEventBattleLose;
							break;
							
						case "D":
							S = S + CEventBattleDraw;
							break;
							
						default:
							break;
					}
					break;
				
				case 5:
					
					S = S + CEventInvited;
					break;
					
				case 6:
					
					opts = opt.Split(',');
					
					// Needs at least three fields; opts[0] and opts[2] name the item, and the
					// generic present word is used when there are fewer fields or no name is
					// found.
					if(opts!=null && opts.Length>2)
					{
						T = StatusAccessor.Status.Master.GetItemName(opts[0], opts[2]);

						if(T == null)
						{
							T = CEventPresent3;
						}
					}
					else
					{
						T = CEventPresent3;
					}
					
					S = S + CEventReceivedPresent1 + T + CEventReceivedPresent2;
					break;
					
				case 7:
					
					S = S + CEventReceivedThanks;
					break;

				// Unknown event types produce the name only.
				default:
					break;				
			}
        }
		
		return S;
	}

    void OnClose()
    {
        RemoveSelf(new RamenPacket());
    }
}
