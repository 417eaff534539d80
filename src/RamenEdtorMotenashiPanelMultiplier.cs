/*
 * Shows a multiplier label and plays a heart animation at a given spot. The panel is parked
 * off-screen at (5000, 5000) while idle, and returns there once the animation reaches its last
 * frame.
 */
using System;
using UnityEngine;


public class RamenEdtorMotenashiPanelMultiplier : MonoBehaviour {

	public UILabel labelMultiplier;
	public Sprite heartSprite;
	public float heartScale = 1.3f;
	Sprite childsprite;

	void Start () {
		//Initial setting
		this.transform.localPosition = new Vector3 (5000, 5000, 0);

		//ハートアニメーションを取得
		SWFLoader.LoadFromResouceSync (heartSprite, "heartAnimation", OnLoadedHeartAnimation);
	}

	void Update () {

	}

	/**
	 * 倍率を小数点以下1桁で表示し、ハートアニメーションを再生する
	 * */
	public void dispNumber(float f, Vector3 localpos){
		// Truncates to one decimal place rather than rounding: 1.25 gives "1.25", the dot is at 1
		// and the cut is at 3, leaving "1.2"; 2 gives "2", which becomes "2.0".
		String wk = f.ToString ();
		int i = wk.IndexOf ('.');
		if (i == -1) {
			wk = wk + ".0";
		} else {
			int digit = i + 2;
			if(digit > wk.Length)
				digit = wk.Length;
			wk = wk.Substring(0,digit);

		}
		
		if (labelMultiplier != null) {
			labelMultiplier.text = wk;
		}
		this.transform.localPosition = localpos;
		if (heartSprite != null) {
			heartSprite.Play ();
		}
	}

	private void OnLoadedHeartAnimation(bool iSuccess, UnityEngine.Object iObj)
	{
		if (iSuccess)
		{
			// Replaces the assigned heartSprite with the first child of the loaded object's
			// Sprite, stopped until dispNumber plays it.
			this.heartSprite = (iObj as GameObject).GetComponent<Sprite>().GetChildAt(0) as Sprite;
			heartSprite.transform.localPosition = Vector3.zero;
			heartSprite.transform.localScale = new Vector3(heartScale, heartScale, 1);

			heartSprite.Stop ();
			heartSprite.OnEnterFrame = OnEnterFrameHeartAnimation;
		}
	}

	#region イベントリスナー

	private void OnEnterFrameHeartAnimation(Sprite sp)
	{
		// On the final frame, the animation rewinds to frame 1 and stops, and the panel hides
		// again.
		if (sp.CurrentFrame == sp.TotalFrames)
		{
			sp.GotoAndStop(1);
			this.transform.localPosition = new Vector3 (5000, 5000, 0);
		}
	}
	#endregion
}
