/*
 * Static helpers for display text, the Transform hierarchy, date and duration strings,
 * PlayerPrefs, and labor-skill bonus calculations. The width-based text trimming relies on
 * GetByteSize. The bonus methods read shared state through StatusAccessor.Status: work slots list
 * equipped skill ids, the master LaborSkill list holds each skill's command strings, and
 * server-adjusted time from APIBase decides whether timed skills are still active. Commands are
 * parsed on every call as "conditions*value". Each condition is a two-letter code followed by an
 * id, and conditions are joined by '&' for all-of or, in LaborSkillCluc only, by '|' for any-of.
 * Results are either rates multiplied from 1 or amounts summed from 0.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class SGUtils
{
	public static string TrimmingText(string iSource)
	{
		return iSource;
	}

	/// <summary>
	/// Returns iSource unchanged when its GetByteSize count is at most iMaxByteSize. Otherwise it
	/// walks the characters, adding each one's 1 or 2 bytes, and cuts once the bytes counted before
	/// index i reach iMaxByteSize - 2, which leaves two bytes for iEndText. Example with max 10 and
	/// "abcdefghijkl" (12 bytes): at i = 8 the count is 8, so the result is the first 8 letters
	/// plus "…".
	/// </summary>
	public static string GetTrimmingText(string iSource, int iMaxByteSize, string iEndText = "…")
	{
		if (GetByteSize(iSource) > iMaxByteSize) {
			int byteCount = 0;
			for (int i = 0; i < iSource.Length; i++) {
				// Exact hit: the characters before i fill the budget exactly, so all of them are
				// kept.
				if (byteCount == iMaxByteSize - 2) {
					return iSource.Substring(0, i) + iEndText;
				} else if (byteCount > iMaxByteSize - 2) {
					return iSource.Substring(0, i - 1) + iEndText;
				} else {
					byteCount += GetByteSize(iSource.Substring(i, 1));
				}
			}
			return iSource;
		} else {
			return iSource;
		}
	}

	/// <summary>
	/// Measures display width by testing each UTF-16 char on its own. A char in the cached class
	/// weighs 1: halfwidth katakana U+FF61–U+FF9F, ASCII letters and digits, the ASCII punctuation
	/// ranges, and ¥. Every other char, such as fullwidth kana, weighs 2. Example: "aあ1" gives 1 +
	/// 2 + 1 = 4. A character outside the BMP is two chars and so weighs 4, and an empty string
	/// gives 0.
	/// </summary>
	public static int GetByteSize(string iString)
	{
		// The regex is built on the first call and reused by every later call through the static
		// field.
		if (regex_hankana == null) {
			regex_hankana = new Regex("[\uFF61-\uFF9Fa-zA-Z0-9!-/:-@¥[-`{-~]");
		}
		int byteCount = 0;
		for (int i = 0; i < iString.Length; i++) {
			if (regex_hankana.IsMatch(iString.Substring(i, 1))) {
				byteCount += 1;
			} else {
				byteCount += 2;
			}
		}
		return byteCount;
	}

	/// <summary>
	/// Cached character class for GetByteSize; it is null until GetByteSize first runs.
	/// </summary>
	static Regex regex_hankana;

	#region PrivateMethod
	/// <summary>
	/// Searches depth first. It first asks Transform.Find for a direct child named iName, and only
	/// if there is none does it recurse into each child in index order, returning the first hit. A
	/// match deep inside an earlier child therefore wins over a shallower match under a later
	/// sibling. Because Transform.Find treats '/' as a path separator, iName may also be a relative
	/// path, tried at each level. A null iGameObject yields null.
	/// </summary>
	static GameObject FindRecursiveCoroutine(GameObject iGameObject, string iName)
	{
		GameObject targetGameObject = null;
		if (iGameObject != null) {
			Transform targetTransform = iGameObject.transform.Find(iName);
			if (targetTransform == null) {
				int childCount = iGameObject.transform.childCount;
				for (int i = 0; i < childCount; i++) {
					Transform childTransform = iGameObject.transform.GetChild(i);
					GameObject childGameObject = FindRecursiveCoroutine(childTransform.gameObject, iName);
					if (childGameObject != null) {
						targetGameObject = childGameObject;
						break;
					}
				}
			} else {
				targetGameObject = targetTransform.gameObject;
			}
		}
		return targetGameObject;
	}
	#endregion

	public static GameObject FindRecursive(GameObject iGameObject, string iName)
	{
		return FindRecursiveCoroutine(iGameObject, iName);
	}

	/// <summary>
	/// 再帰探索による子供の検索.
	/// </summary>
	public static T FindRecursive<T>(GameObject iGameObject, string iName) where T: Component
	{
		GameObject go = FindRecursive(iGameObject, iName);
		if (go == null) {
			return null;
		}
		// Only the first object found by name is checked, so if it lacks a T this returns null
		// even when a deeper object with the same name has one.
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Formats epoch milliseconds as month and day in UTC and, unlike the methods below, adds no
	/// offset. For example, 0 gives "1月1日". Numbers are not zero-padded.
	/// </summary>
	public static string GetDateStrMonthDayByMilliSeconds(long iMS)
	{
		var dateTime = UNIX_EPOCH.AddMilliseconds(iMS);
		return dateTime.Month + "月" + dateTime.Day + "日";
	}

	/// <summary>
	/// Adds a fixed nine hours to the UTC time before formatting, with no daylight-saving rule. For
	/// example, 0 ms gives "1月1日9時0分". Minutes are not padded, so five past the hour shows as "5分".
	/// </summary>
	public static string GetDateStrMonthDayHourMinutesByMilliSeconds(long iMS)
	{
		var dateTime = UNIX_EPOCH.AddMilliseconds(iMS);
		dateTime = dateTime.AddHours(9);
		return dateTime.Month + "月" + dateTime.Day + "日" + dateTime.Hour + "時" + dateTime.Minute + "分";
	}

	/// <summary>
	/// Uses the same nine-hour shift as above with the year in front; for example, 0 ms gives
	/// "1970年1月1日9時0分".
	/// </summary>
	public static string GetDateStrYearMonthDayHourMinuteByMilliSeconds(long iMS)
	{
		var dateTime = UNIX_EPOCH.AddMilliseconds(iMS);
		dateTime = dateTime.AddHours(9);
		return dateTime.Year + "年" + dateTime.Month + "月" + dateTime.Day + "日" + dateTime.Hour + "時" + dateTime.Minute + "分";
	}

	/// <summary>
	/// Twelve-hour form with the day only. Hours 12–23 become 午後 0–11 and hours 0–11 stay 午前 0–11,
	/// so noon prints as 午後0時 and midnight as 午前0時. Example: 3600000 ms is 10:00 after the shift,
	/// giving "1日午前10時0分".
	/// </summary>
	public static string GetDateStrDayHourMinutesByMilliSeconds(long iMS)
	{
		var dateTime = UNIX_EPOCH.AddMilliseconds(iMS);
		dateTime = dateTime.AddHours(9);
		if (dateTime.Hour >= 12) {
			return dateTime.Day + "日" + "午後" + (dateTime.Hour-12) + "時" + dateTime.Minute + "分";
		}
		else {
			return dateTime.Day + "日" + "午前" + dateTime.Hour + "時" + dateTime.Minute + "分";
		}
	}

	/// <summary>
	/// Base of every date conversion here. The Utc kind carries through AddMilliseconds, so the
	/// nine-hour shift is applied to a UTC value.
	/// </summary>
	static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Same as GetDateStrDayHourMinutesByMilliSeconds with the month in front. Example: 46800000 ms
	/// is 13:00 UTC and 22:00 after the shift, giving "1月1日午後10時0分".
	/// </summary>
	public static string GetDateStrMonthDayHourMinutesByMills(long iMS)
	{
		var dateTime = UNIX_EPOCH.AddMilliseconds(iMS);
		dateTime = dateTime.AddHours(9);
		if (dateTime.Hour >= 12) {
			return dateTime.Month + "月" + dateTime.Day + "日" + "午後" + (dateTime.Hour-12) + "時" + dateTime.Minute + "分";
		} else {
			return dateTime.Month + "月" + dateTime.Day + "日" + "午前" + dateTime.Hour + "時" + dateTime.Minute + "分";
		}
	}

	/// <summary>
	/// Example: 3725 gives "1時間 2分 5秒".
	/// </summary>
	public static string getTimeStringBySeconds(long iSec, bool iIsOmitMin = false, bool iIsOmitSec = false, bool iExistSec = true)
	{
		// Integer division already floors non-negative input, so the Math.Floor calls leave the
		// value unchanged. Hours are not wrapped into days, so 90000 gives 25 hours.
		int hour = (int)Math.Floor((double)(iSec / 3600));
		int secAfterHours = (int)(iSec - hour * 3600);
		int minutes = (int)Math.Floor((double)(secAfterHours / 60));
		int seconds = secAfterHours - minutes * 60;
		string timeString = string.Empty;
		if (hour > 0) {
			timeString += hour.ToString() + "時間 ";
		}

		// iIsOmitMin drops the minutes only when they are zero; nonzero minutes always print.
		// Example: 3600 with iIsOmitMin and iIsOmitSec set gives "1時間", while the defaults give
		// "1時間 0分 0秒".
		if (minutes != 0 || iIsOmitMin == false) {
			timeString += minutes.ToString() + "分 ";
		}
		
		// With iExistSec false, seconds are left out whatever their value, so 3725 gives "1時間 2分".
		if (iExistSec) {
			if (seconds != 0 || iIsOmitSec == false) {
				timeString += seconds.ToString() + "秒 ";
			}
		}

		// Every piece ends with a space, so cutting the last character strips the trailing one.
		// When nothing was added, for example 0 with both omit flags set, Length - 1 is -1 and the
		// empty string is returned instead of calling Substring.
		int len = timeString.Length - 1;
		if (len > 0) {
			timeString = timeString.Substring(0, len);
		} else {
			timeString = string.Empty;
		}

		return timeString;
	}

	/// <summary>
	/// 回収の可能時間用文字列
	/// </summary>
	public static string getDeliveryTimeStringBySeconds(long iSec)
	{
		// Unlike getTimeStringBySeconds, zero minutes are always skipped, seconds appear only when
		// there is no whole hour, and the trailing space is not trimmed. Examples: 3725 gives "1時間
		// 2分 ", 65 gives "1分 5秒", and 0 gives an empty string.
		int hour = (int)Math.Floor((double)(iSec / 3600));
		int secAfterHours = (int)(iSec - hour * 3600);
		int minutes = (int)Math.Floor((double)(secAfterHours / 60));
		int seconds = secAfterHours - minutes * 60;
		string timeString = string.Empty;
		if (hour > 0) {
			timeString += hour.ToString() + "時間 ";
		}

		if (minutes != 0) {
			timeString += minutes.ToString() + "分 ";
		}
		
		if (hour <= 0) {
			if (seconds != 0) {
				timeString += seconds.ToString() + "秒";
			}
		}

		return timeString;
	}

	/// <summary>
	/// Shows only the largest whole unit, truncated: 90000 gives "1日", 7199 gives "1時間", and 119
	/// gives "1分". Below 60 seconds the result is "0分", unless iZeroIsLessOne is set, which gives
	/// "1分以内" instead.
	/// </summary>
	public static string getMinimumTimeStringBySeconds(long iSec, bool iZeroIsLessOne = false)
	{
		if (iSec >= 86400) {
			return (iSec / 86400) + "日";
		} else if (iSec >= 60 * 60) {
			return iSec / (60 * 60) + "時間";
		} else {
			if (iZeroIsLessOne && iSec < 60) {
				return "1分以内";
			}
			return iSec / 60 + "分";
		}
	}

	public static void DestroyChildren(GameObject iTarget)
	{
		// Destroy will NOT occur immediately.
		int childCount = iTarget.transform.childCount;
		// Because destruction is deferred, the children still count in childCount and can still be
		// found until the frame ends, so children added right after this call sit beside the old
		// ones for that frame.
		for (int i = childCount-1; i >= 0; i--) {
			UnityEngine.Object.Destroy(iTarget.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Returns false and does nothing when the first child carries a TextureLoader whose Url equals
	/// iURL, so repeated calls with the same URL keep the current image. Only the first child is
	/// inspected, and iIsForthLoad skips the check. Otherwise it destroys every child, starts a new
	/// load under iTarget, and returns true.
	/// </summary>
	public static bool DestoroyChildrenAndLoadTexture(GameObject iTarget, string iURL, TextureLoader.OnTextrueLoadedDelegate iOnLoaded = null, bool iIsShowIndicator = true, bool iIsForthLoad = false)
	{

		if (!iIsForthLoad && iTarget.transform.childCount > 0) {
			TextureLoader loader = iTarget.transform.GetChild(0).GetComponent<TextureLoader>();
			if (loader != null) {
				if (loader.Url == iURL) {
					return false;
				}
			}
		}
		DestroyChildren(iTarget);
		TextureLoader.LoadTexture(iTarget, iURL, iOnLoaded, 1, false);
		return true;
	}

	#region バナー
	/// <summary>
	/// Destroys every child of parentTransform except go itself. go must be non-null because its
	/// transform is read before the parent check, while a null parent makes the call do nothing.
	/// Destruction is deferred as in DestroyChildren.
	/// </summary>
	public static void DestroyOtherGameObject (Transform parentTransform, GameObject go){
		Transform parent     = parentTransform;
		Transform childTrans = go.transform;
		if(parent != null){
			for (int i=parent.childCount-1; i>=0; i--) {
				childTrans = parent.GetChild(i);
				if(childTrans != null && childTrans != go.transform){
					UnityEngine.Object.Destroy(childTrans.gameObject);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Builds a "?t=" suffix from server-adjusted epoch milliseconds counted in iSecond-long
	/// buckets. Every call inside one window gives the same text, and the next window gives a value
	/// one higher. Example with the default 60: 120000 ms and 179999 ms both give "?t=2". iSecond
	/// must be positive, because zero makes the long division throw.
	/// </summary>
	public static string GetRamdomURLStr (int iSecond = 60){
		long val = APIBase.GetEpochMillsAdjustServer();
		return "?t="+(val/(iSecond*1000));
	}

	/// <summary>
	/// Gives the same bucket value as GetRamdomURLStr but starts with '&amp;', for appending after
	/// a query string that already exists.
	/// </summary>
	public static string GetRamdomURLStrAmp (int iSecond = 60){
		long val = APIBase.GetEpochMillsAdjustServer();
		return "&t="+(val/(iSecond*1000));
	}

	/// <summary>
	/// Tests whether searchString begins with any kana in the hiragana row headed by firstString.
	/// Voiced, semi-voiced and small forms are grouped with their row. Example: firstString "は" and
	/// searchString "ぱん" returns true. firstString must be one of the ten row heads in the switch.
	/// </summary>
	public static bool StringFirstFilter (string firstString, string searchString){
		string[] arr = null;
		switch (firstString.ToString ()) {
		case "あ":
			arr = new string[]{ "あ", "い", "う", "え", "お" };
			break;
		case "か":
			arr = new string[]{ "か", "き", "く", "け", "こ", "が", "ぎ", "ぐ", "げ", "ご" };
			break;
		case "さ":
			arr = new string[]{ "さ", "し", "す", "せ", "そ", "ざ", "じ", "ず", "ぜ", "ぞ" };
			break;
		case "た":
			arr = new string[]{ "た", "ち", "つ", "て", "と", "だ", "ぢ", "づ", "で", "ど", "っ" };
			break;
		case "な":
			arr = new string[]{ "な", "に", "ぬ", "ね", "の" };
			break;
		case "は":
			arr = new string[]{ "は", "ひ", "ふ", "へ", "ほ", "ば", "び", "ぶ", "べ", "ぼ", "ぱ", "ぴ", "ぷ", "ぺ", "ぽ" };
			break;
		case "ま":
			arr = new string[]{ "ま", "み", "む", "め", "も" };
			break;
		case "や":
			arr = new string[]{ "や", "ゆ", "よ", "ゃ", "ゅ", "ょ" };
			break;
		case "ら":
			arr = new string[]{ "ら", "り", "る", "れ", "ろ" };
			break;
		case "わ":
			arr = new string[]{ "わ", "を", "ん", "ゎ" };
			break;
		}

		for (int i = 0; i < arr.Length; i++) {
			if (searchString.IndexOf (arr [i]) == 0) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Formats the time since lastAccess, given in epoch milliseconds, against server-adjusted now,
	/// using only the largest whole unit: days, else hours, minutes, seconds. Example: a gap of
	/// 90000 seconds is 25 hours, so days = 1 and the result is "最終プレイ 1日前". A gap under one
	/// second, or a lastAccess in the future, returns an empty string.
	/// </summary>
	public static string GetLastAccessString(long lastAccess)
	{
		string lastAccessStr = "最終プレイ ";
		long now = APIBase.GetEpochMillsAdjustServer();

		long dif = (now - lastAccess) / 1000;
		int hours = (int)Math.Floor((double)(dif / 3600));
		int secAfterHours = (int)(dif - hours * 3600);
		int minutes = (int)Math.Floor((double)(secAfterHours / 60));
		int seconds = secAfterHours - minutes * 60;
		int days = hours / 24;
		if (days > 0){
			// Gaps of 300 days or more all show as 300日前.
			if(days < 300){
				return lastAccessStr+ days +"日前";
			}else{
				return lastAccessStr+ "300日前";
			}
		} else if (hours > 0) {
			return lastAccessStr+ hours +"時間前";
		} else if (minutes > 0) {
			return lastAccessStr+ minutes +"分前";
		} else if (seconds > 0) {
			return lastAccessStr+ seconds +"秒前";
		} else {
			return string.Empty;
		}
	}

	/// <summary>
	/// オブジェクト配列の結合
	/// </summary>
	/// <param name="iA">オブジェクト配列</param>
	/// <param name="iB">オブジェクト配列</param>
	/// <returns>結合されたオブジェクト配列</returns>
	public static object[] ConcatObjects(object[] iA, object[] iB)
	{
		// When one side is null, the other array is returned as is and not copied, so the caller
		// may get back the very instance it passed in. Both null gives null.
		if (iA == null) return iB;
		if (iB == null) return iA;
		// Copies iA into the front and iB right after it; for example, lengths 2 and 3 give five
		// elements with iB starting at index 2.
		object[] array = new object[iA.Length + iB.Length];
		System.Array.Copy(iA, array, iA.Length);
		System.Array.Copy(iB, 0, array, iA.Length, iB.Length);
		return array;
	}

	/// <summary>
	/// Adds sell-price and experience bonuses for one ramen onto sell and exp. These are added to
	/// and never reset, so the caller sets their starting values. For each skill id in each
	/// LaborWorkSlot it looks up the master skill, and only SELL-type skills with a non-empty Cmd
	/// count. Cmd is a comma-separated list of "conditions*value" entries, each judged on its own,
	/// so one skill can add several bonuses.
	/// </summary>
	public static void LaborSkillCluc(SlotItemRamen ramen, ref long sell, ref long exp){

		List<ItemLaborSkill> ItemLaborSkillList = StatusAccessor.Status.Master.LaborSkill;
		//重複アイテムが無い前提
		ItemLaborSkill Itemskill;
		for(int slotNum=0; slotNum < StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; slotNum++){
			if(StatusAccessor.Status.MyStatus.LaborWorkSlot[slotNum].Skills != null){
				for(int skillNum=0; skillNum < StatusAccessor.Status.MyStatus.LaborWorkSlot[slotNum].Skills.Length; skillNum++){
					// A skill id absent from the master list gives null, and the check below skips
					// it.
					Itemskill = ItemLaborSkillList.Find(iItemLaborSkill => iItemLaborSkill.ItemId == StatusAccessor.Status.MyStatus.LaborWorkSlot[slotNum].Skills[skillNum]);
					if(Itemskill != null && Itemskill.SkillType == ItemLaborSkill.Type.SELL && Itemskill.Cmd != string.Empty){
						foreach(string skill in Itemskill.Cmd.Split(',')){
							// skillW[0] holds the conditions and skillW[1] the number. Both splits
							// are made, but '&' is tested first, so an entry holding both
							// separators is read as an all-of chain whose parts still contain '|'.
							string[] skillW = skill.Split('*');
							string[] skillC = skillW[0].Split('&');
							string[] skillS = skillW[0].Split('|');

							bool succFlg = false;

							// All-of branch. Codes are SC soup subcategory, SI soup, TC topping
							// category, TI topping, NC noodle subcategory and NI noodle. The first
							// failing condition, including any unknown code, stops the chain, and
							// the bonus applies only after the last condition passes. Example:
							// "SC01&TI05*10" needs both soup subcategory 01 and a topping 05.
							if(skillC.Length >= 2){
								for(int i=0; i<skillC.Length; i++){
									succFlg = false;
									string categoryType = skillC[i].Substring(0, 2);
									string categoryName = skillC[i].Substring(2);

									switch(categoryType){
									case "SC":
										//汁物Id
										if(ramen.SoupSubCategoryId == categoryName){
											succFlg = true;
										}
										break; 
									case "SI":
										//汁あ
										if(ramen.SoupId == categoryName){
											succFlg = true;
										}
										break;
									case "TC":
										//トッピングはカテゴリーIDで判定
										for(int j = 0; j < ramen.toppings_.Count; j++){
											SlotItemRamen.Topping srt = ramen.toppings_[j];
											if(srt.ToppingCategoryId == categoryName){
												succFlg = true;
											}
										}
										break; 
									case "TI":
										for(int j = 0; j < ramen.toppings_.Count; j++){
											SlotItemRamen.Topping srt = ramen.toppings_[j];
											if(srt.ToppingId == categoryName){
												succFlg = true;
											}
										}
										break; 
									case "NC":
										//麺類はサブカテゴリーで判定
										if(ramen.NoodleSubCategoryId == categoryName){
											succFlg = true;
										}
										break; 
									case "NI":
										//麺
										if(ramen.NoodleId == categoryName){
											succFlg = true;
										}
										break;
									}
									if(!succFlg){
										break;
									}else{
										if(i == skillC.Length-1){
											//sell & ExP  condition OK process
											switch(Itemskill.Target){
											// Percent bonus is SellPrice × value / 100, raised to
											// at least 1. Example: SellPrice 250 with value 10
											// adds 25, and value 0 still adds 1.
											case ItemLaborSkill.TargetType.SELL_PERSENT:
												long a = Convert.ToInt64(ramen.SellPrice * Convert.ToInt64(skillW[1]) / 100);
												a = a < 1 ? 1 : a;
												sell = sell + a;
												break;
											case ItemLaborSkill.TargetType.SELL_PLUS:
												long b = Convert.ToInt64(skillW[1]);
												sell = sell + b;
												break;
											// Umami uses the same percent rule, with the result
											// added to exp.
											case ItemLaborSkill.TargetType.UMASA_PERSENT:
												long c = Convert.ToInt64(ramen.Umami * Convert.ToInt64(skillW[1]) / 100);
												c = c < 1 ? 1 : c;
												exp = exp + c;
												break;
											// The flat experience bonus is the value divided by 10
											// in integer math, at least 1; for example, 25 adds 2
											// and 5 adds 1.
											case ItemLaborSkill.TargetType.UMASA_PLUS:
												long d = Int32.Parse(skillW[1]) / 10;
												d = d < 1 ? 1 : d;
												exp = exp + d;
												break;

											}
										}
									}

								}
							}else if(skillS.Length >= 2){
								
								// Any-of branch. succFlg starts true and is cleared when a
								// condition matches, so false here means "matched". The first
								// match applies the bonus once and breaks, so several matching
								// alternatives still add a single bonus, and no match adds
								// nothing.
								succFlg = true;
								//or 判定
								for(int i=0; i<skillS.Length; i++){
									string categoryType = skillS[i].Substring(0, 2);
									string categoryName = skillS[i].Substring(2);
									
									switch(categoryType){
									case "SC":
										//汁物Id
										if(ramen.SoupSubCategoryId == categoryName){
											succFlg = false;
										}
										break; 
									case "SI":
										//汁あ
										if(ramen.SoupId == categoryName){
											succFlg = false;
										}
										break;
									case "TC":
										//トッピングはカテゴリーIDで判定
										for(int j = 0; j < ramen.toppings_.Count; j++){
											SlotItemRamen.Topping srt = ramen.toppings_[j];
											if(srt.ToppingCategoryId == categoryName){
												succFlg = false;
											}
										}
										break; 
									case "TI":
										for(int j = 0; j < ramen.toppings_.Count; j++){
											SlotItemRamen.Topping srt = ramen.toppings_[j];
											if(srt.ToppingId == categoryName){
												succFlg = false;
											}
										}
										break; 
									case "NC":
										//麺類はサブカテゴリーで判定
										if(ramen.NoodleSubCategoryId == categoryName){
											succFlg = false;
										}
										break; 
									case "NI":
										//麺
										if(ramen.NoodleId == categoryName){
											succFlg = false;
										}
										break;
									}
									if(!succFlg){
										switch(Itemskill.Target){
										case ItemLaborSkill.TargetType.SELL_PERSENT:
											long a = Convert.ToInt64(ramen.SellPrice * Convert.ToInt64(skillW[1]) / 100);
											a = a < 1 ? 1 : a;
											sell = sell + a;
											break;
										case ItemLaborSkill.TargetType.SELL_PLUS:
											long b = Convert.ToInt64(skillW[1]);
											sell = sell + b;
											break;
										case ItemLaborSkill.TargetType.UMASA_PERSENT:
											long c = Convert.ToInt64(ramen.Umami * Convert.ToInt64(skillW[1]) / 100);
											c = c < 1 ? 1 : c;
											exp = exp + c;
											break;
										case ItemLaborSkill.TargetType.UMASA_PLUS:
											long d = Int32.Parse(skillW[1]) / 10;
											d = d < 1 ? 1 : d;
											exp = exp + d;
											break;
										}
										break;
									}
								}

								//orここまで
							}else{
								// A single-condition entry treats the whole left side as one code
								// plus id; a match applies the bonus once, and an unknown code
								// adds nothing.
								string categoryType = skillW[0].Substring(0, 2);
								string categoryName = skillW[0].Substring(2);
								bool Flg1 = false;
								switch(categoryType){
								case "SC":
									//汁物Id
									if(ramen.SoupSubCategoryId == categoryName){
										Flg1 = true;
									}
									break; 
								case "SI":
									//汁あ
									if(ramen.SoupId == categoryName){
										Flg1 = true;
									}
									break;
								case "TC":
									//トッピングはカテゴリーIDで判定
									for(int j = 0; j < ramen.toppings_.Count; j++){
										SlotItemRamen.Topping srt = ramen.toppings_[j];
										if(srt.ToppingCategoryId == categoryName){
											Flg1 = true;
										}
									}
									break; 
								case "TI":
									for(int j = 0; j < ramen.toppings_.Count; j++){
										SlotItemRamen.Topping srt = ramen.toppings_[j];
										if(srt.ToppingId == categoryName){
											Flg1 = true;
										}
									}
									break; 
								case "NC":
									//麺類はサブカテゴリーで判定
									if(ramen.NoodleSubCategoryId == categoryName){
										Flg1 = true;
									}
									break; 
								case "NI":
									//麺
									if(ramen.NoodleId == categoryName){
										Flg1 = true;
									}
									break;
								}
								if(Flg1){
									switch(Itemskill.Target){
									case ItemLaborSkill.TargetType.SELL_PERSENT:
										long a = Convert.ToInt64(ramen.SellPrice * Convert.ToInt64(skillW[1]) / 100);
										a = a < 1 ? 1 : a;
										sell = sell + a;
										break;
									case ItemLaborSkill.TargetType.SELL_PLUS:
										long b = Convert.ToInt64(skillW[1]);										sell = sell + b;
										break;
									case ItemLaborSkill.TargetType.UMASA_PERSENT:
										long c = Convert.ToInt64(ramen.Umami * Convert.ToInt64(skillW[1]) / 100);
										c = c < 1 ? 1 : c;
										exp = exp + c;
										break;
									case ItemLaborSkill.TargetType.UMASA_PLUS:
										long d = Int32.Parse(skillW[1]) / 10;
										d = d < 1 ? 1 : d;
										exp = exp + d;
										break;
									}
								}
							}


						}

					}
				}
			}
		}

	}

	#region [PlayerPrefs]
	/// <summary>
	/// PlayerPrefsから値を取得する。取得できない時はデフォルトを返す。
	/// </summary>
	public static string GetPlayerPrefs(string iKey, string iDefault = "")
	{
		// An existing key is returned even when its stored string is empty.
		if (PlayerPrefs.HasKey(iKey)) {
			return PlayerPrefs.GetString(iKey);
		}
		return iDefault;
	}
	/// <summary>
	/// PlayerPrefsから値を取得する。取得できない時はデフォルトを返す。
	/// </summary>
	public static int GetPlayerPrefsAsInt(string iKey, int iDefault = 0)
	{
		// An empty or missing value gives iDefault. Any other text must parse as an int, or
		// int.Parse throws FormatException.
		string valueString = GetPlayerPrefs(iKey, string.Empty);
		if (valueString != string.Empty) {
			return int.Parse(valueString);
		}
		return iDefault;
	}
	/// <summary>
	/// PlayerPrefsから値を取得する。取得できない時はデフォルトを返す。
	/// </summary>
	public static float GetPlayerPrefsAsFloat(string iKey, float iDefault = 0)
	{
		// Same rule as GetPlayerPrefsAsInt, parsed with float.Parse under the current culture.
		string valueString = GetPlayerPrefs(iKey, string.Empty);
		if (valueString != string.Empty) {
			return float.Parse(valueString);
		}
		return iDefault;
	}
	/// <summary>
	/// PlayerPrefsから値を取得する。取得できない時はデフォルトを返す。
	/// </summary>
	public static bool GetPlayerPrefsAsBool(string iKey, bool iDefault = true)
	{
		string valueString = GetPlayerPrefs(iKey, string.Empty);
		if (valueString != string.Empty) {
			// Only the exact text "t" reads as true, and any other non-empty value reads as false.
			// Missing or empty gives iDefault, which is true unless the caller passes something
			// else.
			return valueString == "t";
		}
		return iDefault;
	}
	#endregion

	/// <summary>
	/// Returns a multiplier, starting at 1, from the SpLaborWorkSlot skills. Each active skill
	/// offers two command/target pairs, and a pair whose conditions pass and whose target equals
	/// the argument multiplies the rate by value / 100. Example: two such pairs with 120 and 150
	/// give 1.2 × 1.5 = 1.8.
	/// </summary>
	public static float RaidBossSkillRate(string itemType, string itemId, ItemLaborSkill.TargetType target){
		float rate = 1;
		// rbType is the current boss's attribute for the target instance's phase, or for phase 0
		// when there is no target instance. With no current boss it stays 0.
		ItemBoss boss = StatusAccessor.Status.BossStatus.GetCurrentBoss();
		int rbType = 0;
		if(boss != null){
			ItemBossIns ins = StatusAccessor.Status.BossStatus.TargetBossIns;
			if(ins != null){
				rbType = boss.GetAttribute(ins.Phase);
			}else{
				rbType = boss.GetAttribute(0);
			}
		}

		for(int i=0; i<StatusAccessor.Status.MyStatus.SpLaborWorkSlot.Count; i++){
			for(int j=0; j < StatusAccessor.Status.MyStatus.SpLaborWorkSlot[i].cSkillList.Count; j++ ){
				string skillId = StatusAccessor.Status.MyStatus.SpLaborWorkSlot[i].cSkillList[j].SkillId;
				ItemLaborSkill Itemskill = StatusAccessor.Status.Master.LaborSkill.Find(iItemLaborSkill => iItemLaborSkill.ItemId == skillId);
				long time = StatusAccessor.Status.MyStatus.SpLaborWorkSlot[i].cSkillList[j].EndDate;
				// Activity filter also used by the later skill methods. ConsumeType 1 needs
				// RemainCount above 0, and ConsumeType 2 needs a nonzero EndDate that is not
				// earlier than server-adjusted now. Any other consume type always passes.
				if(StatusAccessor.Status.MyStatus.SpLaborWorkSlot[i].cSkillList[j].ConsumeType == 1){
					if(StatusAccessor.Status.MyStatus.SpLaborWorkSlot[i].cSkillList[j].RemainCount <= 0){
						continue;
					}
				}else if(StatusAccessor.Status.MyStatus.SpLaborWorkSlot[i].cSkillList[j].ConsumeType == 2){
					if(time == 0 || time < APIBase.GetEpochMillsAdjustServer()){
						continue;
					}
				}
				
				// k = 0 reads Cmd/Target and k = 1 reads Cmd2/Target2, and an empty command is
				// skipped. Unlike LaborSkillCluc, the command is not split on commas, and
				// conditions are judged against the itemType and itemId arguments rather than a
				// ramen.
				for(int k=0; k<2;k++){
					string skillCommand = (k==0)?Itemskill.Cmd:Itemskill.Cmd2;
					ItemLaborSkill.Type skillType = (k==0)?Itemskill.SkillType:Itemskill.SkillType2;
					ItemLaborSkill.TargetType skillTarget = (k==0)?Itemskill.Target:Itemskill.Target2;
					
					if(skillCommand != string.Empty){
						string[] skillW = skillCommand.Split('*');
						int  rate_skill = 0;						
						string[] skillA = skillW[0].Split('&');
						
						bool succFlg = false;

						if(skillA.Length >= 2){
							for(int l=0; l<skillA.Length; l++){
								succFlg = false;
								string categoryType = skillA[l].Substring(0, 2);
								string categoryName = skillA[l].Substring(2);
								switch(categoryType){
								// BI matches the current boss's BossRBID, or any boss when the id
								// is "0", but never when there is no current boss. BA compares
								// rbType with the number after the code. SC, TC and NC all compare
								// itemType, while SI, TI and NI all compare itemId.
								case "BI":
									if(boss != null && (categoryName == boss.BossRBID || categoryName == "0")){
										succFlg = true;
									}
									break;
								case "BA":
									if(rbType == int.Parse(categoryName)){
										succFlg = true;
									}
									break;
								case "SC":
									//汁物Id
									if(itemType == categoryName){
										succFlg = true;
									}
									break; 
								case "SI":
									//汁物Id
									if(itemId == categoryName){
										succFlg = true;
									}
									break; 
								case "TC":
									//トッピングはカテゴリーIDで判定
									if(itemType == categoryName){
										succFlg = true;
									}
									break; 
								case "TI":
									//トッピングはアイテムIDで判定
									if(itemId == categoryName){
										succFlg = true;
									}
									break; 
								case "NC":
									//麺類はサブカテゴリーで判定
									if(itemType == categoryName){
										succFlg = true;
									}
									break; 
								case "NI":
									//麺
									if(itemId == categoryName){
										succFlg = true;
									}
									break; 
								}
								if(!succFlg){
									rate_skill = 0;
									break;
								}else{
									// The rate is written on every passing condition. It counts
									// only when the chain reaches its end without a break, because
									// a break resets it to 0.
									rate_skill = int.Parse(skillW[1]);
								}
							}
						}else{
							// In a single condition, rate_skill stays 0 when the match fails or
							// when the code is not in the switch.
							succFlg = false;
							string categoryType = skillW[0].Substring(0, 2);
							string categoryName = skillW[0].Substring(2);
							switch(categoryType){
							case "BI":
								if(boss != null && (categoryName == boss.BossRBID || categoryName == "0")){
									rate_skill = int.Parse(skillW[1]);
								}
								break;
							case "BA":
								if(rbType == int.Parse(categoryName)){
									rate_skill = int.Parse(skillW[1]);
								}
								break; 
							case "SC":
								//汁物Id
								if(itemType == categoryName){
									rate_skill = int.Parse(skillW[1]);
								}
								break; 
							case "SI":
								//汁物Id
								if(itemId == categoryName){
									rate_skill = int.Parse(skillW[1]);
								}
								break; 
							case "TC":
								//トッピングはカテゴリーIDで判定
								if(itemType == categoryName){
									rate_skill = int.Parse(skillW[1]);
								}
								break; 
							case "TI":
								//トッピングはアイテムIDで判定
								if(itemId == categoryName){
									rate_skill = int.Parse(skillW[1]);
								}
								break; 
							case "NC":
								//麺類はサブカテゴリーで判定
								if(itemType == categoryName){
									rate_skill = int.Parse(skillW[1]);
								}
								break; 
							case "NI":
								//麺
								if(itemId == categoryName){
									rate_skill = int.Parse(skillW[1]);
								}
								break; 
							}
						}

						// A value of 0 is treated as no effect rather than zeroing the rate.
						if(rate_skill != 0){
							if(skillTarget == target){
								rate *= rate_skill / 100f;
							}
						}


					}
				}
			}
		}

		return rate;
	}

	/// <summary>
	/// Returns a soup-time multiplier for one soup slot from active LaborWorkSlot skill pairs that
	/// target CREATE_SOUP_TIME. Each passing value cuts the rate by that percent, and the cuts
	/// multiply. Example: values 10 and 20 give (1 − 0.1) × (1 − 0.2) = 0.72, and a value of 100
	/// gives 0.
	/// </summary>
	public float CreateSoupTimeRate(SlotItemSoup soupSlot){

		float rate = 1;

		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			for(int j=0; j < StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList.Count; j++ ){
				string skillId = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].SkillId;
				ItemLaborSkill Itemskill = StatusAccessor.Status.Master.LaborSkill.Find(iItemLaborSkill => iItemLaborSkill.ItemId == skillId);
				long time = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].EndDate;
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 1){
					if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].RemainCount <= 0){
						continue;
					}
				}else if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 2){
					if(time == 0 || time < APIBase.GetEpochMillsAdjustServer()){
						continue;
					}
				}

				for(int k=0; k<2;k++){
					string skillCommand = (k==0)?Itemskill.Cmd:Itemskill.Cmd2;
					ItemLaborSkill.Type skillType = (k==0)?Itemskill.SkillType:Itemskill.SkillType2;
					ItemLaborSkill.TargetType skillTarget = (k==0)?Itemskill.Target:Itemskill.Target2;
				
					if(skillTarget == ItemLaborSkill.TargetType.CREATE_SOUP_TIME){
						if(skillCommand != string.Empty){
							string[] skillW = skillCommand.Split('*');
							int  skill_rate = 0;						
							string[] skillA = skillW[0].Split('&');
							
							bool succFlg = false;
							
							if(skillA.Length >= 2){
								for(int l=0; l<skillA.Length; l++){
									succFlg = false;
									string categoryType = skillA[l].Substring(0, 2);
									string categoryName = skillA[l].Substring(2);
									switch(categoryType){
									// SS matches the soup's SlotNo, or every slot when the id is
									// "0". SC matches the soup's ItemCategory, and any other code
									// fails the chain.
									case "SS":
										if(categoryName == "0"){
											succFlg = true;
										}else if(soupSlot.SlotNo == int.Parse(categoryName)){
											succFlg = true;
										}
										break;
									case "SC":
										//汁物Id
										if(soupSlot.ItemCategory == categoryName){
											succFlg = true;
										}
										break; 
									}

									if(!succFlg){
										break;
									}else if(l == skillA.Length-1){
										skill_rate = int.Parse(skillW[1]);
									}
								}
							}else{
								succFlg = false;
								string categoryType = skillW[0].Substring(0, 2);
								string categoryName = skillW[0].Substring(2);

								// A lone condition counts only with the SS code, so a single SC
								// condition, though accepted inside a chain, adds nothing here.
								if(categoryType == "SS"){
									if(categoryName == "0"){
										skill_rate = int.Parse(skillW[1]);
									}else if(soupSlot.SlotNo == int.Parse(categoryName)){
										skill_rate = int.Parse(skillW[1]);
									}
								}
							}

							if(skill_rate != 0){
								rate *= (1-skill_rate / 100f);
							}						
						}
					}
				}
			}
		}

		return rate;
	}

	/// <summary>
	/// Same reduction rule as CreateSoupTimeRate for SELL_RAMEN_TIME pairs, but each condition goes
	/// to SkillCheck, which looks at every ramen slot now selling rather than at one item. Example:
	/// one passing value of 25 gives 0.75.
	/// </summary>
	public float SellRamenTimeRate(){
		float rate = 1;
		
		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			for(int j=0; j < StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList.Count; j++ ){
				string skillId = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].SkillId;
				ItemLaborSkill Itemskill = StatusAccessor.Status.Master.LaborSkill.Find(iItemLaborSkill => iItemLaborSkill.ItemId == skillId);
				long time = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].EndDate;
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 1){
					if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].RemainCount <= 0){
						continue;
					}
				}else if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 2){
					if(time == 0 || time < APIBase.GetEpochMillsAdjustServer()){
						continue;
					}
				}
				
				for(int k=0; k<2;k++){
					string skillCommand = (k==0)?Itemskill.Cmd:Itemskill.Cmd2;
					ItemLaborSkill.Type skillType = (k==0)?Itemskill.SkillType:Itemskill.SkillType2;
					ItemLaborSkill.TargetType skillTarget = (k==0)?Itemskill.Target:Itemskill.Target2;
					
					if(skillTarget == ItemLaborSkill.TargetType.SELL_RAMEN_TIME){
						if(skillCommand != string.Empty){
							string[] skillW = skillCommand.Split('*');
							int  skill_rate = 0;						
							string[] skillA = skillW[0].Split('&');
							
							bool succFlg = false;
							
							if(skillA.Length >= 2){
								for(int l=0; l<skillA.Length; l++){
									succFlg = false;
									string categoryType = skillA[l].Substring(0, 2);
									string categoryName = skillA[l].Substring(2);
									succFlg = SkillCheck(categoryType, categoryName);

									if(!succFlg){
										break;
									}else if(l == skillA.Length-1){
										skill_rate = int.Parse(skillW[1]);
									}
								}
							}else{
								succFlg = false;
								string categoryType = skillW[0].Substring(0, 2);
								string categoryName = skillW[0].Substring(2);

								if(SkillCheck(categoryType, categoryName)){
									skill_rate = int.Parse(skillW[1]);
								}
							}
							
							if(skill_rate != 0){
								rate *= (1-skill_rate / 100f);
							}						
						}
					}
				}
			}
		}
		return rate;
	}

	/// <summary>
	/// Returns true when at least one RamenSlot with SellCount above 0 matches: SC soup
	/// subcategory, SI soup, TC any topping's category, TI any topping, NC noodle subcategory, NI
	/// noodle. Every slot is scanned without stopping early. Unknown codes, and a slot list that is
	/// empty or has nothing selling, give false.
	/// </summary>
	public static bool SkillCheck(string type, string cmdId){
		bool ramenCheck = false;
		
		switch (type) {
		case "SC":
			for (int j = 0; j < StatusAccessor.Status.MyStatus.RamenSlot.Count; j++) {
				//汁物
				if (StatusAccessor.Status.MyStatus.RamenSlot [j].SellCount > 0) {
					//スロットにラーメンがあるなら
					if (StatusAccessor.Status.MyStatus.RamenSlot [j].SoupSubCategoryId == cmdId) {
						//名前が一致する
						ramenCheck = true;
					}
				}
			}
			break;
		case "SI":
			for (int j = 0; j < StatusAccessor.Status.MyStatus.RamenSlot.Count; j++) {
				//汁あ
				if (StatusAccessor.Status.MyStatus.RamenSlot [j].SellCount > 0) {
					//スロットにラーメンがあるなら
					if (StatusAccessor.Status.MyStatus.RamenSlot [j].SoupId == cmdId) {
						//名前が一致する
						ramenCheck = true;
					}
				}
			}
			break;
		case "TC":
			//トッピングはカテゴリーIDで判定
			for (int j = 0; j < StatusAccessor.Status.MyStatus.RamenSlot.Count; j++) {
				if (StatusAccessor.Status.MyStatus.RamenSlot [j].SellCount > 0) {
					//スロットにラーメンがあるなら
					for (int m = 0; m < StatusAccessor.Status.MyStatus.RamenSlot[j].toppings_.Count; m++) {
						SlotItemRamen.Topping srt = StatusAccessor.Status.MyStatus.RamenSlot[j].toppings_[m];
						if (srt.ToppingCategoryId == cmdId) {
							ramenCheck = true;
						}
					}
				}
			}
			break;
		case "TI":
			for (int j = 0; j < StatusAccessor.Status.MyStatus.RamenSlot.Count; j++) {
				if (StatusAccessor.Status.MyStatus.RamenSlot [j].SellCount > 0) {
					//スロットにラーメンがあるなら
					for (int m = 0; m < StatusAccessor.Status.MyStatus.RamenSlot[j].toppings_.Count; m++) {
						if (StatusAccessor.Status.MyStatus.RamenSlot[j].toppings_[m].ToppingId == cmdId) {
							ramenCheck = true;
						}
					}
				}
			}
			break;
		case "NC":
			//麺類はサブカテゴリーで判定
			for (int j = 0; j < StatusAccessor.Status.MyStatus.RamenSlot.Count; j++) {
				if (StatusAccessor.Status.MyStatus.RamenSlot [j].SellCount > 0) {
					//スロットにラーメンがあるなら
					if (StatusAccessor.Status.MyStatus.RamenSlot [j].NoodleSubCategoryId == cmdId) {
						//名前が一致する
						ramenCheck = true;
					}
				}
			}
			break;
		case "NI":
			for (int j = 0; j < StatusAccessor.Status.MyStatus.RamenSlot.Count; j++) {
				if (StatusAccessor.Status.MyStatus.RamenSlot [j].SellCount > 0){
					//スロットにラーメンがあるなら
					if (StatusAccessor.Status.MyStatus.RamenSlot [j].NoodleId == cmdId) {
						//名前が一致する
						ramenCheck = true;
					}
				}
			}
			break;
		default:

			break;
		}

		return ramenCheck;
	}

	/// <summary>
	/// Sums EatingSpeed over passive skill items whose InstanceId equals a LaborWorkSlot's
	/// InstanceId, and returns 1 − sum / 100; for example, 15 and 10 give 0.75. The result is not
	/// clamped, so a sum over 100 gives a negative value.
	/// </summary>
	public static float EatRate(){
		float ret = 1; //通常時の減少時間の何倍になるか

		int speedUp = 0;
		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			// An item is counted once for each work slot that shares its InstanceId.
			for(int j=0; j < APILaborGetPassiveSkillStatus.SkillItems.Length; j++){
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot [i].InstanceId == APILaborGetPassiveSkillStatus.SkillItems[j].InstanceId){
					if(APILaborGetPassiveSkillStatus.SkillItems[j].EatingSpeed != 0){
						speedUp += APILaborGetPassiveSkillStatus.SkillItems [j].EatingSpeed;
					}
				}
			}
		}

		if (speedUp != 0) {
			ret = 1 - (speedUp / 100f);
		}

		// Logs the computed rate on every call.
		NetLog.Log.d (new object[]{ "EatRate:" + ret });

		return ret;
	}

	/// <summary>
	/// Same rule as EatRate, using BeingAngry values; for example, a total of 20 gives 0.8.
	/// </summary>
	public static float AngryRate(){
		float ret = 1; //通常時の減少時間の何倍になるか
		
		int speedUp = 0;
		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			for(int j=0; j < APILaborGetPassiveSkillStatus.SkillItems.Length; j++){
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot [i].InstanceId == APILaborGetPassiveSkillStatus.SkillItems[j].InstanceId){
					if(APILaborGetPassiveSkillStatus.SkillItems[j].BeingAngry != 0){
						speedUp += APILaborGetPassiveSkillStatus.SkillItems [j].BeingAngry;
					}
				}
			}
		}
		
		if (speedUp != 0) {
			ret = 1 - (speedUp / 100f);
		}
		NetLog.Log.d (new object[]{ "AngryRate:" + ret });

		return ret;
	}

	/// <summary>
	/// Same as EatRate, but sums SellingSpeed. Example: 30 gives 0.7. It is clamped at 0, so totals
	/// of 100 or more give 0.
	/// </summary>
	public static float SellingRamenRate(){ //販売時間加算
		float ret = 1; //通常時の何倍になるか
		
		int speedUp = 0;
		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			for(int j=0; j < APILaborGetPassiveSkillStatus.SkillItems.Length; j++){
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot [i].InstanceId == APILaborGetPassiveSkillStatus.SkillItems[j].InstanceId){
					if(APILaborGetPassiveSkillStatus.SkillItems[j].SellingSpeed != 0){
						speedUp += APILaborGetPassiveSkillStatus.SkillItems[j].SellingSpeed;
					}
				}
			}
		}

		if(speedUp != 0){
			ret = 1 - (speedUp/100f);
		}
		if (ret <= 0){
			ret = 0;
		}
		NetLog.Log.d (new object[]{ "SellingRamenRate:" + ret });
		
		return ret;
	}
	
	/// <summary>
	/// Sums extra counts from active CREATE_RAMEN_COUNT pairs. Each command is one RS condition
	/// with no '&amp;' chain: RS0 applies to every ramen slot, and RS with a number applies only to
	/// the slot whose SlotNo equals it. Example: RS0*1 and RS2*2 for slot 2 give 3.
	/// </summary>
	public static int CreateRamenCount(SlotItemRamen ramenSlot){
		int createRamenCount = 0;
		
		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			for(int j=0; j < StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList.Count; j++ ){
				string skillId = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].SkillId;
				ItemLaborSkill Itemskill = StatusAccessor.Status.Master.LaborSkill.Find(iItemLaborSkill => iItemLaborSkill.ItemId == skillId);
				long time = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].EndDate;
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 1){
					if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].RemainCount <= 0){
						continue;
					}
				}else if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 2){
					if(time == 0 || time < APIBase.GetEpochMillsAdjustServer()){
						continue;
					}
				}
				
				for(int k=0; k<2;k++){
					string skillCommand = (k==0)?Itemskill.Cmd:Itemskill.Cmd2;
					ItemLaborSkill.Type skillType = (k==0)?Itemskill.SkillType:Itemskill.SkillType2;
					ItemLaborSkill.TargetType skillTarget = (k==0)?Itemskill.Target:Itemskill.Target2;
					
					if(skillTarget == ItemLaborSkill.TargetType.CREATE_RAMEN_COUNT){
						if(skillCommand != string.Empty){
							string[] skillW = skillCommand.Split('*');
							int skill_count = 0;
							string categoryType = skillW[0].Substring(0, 2);
							string categoryName = skillW[0].Substring(2);

							if(categoryType == "RS"){

								if(categoryName == "0"){
									skill_count = int.Parse(skillW[1]);
								}else if(int.Parse(categoryName) == ramenSlot.SlotNo){
									skill_count = int.Parse(skillW[1]);
								}
							}
							
							if(skill_count != 0){
								createRamenCount += skill_count;
							}						
						}
					}
				}
			}
		}
		
		return createRamenCount;
	}

	/// <summary>
	/// Same rule as EatRate, using ServeSpeed values and with no clamp; for example, 40 gives 0.6.
	/// </summary>
	public static float ServeSpeedRate(){
		float ret = 1; //通常時の減少時間の何倍になるか
		
		int speedUp = 0;
		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			for(int j=0; j < APILaborGetPassiveSkillStatus.SkillItems.Length; j++){
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot [i].InstanceId == APILaborGetPassiveSkillStatus.SkillItems[j].InstanceId){
					if(APILaborGetPassiveSkillStatus.SkillItems[j].ServeSpeed != 0){
						speedUp += APILaborGetPassiveSkillStatus.SkillItems[j].ServeSpeed;
					}
				}
			}
		}
		
		if (speedUp != 0) {
			ret = 1 - (speedUp / 100f);
		}
		NetLog.Log.d (new object[]{ "ServeSpeedRate:" + ret });

		return ret;
	}

	/// <summary>
	/// Adds up points from active BOSS_ODDS pairs instead of multiplying them. BI compares the
	/// argument's RBId, or matches any boss with "0". BA compares the boss attribute. SC, SI, TC
	/// and TI ask SkillCheck about the ramen now selling, while NC, NI and other codes fail.
	/// </summary>
	public static int BossOddsRate(BossStatus bossStatus){

		int odds_up_rate = 0;
		ItemBoss boss = bossStatus.GetCurrentBoss();
		int rbType = 0;
		// The boss comes from bossStatus, while the phase comes from the TargetBossIns of the
		// shared StatusAccessor boss status. With no current boss, rbType stays 0.
		if(boss != null){
			ItemBossIns ins = StatusAccessor.Status.BossStatus.TargetBossIns;
			if(ins != null){
				rbType = boss.GetAttribute(ins.Phase);
			}else{
				rbType = boss.GetAttribute(0);
			}
		}

		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			for(int j=0; j < StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList.Count; j++ ){
				string skillId = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].SkillId;
				ItemLaborSkill Itemskill = StatusAccessor.Status.Master.LaborSkill.Find(iItemLaborSkill => iItemLaborSkill.ItemId == skillId);
				long time = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].EndDate;
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 1){
					if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].RemainCount <= 0){
						continue;
					}
				}else if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 2){
					if(time == 0 || time < APIBase.GetEpochMillsAdjustServer()){
						continue;
					}
				}
				
				for(int k=0; k<2;k++){
					string skillCommand = (k==0)?Itemskill.Cmd:Itemskill.Cmd2;
					ItemLaborSkill.Type skillType = (k==0)?Itemskill.SkillType:Itemskill.SkillType2;
					ItemLaborSkill.TargetType skillTarget = (k==0)?Itemskill.Target:Itemskill.Target2;
					
					if(skillTarget == ItemLaborSkill.TargetType.BOSS_ODDS){
						if(skillCommand != string.Empty){
							string[] skillW = skillCommand.Split('*');
							int  skill_odds_up_rate = 0;						
							string[] skillA = skillW[0].Split('&');
							
							bool succFlg = false;
							
							if(skillA.Length >= 2){
								for(int l=0; l<skillA.Length; l++){
									succFlg = false;
									string categoryType = skillA[l].Substring(0, 2);
									string categoryName = skillA[l].Substring(2);
									switch(categoryType){
									case "BI":
										if(categoryName == bossStatus.RBId || categoryName == "0"){
											succFlg = true;
										}
										break;
									case "BA":
										if(rbType == int.Parse(categoryName)){
											succFlg = true;
										}
										break;
									case "SC":
									case "SI":
									case "TC":
									case "TI":
										succFlg = SkillCheck(categoryType, categoryName);
										break; 
									}
									if(!succFlg){
										break;
									}else if(l == skillA.Length-1){
										skill_odds_up_rate = int.Parse(skillW[1]);
									}
								}
							}else{
								succFlg = false;
								string categoryType = skillW[0].Substring(0, 2);
								string categoryName = skillW[0].Substring(2);
								switch(categoryType){
								case "BI":
									if(categoryName == bossStatus.RBId || categoryName == "0"){
										skill_odds_up_rate = int.Parse(skillW[1]);
									}
									break;
								case "BA":
									if(rbType == int.Parse(categoryName)){
										skill_odds_up_rate = int.Parse(skillW[1]);
									}
									break; 
								case "SC":
								case "SI":
								case "TC":
								case "TI":
									if(SkillCheck(categoryType, categoryName)){
										skill_odds_up_rate = int.Parse(skillW[1]);
									}
									break; 
								}
							}
							
							// Passing pairs add up; for example, 5 and 10 give 15.
							if(skill_odds_up_rate != 0){
								odds_up_rate += skill_odds_up_rate;
							}						
						}
					}
				}
			}
		}

		return odds_up_rate;
	}

	public static float ExpPresentRate(){
		float rate = 1;
		
		for(int i=0; i<StatusAccessor.Status.MyStatus.LaborWorkSlot.Count; i++){
			for(int j=0; j < StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList.Count; j++ ){
				string skillId = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].SkillId;
				ItemLaborSkill Itemskill = StatusAccessor.Status.Master.LaborSkill.Find(iItemLaborSkill => iItemLaborSkill.ItemId == skillId);
				long time = StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].EndDate;
				if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 1){
					if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].RemainCount <= 0){
						continue;
					}
				}else if(StatusAccessor.Status.MyStatus.LaborWorkSlot[i].cSkillList[j].ConsumeType == 2){
					if(time == 0 || time < APIBase.GetEpochMillsAdjustServer()){
						continue;
					}
				}
				
				for(int k=0; k<2;k++){
					string skillCommand = (k==0)?Itemskill.Cmd:Itemskill.Cmd2;
					ItemLaborSkill.Type skillType = (k==0)?Itemskill.SkillType:Itemskill.SkillType2;
					ItemLaborSkill.TargetType skillTarget = (k==0)?Itemskill.Target:Itemskill.Target2;
					
					if(skillTarget == ItemLaborSkill.TargetType.SELL_PERSENT){
						if(skillCommand != string.Empty){
							string[] skillW = skillCommand.Split('*');
							int  skill_rate = 0;						
							string categoryType = skillW[0].Substring(0, 2);
							string categoryName = skillW[0].Substring(2);
						}
					}
				}
			}
		}
		return rate;
	}
}
