/*
 * Updates the soup button's badge with the number of finished soups and shows a countdown to when
 * the latest in-progress soup finishes. SetSoup rebuilds the soup list from slots 1 through
 * SlotCount, stores the latest completion time in maxTime_, and picks the button sprite. Update
 * recounts finished soups each frame, refreshes the badge only when the count changes, and ticks
 * the countdown. When the countdown passes, it hides the timer and switches to the finished
 * sprite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoupButton : MonoBehaviour {

	public UILabel 	timeLabel;
	
	private int count_= 0;
	private SGButton btn_ = null;
	
	private List<Soup> soups_ = new List<Soup>();
	
	private long maxTime_;
	
	
	private class Soup
	{
		public long compTime { get; private set; }
		private bool isCompleted_ = false;
		private SlotItemSoup soup_ = null;
		
		public Soup( SlotItemSoup soup )
		{
			soup_ = soup;
			isCompleted_ = false;

		}

		public bool IsCompleted {
			get {
				// Once a soup is seen as complete, the flag stays set. A soup counts as complete
				// by its own flag or when server-adjusted time reaches CompTime.
				if ( isCompleted_ ) { return true; }
				isCompleted_ = ( soup_.IsCompleted || 
					( APIBase.GetEpochMillsAdjustServer() >= soup_.CompTime ) );
				return isCompleted_;
			}
		}
	}
	
	
	
	void Update()
	{
		int count = getCount();
		if ( count != count_ )
		{
			count_ = count;
			if ( btn_ != null )
			{
				btn_.badge.Show( count_ );
			}
		}
		
		if ( maxTime_ > 0 )
		{
			// Times are in milliseconds. Multiplying by 10000 gives TimeSpan ticks, so 3,723,000
			// ms displays as 01:02:03.
			long remainTime = maxTime_ - APIBase.GetEpochMillsAdjustServer();
			if( remainTime < 0 )
			{
				maxTime_ = 0;
				timeLabel.gameObject.SetActive( false );
				SetSpriteName( "unei_ui_btn_soup2" );
			}
			else
			{
				System.TimeSpan timeSpan = new System.TimeSpan( remainTime * 10000 );
				if( timeLabel != null )
				{ 
					// Hours include whole days and are capped at 99, so five days left shows 99.
					int hour = timeSpan.Days * 24 + timeSpan.Hours;
					if( hour > 99 ) { hour = 99; }
					string strHour =  ( hour < 10 ?  "0" : string.Empty  ) + hour.ToString();
					string strMin =  ( timeSpan.Minutes < 10 ?  "0" : string.Empty  ) + timeSpan.Minutes.ToString();
					string strSec =  ( timeSpan.Seconds < 10 ?  "0" : string.Empty  ) + timeSpan.Seconds.ToString();
					timeLabel.text = strHour + ":" + strMin  + ":" + strSec;

				}
			}
		}
	}
	
	
	private int getCount()
	{
		int count = 0;
		foreach( Soup soup in soups_ )
		{
			if ( soup.IsCompleted ) { ++count; }
		}
		
		return count;
	}
	
	
	public void SetSoup( bool isFirst = false ) {
		count_ = 0;
		soups_.Clear();
		
		SoupSlot status = StatusAccessor.Status.MyStatus.SoupSlot;
		maxTime_ =0;
		
		for ( int i = 1, upto = status.SlotCount; i <= upto; ++i )
		{
			SlotItemSoup soup = status.GetSoup( i );
			if ( soup != null )
			{
				AddSoup( soup );
				//スープが制作中の場合は、完了時間が一番遅いもの取得
				if( !soup.IsCompleted && soup.CompTime > maxTime_ )
				{
					maxTime_ = soup.CompTime;
				}
			}
		}
		
		timeLabel.gameObject.SetActive( maxTime_ > 0 );
		
		if( btn_ == null )
		{
			btn_ = gameObject.GetComponent<SGButton>();
		}
		
		btn_.badge.Show( getCount() );
		
		//ボタン画像差し替え
		if ( soups_.Count == 0 )
		{
			SetSpriteName("unei_ui_btn_soup1");
		}
		else if( maxTime_ > 0 )
		{
			SetSpriteName("unei_ui_btn_soup0");
		}
		else
		{
			SetSpriteName("unei_ui_btn_soup2");
		}
	}
	
	private void SetSpriteName( string spriteName )
	{
		Transform trans = transform.Find( "Normal" );
		if ( trans != null )
		{
			UISprite sprite = trans.gameObject.GetComponent<UISprite>();
			if( sprite != null )
			{
				sprite.spriteName = spriteName;
			}
		}
	}
	
	public void AddSoup( SlotItemSoup soup ) {
		// Null or empty soups are never added, so they never count toward the badge.
		if ( soup == null || soup.IsEmpty ) { return; }

		soups_.Add( new Soup( soup ) );
	}
}
