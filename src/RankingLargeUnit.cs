/*
 * One row of the prefecture ranking: it shows rank, name and clear time, and the player's own row
 * gets the icon and the highlight line. Other rows get NGUI color markup on the name, and pressing
 * one opens that user's page.
 */
using UnityEngine;

public class RankingLargeUnit : MonoBehaviour
{
	public string mUserID;
	
	public UILabel mUserName;
	public UILabel mUserRank;
	public UILabel mClearDate;
	
	public GameObject mUserIcon;
	public GameObject mUserLine;
	public GameObject mNormalLine;
	
	public GameObject mNameCollision;
	
	public void Initilalize(string userId, string name, int rank, long clearDate)
	{
		mUserID		= userId;
		
		mUserRank.text = rank.ToString()+"位";
		// clearDate is passed through as milliseconds to the date formatter.
		mClearDate.text = SGUtils.GetDateStrMonthDayHourMinutesByMilliSeconds(clearDate);
		
		if (StatusAccessor.Status.MyStatus.MUId != mUserID)
		{
			mUserName.text = "[0000FF]" + name;
			mUserIcon.SetActive(false);
			mUserLine.SetActive(false);
			mNormalLine.SetActive(true);
		}
		else
		{
			mUserName.text = name;
			mUserIcon.SetActive(true);
			mUserLine.SetActive(true);
			mNormalLine.SetActive(false);
			
			mNameCollision.SetActive(false);
		}
	}
	
	private void OnPressButton()
	{
		NetLog.Log.d("ID="+mUserID);
		// Uses the same "friend_muid" packet as RankingButton to navigate to the stored user.
		Loader.Instance.PopAll(new RamenPacket("friend_muid", mUserID));
	}
}
