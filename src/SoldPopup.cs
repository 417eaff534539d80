/*
 * Shows a floating popup for gold or experience earned, optionally with a delayed skill bubble.
 * Show takes a pooled "SoldPopup" object from Reuse or instantiates the prefab, then starts
 * scale-in and fade tweens. The main background fade names MoveStart as its finish callback, and
 * MoveStart raises the popup 100 units. MoveEnd shrinks and fades the popup, calls onFinish, and
 * sets Destroy as the final fade's callback. Destroy returns the object to Reuse instead of
 * destroying it.
 */
using UnityEngine;

public class SoldPopup : MonoBehaviour
{
	public UISprite background;
	public UILabel	label;
	public GameObject main;
	public GameObject mainBg;
	
	public GameObject skill;
	public GameObject skillBg;
	public bool		showSkill;
	public UILabel	skillLabel;
	
	
	public Vector3	startPos;
	
	public	int		counter = 0;
	
	private const string spriteGold = "unei_map_waku0";
	private const string spriteExp  = "unei_map_waku1";
	private const string spriteSkill = "unei_map_waku2";
	
	public delegate void	OnFinishDelegate();
	private OnFinishDelegate    onFinish_;
	
	
	/// <summary>
	/// When a skill value was given, the skill bubble appears on the 10th Update after Show. The
	/// counter keeps rising afterward, so this happens only once.
	/// </summary>
	void Update()
	{
		if( showSkill )
		{
			counter++;
			if( counter == 10 )
			{
				skill.SetActive( true );
				
				TweenScale tweenS = skill.GetComponent<TweenScale>();
				tweenS.from = new Vector3( 0.2f, 0.2f, 1 );
				tweenS.to   = new Vector3( 1f, 1f, 1 );
				tweenS.Play( true );

				skillBg.GetComponent<TweenAlpha>().Play( true );
				skillLabel.gameObject.GetComponent<TweenAlpha>().Play( true );
			}
		}
	}
	
	
	public static void Show( GameObject parent, GameObject prefab, float x, float y, bool isGold, long value, OnFinishDelegate onFinish = null, long skillValue = 0 )
	{
		GameObject go = Reuse.GetObject( "SoldPopup" );
		if( go == null )
		{
		    go = Instantiate( prefab ) as GameObject;
		}
	    if( go != null )
	    {
	        go.name = "SoldPopup";
			go.transform.parent = parent.transform;
			go.transform.localScale = Vector3.one;
			// z is -1000 here, while startPos keeps z at 0. MoveStart puts -1000 back when it
			// builds its path.
			go.transform.localPosition = new Vector3( x, y, -1000f );
			
			SoldPopup popup = go.GetComponent<SoldPopup>();
			popup.background.spriteName = isGold? spriteGold : spriteExp;
			popup.label.text = value.ToString();
			popup.onFinish_ = onFinish;
			popup.skill.SetActive( false );
			popup.startPos = new Vector3( x, y, 0f );

			TweenScale tweenS = popup.main.GetComponent<TweenScale>();
			tweenS.from = new Vector3( 1, 0.2f, 1 );
			tweenS.to   = new Vector3( 1, 1, 1 );
			// Reset restarts tweens that a reused object may already have played.
			tweenS.Reset();
			tweenS.Play( true );

			// A skillValue of 0 means no skill bubble is shown.
			popup.showSkill = ( skillValue != 0 );
			if( popup.showSkill )
			{
				popup.counter = 0;
				popup.skillLabel.text = skillValue.ToString();
			}
			
			TweenAlpha tweenA = popup.mainBg.GetComponent<TweenAlpha>();
			tweenA.callWhenFinished = "MoveStart";
			tweenA.Reset();
			tweenA.Play( true );
			
			popup.label.gameObject.GetComponent<TweenAlpha>().Play( true );
	    }
	}
	
	
	public void MoveStart()
	{
		TweenPosition tween = gameObject.GetComponent<TweenPosition>();
		tween.from = new Vector3( startPos.x, startPos.y, -1000f );
		// The popup rises 100 units straight up from its start point, for example from y=40 to
		// y=140.
		tween.to = new Vector3( startPos.x, startPos.y + 100f, -1000f );
		tween.Reset();
		tween.Play( true );
	}
	
	
	public void MoveEnd()
	{
		TweenScale tweenS = main.GetComponent<TweenScale>();
		tweenS.from = new Vector3( 1, 1, 1 );
		tweenS.to   = new Vector3( 1, 0.2f, 1 );
		tweenS.Reset();
		tweenS.Play( true );
		
		tweenS = skill.GetComponent<TweenScale>();
		tweenS.from = new Vector3( 1, 1, 1 );
		tweenS.to   = new Vector3( 0.1f, 0.1f, 1 );
		tweenS.Reset();
		tweenS.Play( true );

		TweenAlpha tweenA = gameObject.GetComponent<TweenAlpha>();
		// The final fade runs from 0 to 1, then Destroy sends the object back to the pool.
		tweenA.callWhenFinished = "Destroy";
		tweenA.from = 0;
		tweenA.to   = 1;
		tweenA.Reset();
		tweenA.Play( true );
		
		// onFinish runs as soon as MoveEnd starts, not after the fade ends.
		if( onFinish_ != null )
		{
			onFinish_();
		}
	}
	
	public void Destroy()
	{
		Reuse.AddObject( this.gameObject );
	}

}
