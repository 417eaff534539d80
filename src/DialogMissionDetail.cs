/*
 * Shows the details of one mission: title, caption, medal, progress gauge, remaining time and
 * reward slots. Show finds the mission by id in the client mission list, passes it (or null) to
 * initMission, and displays the dialog with the caller's onHidden callback. initMission stores the
 * mission in mItem, which Update reads each frame to refresh the countdown label while the mission
 * has a time limit. Reward slots are filled the same way as on the clear dialog. Secret rewards of
 * an uncleared mission are then masked as question marks.
 */
using UnityEngine;
using System;

//　ミッションの詳細ダイアログ
public class DialogMissionDetail : BasicItemUtils
{
	public UILabel title;
	public UILabel description;
	public UISprite medal;
	
	public GameObject gaugeObj;
	public UILabel gaugeLabel;
	public UIFilledSprite gaugeSprite;
	public GameObject timeLimitObj;
	
	/// <summary>
	/// Null until initMission receives a mission; Update does nothing while it is null.
	/// </summary>
	private	ItemClientMission		mItem;
	
	public UILabel timeLeftLabel;
	/// <summary>
	/// 背景
	/// </summary>
	public UISprite bg;
	/// <summary>
	/// ご褒美スロット
	/// </summary>
	public GameObject[] payItem;
	public GameObject isClear;
	
	// Update is called once per frame
	void Update ()
	{
		if (mItem != null && mItem.HasTimeLift)
		{
			// TimeLeft is in milliseconds, so dividing by 1000 gives whole seconds. For 3725000 ms
			// that is 3725 s, which splits into h=1, minutes=2, seconds=5 and shows 1:02:05.
			long leftms = mItem.TimeLeft/1000;
			int h = (int)Math.Floor((double)(leftms/3600));
			int secAfterHours = (int)(leftms - h * 3600);
			int minutes =(int)Math.Floor((double)(secAfterHours/60));
			int seconds = secAfterHours - minutes*60;
			// Whole days from hours; 50 hours gives 2 days, and any day count above zero switches
			// the label to black text giving the days only.
			int day = h/24 ;
			if (mItem.TimeLeft > 0)
			{
				if (day > 0) {
					timeLeftLabel.text = "ミッションは終了まであと"+day+"日";
					timeLeftLabel.color = new Color(0f,0f,0f);
				}
				else if (seconds >= 0)
				{
					// Under one day the label turns red and shows h:mm:ss, padding minutes and
					// seconds below 10 with a zero, so 5 seconds becomes 05.
					timeLeftLabel.color = new Color(1f,0f,0f);
					string secText = string.Empty;
					string minText = string.Empty;
					if(minutes > 9){
						minText = minutes.ToString();
					}
					else{
						minText = "0" + minutes.ToString();
					}
					if(seconds > 9){
						secText = seconds.ToString();
					}
					else{
						secText = "0" + seconds.ToString();
					}
					timeLeftLabel.text = "ミッションは終了まであと"+ h + ":" + minText + ":" + secText;
				}
			}
			else
			{
				// At zero or below, the label reports the mission as ended, in red.
				timeLeftLabel.color = new Color(1f,0f,0f);
				timeLeftLabel.text = "ミッションは終了しました";
			}
		}
	}
	
	public void OnCloseButtonClick()
	{
		DialogManager.Instance.Hide(this);
	}
	
