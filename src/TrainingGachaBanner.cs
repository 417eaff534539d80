/*
 * Loads the training gacha banner image under its own object at start, then turns the loaded image
 * into a button whose click pushes the RamenGacha scene.
 */
using System;
using UnityEngine;

public class TrainingGachaBanner : MonoBehaviour
{
	private void Start()
	{
		GameObject gameObject = base.gameObject;
		SGUtils.DestroyChildren(gameObject);
		TextureLoader.LoadTexture(gameObject, URLs.ResURL + "imagedata/training/gachabanner.png", new TextureLoader.OnTextrueLoadedDelegate(this.OnLoadTexture), 1, true);
	}

	public void OnLoadTexture(bool iSuccess, UnityEngine.Object iObj)
	{
		if (iSuccess)
		{
			// Points the button at OnClickTrainingGachaBanner on this object; UIDragPanelContents
			// lets drags on the banner scroll the panel.
			SGButton sgbutton = (iObj as GameObject).AddComponent<SGButton>();
			sgbutton.target = base.gameObject;
			sgbutton.functionName = "OnClickTrainingGachaBanner";
			(iObj as GameObject).AddComponent<UIDragPanelContents>();
		}
	}

	private void Update()
	{
	}

	public void OnClickTrainingGachaBanner()
	{
		if (!DialogManager.Instance.IsShow)
		{
			RamenPacket ramenPacket = new RamenPacket(string.Empty, null);
			Loader.Instance.PushScene("RamenGacha", ramenPacket);
		}
	}
}
