/*
 * Shows the session login bonus popup from the static APISessionLoginBonus data. Show instantiates
 * the prefab and runs Init before DialogManager displays it. Init fills the day panels and the
 * special-bonus section, and sets seasonLoginNum. Update then stamps the received days one by one,
 * and closing opens the next bonus dialog in line.
 */
using UnityEngine;

public class DialogSessionLoginBonus : BaseDialog
{
	public UILabel description;
	public GameObject[] loginBonusItemObj;
	public GameObject specialLoginBonusItemObj;
	public GameObject getSpecialLoginBonusItemObj;
	public GameObject specialNextLoginBonusItemObj;
	public GameObject[] stampObj;
	public GameObject specialStampObj;
	public GameObject itemGetPanel;
	public GameObject less7daysObj;
	public GameObject over7daysObj;
	public UILabel over7daysLabel;

	public UILabel untilLoginBonusLabel;

	public GameObject specialBonusGet;
	public GameObject specialBonusChallenge;
	public GameObject notExistBonus;
	public GameObject notExistNextItem;

	UILabel totalLoginLabel;
	bool isAnimation;
	int animeIndex;
	int animationCounter;
	int specialItemCounter;
	/// <summary>
	/// Number of day stamps Update plays; in the 7-or-more layout it is forced to 1.
	/// </summary>
	int seasonLoginNum;

	public void Init()
	{
		// Otherwise nothing is filled and seasonLoginNum stays 0, so Update plays no stamps.
		if (!APISessionLoginBonus.IsFirstLogin) { return; }	// 初回起動時のみ

		description.text = StatusAccessor.Status.ServerStatus.GetString("login_bonus_popup", string.Empty);

		less7daysObj.SetActive (false);
		over7daysObj.SetActive (false);

		int LoginBonusLength = APISessionLoginBonus.LoginBonuss.Length;

		// Keeps the last received index plus one, not a count: if only index 2 is received, the
		// value is 3.
		for (int i = 0; i < APISessionLoginBonus.LoginBonuss.Length; i++) {
			if (APISessionLoginBonus.LoginBonuss [i].IsReceived) {	// 連続ログインの場合
				seasonLoginNum = i + 1;
			}
		}
		// Seven or more entries use the compact layout, which shows only the count and the last
		// entry's item.
		if (LoginBonusLength >= 7) {
			less7daysObj.SetActive (false);
			over7daysObj.SetActive (true);
			over7daysLabel.text = LoginBonusLength.ToString ();
			GameObject itemObj = SGUtils.FindRecursive (over7daysObj, "ItemGetPanel");
			itemObj.GetComponent<ItemGetPanel> ().SetItemEx (APISessionLoginBonus.LoginBonuss[LoginBonusLength - 1].TypeId, 
				APISessionLoginBonus.LoginBonuss[LoginBonusLength - 1].ItemId, 
				APISessionLoginBonus.LoginBonuss[LoginBonusLength - 1].Num, 
				false, false, false);
			seasonLoginNum = 1;
		} else {
			less7daysObj.SetActive (true);
			over7daysObj.SetActive (false);
			for (int i = 0; i < 6; i++) {
				loginBonusItemObj[i].GetComponent<ItemGetPanel> ().SetItemEx (APISessionLoginBonus.LoginBonuss[i].TypeId, 
					APISessionLoginBonus.LoginBonuss[i].ItemId, 
					APISessionLoginBonus.LoginBonuss[i].Num, 
					false, false, false);
			}
		}
		// When reached, shows the earned special item and the next one, or the no-next marker.
		// When not reached, shows the days remaining, or "---" with the no-bonus marker when
		// UntilNextBonus is 0.
		if (APISessionLoginBonus.IsReached) {	// スペシャルなボーナスが受け取れる場合
			specialBonusGet.SetActive (true);
			specialBonusChallenge.SetActive (false);
			GameObject totalLoginLabel = SGUtils.FindRecursive (specialBonusGet, "TotalLogin");
			totalLoginLabel.GetComponent<UILabel> ().text = APISessionLoginBonus.TotalLogin + "日！";
			getSpecialLoginBonusItemObj.GetComponent<ItemGetPanel> ().SetItemEx (
				APISessionLoginBonus.SpecialTypeId, 
				APISessionLoginBonus.SpecialItemId, 
				APISessionLoginBonus.SpecialNum, false, false, false);
			if (APISessionLoginBonus.ExistNextBonus) {
				specialNextLoginBonusItemObj.GetComponent<ItemGetPanel> ().SetItemEx (
					APISessionLoginBonus.NextTypeId, 
					APISessionLoginBonus.NextItemId,
					APISessionLoginBonus.NextNum, false, false, false);
			} else {
				specialNextLoginBonusItemObj.SetActive (false);
				notExistNextItem.SetActive (true);
			}
		} else {
			specialBonusGet.SetActive (false);
			specialBonusChallenge.SetActive (true);
			GameObject totalLoginLabel = SGUtils.FindRecursive (specialBonusChallenge, "TotalLogin");
			totalLoginLabel.GetComponent<UILabel>().text = APISessionLoginBonus.TotalLogin + "日！";
			if (APISessionLoginBonus.UntilNextBonus != 0) {
				untilLoginBonusLabel.text = APISessionLoginBonus.UntilNextBonus + "日";
			} else {
				specialLoginBonusItemObj.SetActive (false);
				notExistBonus.SetActive (true);
				untilLoginBonusLabel.text = "---";
			}
		}
		// Runs in both branches, so the next special item is set even when its panel was hidden
		// above.
		specialLoginBonusItemObj.GetComponent<ItemGetPanel>().SetItemEx(
			APISessionLoginBonus.NextTypeId, 
			APISessionLoginBonus.NextItemId,
			APISessionLoginBonus.NextNum, false, false, false);

		animeIndex = 0;
		animationCounter = 0;
	}

