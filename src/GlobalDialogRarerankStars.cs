/*
 * Shows a row of up to stars.Count star objects, 40 units apart, growing right or left from the
 * first star depending on align.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobalDialogRarerankStars : MonoBehaviour {

	public enum ALIGN {
		LEFT,
		RIGHT,
	};

	public List<GameObject> stars;

	public ALIGN align = ALIGN.RIGHT;

	public float spanWidth = 40;

	public int intValue = 1;

	void Start () {
		for(int i = 0; i < stars.Count; i++)
		{
			stars[i].SetActive(false);
		}

		DispStars(intValue);
	}

	public void refresh()
	{
		DispStars(intValue);
	}
	
	void Update () {
	
	}


	/// <summary>
	/// intValue keeps the requested count from before clamping, so refresh repeats it. align
	/// overwrites spanWidth, which means the inspector value has no effect here. With RIGHT and n =
	/// 3, the stars sit at x 0, -40 and -80, and a count of zero or less shows none.
	/// </summary>
	public void DispStars(int n) {
		intValue = n;
		if(n > stars.Count) n = stars.Count; // just incase
		if(align == ALIGN.RIGHT)
		{
			spanWidth = -40;
		} else if (align == ALIGN.LEFT) {
			spanWidth = 40;
		}
		for(int i = 0; i < stars.Count; i++) {
			if(i < n) {
				stars[i].SetActive(true);
				stars[i].transform.localPosition = new Vector3(spanWidth * i, 0, 0);
			} else {
				stars[i].SetActive(false);
			}
		}
	}

}
