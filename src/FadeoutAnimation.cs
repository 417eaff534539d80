/*
 * Fades a UISprite out. Show records the start tick, the length in milliseconds and the starting
 * alpha, and Update lowers the alpha linearly until that time has passed, then hides the sprite.
 */
using UnityEngine;
using System;

public class FadeoutAnimation : MonoBehaviour
{
	private bool isShow = false;
	private int showTime;
	private int animationTime;
	private float maxAlpha = 1f;
	
	// Use this for initialization
	void Start ()
	{
		Hide();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isShow)
		{
			int newTime = System.Environment.TickCount;
			int passTime = newTime - showTime;
			if(passTime >= animationTime)
			{
				Hide();
			}
			else
			{
				// With 1000 ms, a max alpha of 0.8 and 250 ms passed, par is 0.25 and alpha is
				// 0.6; a length of zero hides the sprite at once, before this division is reached.
				float par = ((float)passTime/(float)animationTime);
				this.gameObject.GetComponent<UISprite>().alpha = maxAlpha*(1-par);
			}
		}
	}
	
	public void Show(int iMS, float iMaxAlpha=1f)
	{
		showTime = System.Environment.TickCount;
		animationTime = iMS;
		maxAlpha = iMaxAlpha;
		isShow = true;
	}
	
	public void Hide()
	{
		isShow = false;
		this.gameObject.GetComponent<UISprite>().alpha = 0;
	}
}