	public static GameObject Show(string missionId,DialogManager.DialogManagerDelegate onHidden = null)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("DialogMissionDetail"));

		// Find returns null when no mission matches, and initMission then writes only the
		// missing-mission texts.
		ItemClientMission item = StatusAccessor.Status.Master.ClientMissionList.Find(
				delegate(ItemClientMission mission) { return mission.MissionId == missionId; });
		obj.GetComponent<DialogMissionDetail>().initMission(item);

		DialogManager.Instance.Show(null, obj, onHidden);
		
		return obj;
	}

	public void initMission(ItemClientMission item)
	{
		if (item == null)
		{
			// Returns before mItem is set, so Update leaves the time label alone.
			title.text = "ミッションが存在していません。";
			description.text = string.Empty;
			return;
		}

		// 初期値は未クリア
		medal.spriteName = "mission_medal2";
		if (item.IsClear)
		{
			if(item.IsLimited)
			{
				medal.spriteName = "mission_medal1";
			}
			else
			{
				medal.spriteName = "mission_medal0";
			}
		}

		if(item.IsLimited)
		{
			bg.spriteName = "mission_c1";
		}
		else
		{
			bg.spriteName = "mission_c0";
		}

		// Update reads this every frame; the countdown block is shown only for timed missions not
		// yet cleared, while Update writes its label for any timed mission.
		mItem = item;
		
		title.text = item.Title;
		description.text = item.Caption.Replace("\\n","\n");

		// 残り日数
		timeLimitObj.SetActive(mItem.HasTimeLift && !mItem.IsClear);
		
		// ゲージ
		gaugeObj.SetActive(item.HasCounter);
		// ゲージ変更
		isClear.SetActive(item.IsClear );
		if (item.HasCounter)
		{
			// A cleared mission shows a full gauge as Value/Value; otherwise the fill is the
			// ratio, so 3 of 10 gives 0.3.
			if (item.IsClear)
			{
				gaugeLabel.text = item.Value + "/" + item.Value;
				gaugeSprite.fillAmount = 1;
			}
			else
			{
				gaugeLabel.text = item.CurrentValue + "/" + item.Value;
				gaugeSprite.fillAmount = (float)item.CurrentValue/(float)item.Value;
			}
		}
		
		// チュートリアルなら 一番最初のミッションだから特殊処理
		if (V2Tutorial.IsTutorial)
		{
			// During the tutorial the mission is always drawn uncleared, overriding the medal,
			// clear mark and gauge set above.
			medal.spriteName = "mission_medal2";
			// ゲージ変更
			isClear.SetActive(false);
			if (item.HasCounter)
			{
				gaugeLabel.text = "0/" + item.Value;
				gaugeSprite.fillAmount = 0;
			}
		}

		// ミッション報酬設定
		NGUIWidgetUtils widget_utils = new NGUIWidgetUtils(gameObject);
		// The slot layout matches the clear dialog: one reward hides slot 1 and moves slot 0 to
		// (0, -195); zero or fewer hides every slot.
		if (item.ItemNum == 1)
		{
			payItem[1].SetActive(false);
			payItem[0].transform.localPosition = new Vector3(0, -195, 0);
		}
		else if (item.ItemNum <= 0)
		{
			for (int p = 0; p < payItem.Length; p++)
			{
				payItem[p].SetActive(false);
			}
		}
		if(item.ItemNum != 0)
		{
			for(int i=0;i<item.ItemNum;i++)
			{
				string itemName = string.Empty;
				// A per-slot helper, so Taste lookups stay inside this reward slot.
				widget_utils = new NGUIWidgetUtils(payItem[i]);
				
				// アイコン 
				GameObject itemIcon = SGUtils.FindRecursive(payItem[i], "ItemIcon");
				if (itemIcon != null)
				{
					// アイコンをロードする　初期は全アイテムアイコン
					TextureLoader.LoadTexture(itemIcon, StatusAccessor.Status.Master.GetItemIconUrl(item.Items[i].TypeId, item.Items[i].ItemId), null,1,true);
				}

				GameObject coinSprite = SGUtils.FindRecursive(payItem[i], "CoinSprite");
				if (coinSprite != null)
				{
					// Hidden by default; the coin case and the secret mask below both reuse this
					// sprite.
					coinSprite.SetActive(false);
				}
				switch (item.Items[i].TypeId)
				{
					// ラーメンスープ
					case ItemType.TYPE_ID__SOUP:
					{
						ItemSoup soup = StatusAccessor.Status.Master.GetItem<ItemSoup>(item.Items[i].TypeId, item.Items[i].ItemId);
						if (soup != null)
						{
							widget_utils.SetLabelText("Taste", soup.Umasa.ToString());
							itemName = soup.ItemName;
						}
						break;
					}
					// ラーメンスープレシピ
					case ItemType.TYPE_ID__SOUP_RECIPE:
					{
						ItemSoupRecipe soup_recipe = (ItemSoupRecipe)StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>(item.Items[i].TypeId, item.Items[i].ItemId);
						if (soup_recipe != null)
						{
							widget_utils.SetLabelText("Taste", soup_recipe.Umasa.ToString());
							
							itemName = soup_recipe.ItemName;
						}
						break;
					}
					// ラーメントッピング
					case ItemType.TYPE_ID__TOPPING:
					{
						ItemTopping topping = StatusAccessor.Status.Master.GetItem<ItemTopping>(item.Items[i].TypeId, item.Items[i].ItemId);
						if (topping != null)
						{
							widget_utils.SetLabelText("Taste", topping.Umasa.ToString());
							itemName = topping.ItemName;
						}
						break;
					}
					// ラーメン麺
					case ItemType.TYPE_ID__NOODLE:
					{
						ItemNoodle noodle = StatusAccessor.Status.Master.GetItem<ItemNoodle>(item.Items[i].TypeId, item.Items[i].ItemId);
						if (noodle != null)
						{
							widget_utils.SetLabelText("Taste", noodle.Umasa.ToString());
							itemName = noodle.ItemName;
						}
						break;
					}
					// ラーメン工房労働力
					case ItemType.TYPE_ID__LABOR:
					{
						// Types with no taste value hide both taste widgets.
						SGUtils.FindRecursive(payItem[i], "TasteBack").SetActive(false);
						SGUtils.FindRecursive(payItem[i], "Taste").SetActive(false);
						ItemLabor labor = StatusAccessor.Status.Master.GetItem<ItemLabor>(item.Items[i].TypeId, item.Items[i].ItemId);
						if (labor != null)
						{
							itemName = labor.ItemName;
						}
						break;
					}
					// ラーメンアバター
					case ItemType.TYPE_ID__AVATAR:
					{
						SGUtils.FindRecursive(payItem[i], "TasteBack").SetActive(false);
						SGUtils.FindRecursive(payItem[i], "Taste").SetActive(false);
						ItemAvatar avatar = StatusAccessor.Status.Master.GetItem<ItemAvatar>(item.Items[i].TypeId, item.Items[i].ItemId);
						if (avatar != null)
						{
							itemName = avatar.ItemName;
						}
						break;
					}
					// 外部コイン
					case ItemType.TYPE_ID__OUTSIDE_COIN:
					{
						SGUtils.FindRecursive(payItem[i], "TasteBack").SetActive(false);
						SGUtils.FindRecursive(payItem[i], "Taste").SetActive(false);
						coinSprite.gameObject.SetActive(true);
						// Coin ids 1 to 3 each pick a sprite and name; any other id leaves the
						// name empty.
						switch (item.Items[i].ItemId)
						{
							case "1":
							{
								coinSprite.GetComponent<UISprite>().spriteName = "prebox_icon_coin_kinka";
								itemName = "キンカ";
								break;
							}
							case "2":
							{
								coinSprite.GetComponent<UISprite>().spriteName = "prebox_icon_coin_kinka_meisei";
								itemName = "名声pt";
								break;
							}
							case "3":
							{
								coinSprite.GetComponent<UISprite>().spriteName = "prebox_icon_coin_ra";
								itemName = "ラーコイン";
								break;
							}
						}
						break;
					}
				}
				GameObject txt = SGUtils.FindRecursive(payItem[i], "LabelPayItemName");
				RamenLabelUtils.setLabelOfItemName2linesInEditor(txt.GetComponent<UILabel>(), itemName);
				
				// 個数
				GameObject itemCount = SGUtils.FindRecursive(payItem[i], "ItemCount");
				// The count is shown with an x prefix, so 3 becomes x3.
				itemCount.GetComponent<UILabel>().text = "x" + item.Items[i].Num;

				CategoryIcon.SetIconActive(payItem[i], item.Items[i].TypeId, item.Items[i].ItemId);

				// お宝未発見
				if(item.Items[i].IsSecret == true && !item.IsClear)
				{
					// A secret reward of an uncleared mission is masked after being filled. The
					// category, taste and count widgets are hidden, the name becomes ？？？, the
					// count is blanked, and the coin sprite shows kyo_itemwaku1_3 in place of the
					// icon.
					GameObject categoryIcon = SGUtils.FindRecursive(payItem[i], "CategoryIcon");
					categoryIcon.SetActive(false);
					
					SGUtils.FindRecursive(payItem[i], "TasteBack").SetActive(false);
					SGUtils.FindRecursive(payItem[i], "Taste").SetActive(false);
					SGUtils.FindRecursive(payItem[i], "CountBack").SetActive(false);
			        txt.GetComponent<UILabel>().text = "？？？";
					itemCount.GetComponent<UILabel>().text = "" ;
				    itemIcon.SetActive(false);
					coinSprite.SetActive(true);
					coinSprite.GetComponent<UISprite>().spriteName = "kyo_itemwaku1_3";
				}
				
			}
		}
	}
}
