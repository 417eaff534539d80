/*
 * Fills one mission condition row: picks the check-box sprite ending in 1 or 0 from iFlag and sets
 * the label text, logging instead of throwing if a child lookup fails.
 */
using UnityEngine;

public class TrainingMissionCondUnit : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}

	public void Initialize(string iMessage, bool iFlag)
	{
		try
		{
			string tSpriteName = (iFlag == false) ? "0" : "1";

			UISprite tSprite_CheckBox_Cond = this.gameObject.transform.FindChild("CheckBox_Cond").GetComponent<UISprite>();
			tSprite_CheckBox_Cond.spriteName = "syugo02_check" + tSpriteName;
			tSprite_CheckBox_Cond.MakePixelPerfect();

			UILabel tSprite_Label_Cond = this.gameObject.transform.FindChild("Label_Cond").GetComponent<UILabel>();
			tSprite_Label_Cond.text = iMessage;
		}
		catch (System.Exception e)
		{
			NetLog.Log.d("TrainingMissionCondUnit.Initialize Exception", e.ToString());
		}
	}
}
