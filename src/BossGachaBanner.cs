/*
 * Shows a banner image inside this object and, for the normal boss event only, turns it into a
 * button that opens the gacha scene. Start records the shared Instance and clears old children.
 * BossList then calls Initialize, which picks the image by BossManager.Instance.IsTower. Only the
 * non-tower path registers OnLoadTexture, so only that banner becomes clickable.
 */
using UnityEngine;

public class BossGachaBanner : MonoBehaviour 
{
	public static BossGachaBanner Instance;

	public BossGachaBanner()
	{

	}

	// Use this for initialization
	void Start ()
	{
		NetLog.Log.d("BossGachaBanner.Start..." +
		             "Tower:", BossManager.Instance.IsTower);
		
		// save instance
		Instance = this;
		
		// Removes leftover children so Initialize always loads the texture into an empty
		// container.
		SGUtils.DestroyChildren(this.gameObject);
	}
	
	public void Initialize()
	{
		if (BossManager.Instance.IsTower == false)
		{
			TextureLoader.LoadTexture(this.gameObject,
			                          URLs.ResURL + "imagedata/boss/gachabanner.png",
			                          OnLoadTexture, 1, true);
		}
		else
		{
			TextureLoader.LoadTexture(this.gameObject,
			                          URLs.ResURL + "imagedata/ramentower/banner.png",
			                          null, 1, true);
		}
	}

	public void OnLoadTexture(bool iSuccess, Object iObj)
	{
		// IsTower is checked again here because it may have changed while the texture was loading.
		if ((iSuccess == true) && (BossManager.Instance.IsTower == false))
		{
			// add clicked event
			SGButton sgButton = (iObj as GameObject).AddComponent<SGButton>();
			sgButton.target = this.gameObject;
			sgButton.functionName = "OnClickBossGachaBanner";
			
			// add drag
			(iObj as GameObject).AddComponent<UIDragPanelContents>();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// The SGButton added in OnLoadTexture finds this method by the name string, so renaming it
	/// breaks the click.
	/// </summary>
	public void OnClickBossGachaBanner()
	{
		// check animation
		if (DialogManager.Instance.IsShow == false)
		{
			RamenPacket packet = new RamenPacket();
			Loader.Instance.PushScene("RamenGacha", packet);
		}
	}
}
