/*
 * Shows the mission clear dialog for one mission and its reward slots. Show instantiates the
 * prefab and sets the BaseDialog ribbon and a shown-callback that plays the clear voice. It then
 * fills the content from the client mission list and hands the dialog to DialogManager with the
 * caller's onHidden callback. initMission sets the title, text and background for limited or
 * normal missions. It then fills each reward slot with an icon, name, count and category icon
 * according to the reward's type.
 */
using UnityEngine;

//　ミッションクリアダイアログ
[RequireComponent(typeof(BaseDialog))]
public class DialogMissionClear : MonoBehaviour
{	
	/// <summary>
	/// Set in Awake to the most recently created dialog; nothing here clears it.
	/// </summary>
	public static DialogMissionClear Instance;

	public UILabel title;
	public UILabel description;
	public UISprite bg;
	/// <summary>
	/// Reward slots; the layout code reads index 0 and 1 directly, so at least two are needed.
	/// </summary>
	public GameObject[] payItem;

	public string missionId;

	void Awake()
	{
		Instance = this;
	}

	public static GameObject Show(string iMissionId,DialogManager.DialogManagerDelegate onHidden = null)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Dialogs/DialogMissionClear"));

		if (obj != null)
		{
			DialogMissionClear dialog = obj.GetComponent<DialogMissionClear>();
			dialog.GetComponent<BaseDialog>().hasRibbon = true;
			dialog.GetComponent<BaseDialog>().OnShownDialog = PlayVoice;
			ItemClientMission item = StatusAccessor.Status.Master.ClientMissionList.GetMission(iMissionId);
			// When the id is not found, initMission is not called and the prefab's own texts stay
			// as they are.
			if (item != null)
			{
				obj.GetComponent<DialogMissionClear>().initMission(item);
			}

			DialogManager.Instance.Show(null, obj, onHidden);
		}
		return obj;
	}

	private static void PlayVoice()
	{
		Loader.Instance.voiceLoader.Play("MISSION_CLEAR");
	}

	public void OnPressButton(System.Object value)
	{
		DialogManager.Instance.Hide(this);
	}

	public void initMission(ItemClientMission item)
	{
		if (item == null)
		{
			// Reached only through direct callers, since Show skips a missing mission.
			title.text = "ミッションが存在していません。";
			description.text = string.Empty;
			return;
		}
		
		missionId = item.MissionId;
		
		title.text = item.Title;
		// The master text stores line breaks as the two characters backslash and n; they become
		// real newlines here.
		description.text = item.ClearText.Replace("\\n","\n");

		if(item.IsLimited)
		{
			bg.spriteName = "mission_c1";
		}
		else
		{
			bg.spriteName = "mission_c0";
		}

		// ミッション報酬設定
		NGUIWidgetUtils widget_utils = new NGUIWidgetUtils(gameObject);
		// With one reward the second slot is hidden and the first moved to (0, -195); with zero or
		// fewer every slot is hidden. Two or more leave the prefab layout untouched.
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
		// Negative counts pass this test, but the loop below then runs zero times.
		if(item.ItemNum != 0)
		{
			for(int i=0;i<item.ItemNum;i++)
			{
				string itemName = string.Empty;
				// A helper scoped to this slot, so label lookups by name stay inside it.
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
					// The coin sprite starts hidden in every slot, and only the outside coin case
					// turns it back on.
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
							// SetLabelText searches the current slot by name.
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
						// Labour, avatar and coin rewards have no taste value, so the taste label
						// and its back are hidden.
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
						// Ids other than 1, 2 and 3 leave the sprite as the prefab has it and the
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
				// The name, empty when the master lookup returned null, goes into the name label.
				RamenLabelUtils.setLabelOfItemName2linesInEditor(txt.GetComponent<UILabel>(), itemName);
				
				// 個数
				GameObject itemCount = SGUtils.FindRecursive(payItem[i], "ItemCount");
				// The count is shown with an x prefix, so 3 becomes x3.
				itemCount.GetComponent<UILabel>().text = "x" + item.Items[i].Num;

				CategoryIcon.SetIconActive(payItem[i], item.Items[i].TypeId, item.Items[i].ItemId);
			}
		}
	}
}
