/*
 * Dialog owned by a SynthTopping screen: close and back both hide it and then call main.OnClose,
 * so main must be assigned first.
 */
using UnityEngine;

public class DialogSynthTopping : BasicItemUtils, Loader.PressBackEventHandler
{
	public SynthTopping main;
	public GameObject newIcon;
	public GameObject typeIcon;

	public DialogSynthTopping()
	{
	}

	public void OnClose()
	{
		this.Hide (true);
		this.main.OnClose ();
	}

	public void PressBack() {
		this.OnClose ();
	}
}