	/// <summary>
	/// Day stamps play every 6 frames while animeIndex &lt; seasonLoginNum. The special stamp plays
	/// when specialItemCounter reaches seasonLoginNum * 7: with 3, day stamps fire on animated
	/// frames 1, 7 and 13 and the special one on frame 21. With 0, the counter passes 0 before the
	/// check, so the special stamp never plays.
	/// </summary>
	void Update()
	{
		if (isAnimation) {
			if (less7daysObj.activeSelf) {
				if (animeIndex < seasonLoginNum) {
					if (animationCounter % 6 == 0) {
						GameObject spriteObj = SGUtils.FindRecursive (stampObj [animeIndex], "Sprite");
						spriteObj.SetActive (true);
						TweenAlpha comp = stampObj [animeIndex].GetComponent<TweenAlpha> ();
						comp.Play (true);
						Animation anime = stampObj [animeIndex].GetComponent<Animation> ();
						anime.Play ();
						++animeIndex;
					}
					++animationCounter;
				}
			}
			++specialItemCounter;
			if (specialItemCounter == seasonLoginNum * 7) {
				GameObject spriteObj = SGUtils.FindRecursive (specialStampObj, "Sprite");
				spriteObj.SetActive (true);
				TweenAlpha comp = specialStampObj.GetComponent<TweenAlpha> ();
				comp.Play (true);
				Animation anime = specialStampObj.GetComponent<Animation> ();
				anime.Play ();
			}
		} else {
			// Stamping begins the frame after no iTween component remains on this object.
			if (gameObject.GetComponent<iTween>() == null) {
				isAnimation = true;
			}
		}
	}

	public static GameObject Show()
	{
		GameObject dialog = Instantiate(Resources.Load("DialogSessionLoginBonus")) as GameObject;

		DialogSessionLoginBonus dialogSessionLoginBonus = dialog.GetComponent<DialogSessionLoginBonus>();
		dialogSessionLoginBonus.Init();

		DialogManager.Instance.Show(null, dialog);

		return dialog;
	}

	/// <summary>
	/// Opens the next dialog: the beginner bonuses if any exist, else the event bonus when
	/// EventItemId is not "0", else the regular login bonus.
	/// </summary>
	void OnPressClose()
	{
		DialogManager.Instance.Hide(this, null);

		if (APISessionLoginBonus.BeginnerLoginBonuss != null && APISessionLoginBonus.BeginnerLoginBonuss.Length > 0) {
			DialogBeginnerLoginBonus.Show();
		} else {
			if (APISessionLoginBonus.EventItemId != "0") {
				DialogEventBonus.Show();
			} else {
				DialogLoginBonus.Show();
			}
		}
	}

	public override void PressBack() {
		OnPressClose();
	}
}
