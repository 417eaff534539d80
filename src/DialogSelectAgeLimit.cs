/*
 * Age choice dialog opened when the shop is shown. Show does nothing once OVER_20 is stored;
 * otherwise it labels both capped choices with the monthly caps from racoin_limit. The under-16
 * and under-20 buttons store the age, close, then ask the permission question: yes saves the
 * choice, and no closes the shop through BuyRacoin.Self. Over 20 stores and saves at once. The
 * close button and back press both close the shop and the dialog.
 */
using UnityEngine;

public class DialogSelectAgeLimit : MonoBehaviour, Loader.PressBackEventHandler
{
	public UILabel mUnder16Label;
	public UILabel mUnder20Label;
	public string mPermissionStr;

	public enum AgeType
	{
		/// <summary>
		/// Stored as an int in ClientData; NONE is the default when nothing is stored, and
		/// DialogRacoinLimit treats it as uncapped.
		/// </summary>
		NONE = 0,
		UNDER_16,
		UNDER_20,
		OVER_20,
	}

	//--------------------------------------------------------------
	static public GameObject Show()
	{
		NetLog.Log.d("DialogSelectAgeLimit Show");
		DialogSelectAgeLimit.AgeType ageType = (AgeType)StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.AgeLimit, (int)AgeType.NONE);
		if(ageType == AgeType.OVER_20)
		{
			return null;
		}

		GameObject dialog = Instantiate(Resources.Load("DialogSelectAgeLimit")) as GameObject;

		string[] data = StatusAccessor.Status.ServerStatus.GetString("racoin_limit", string.Empty).Split(',');

		DialogSelectAgeLimit script = dialog.GetComponent<DialogSelectAgeLimit>();
		script.mUnder16Label.text = "1ヵ月 " + data [0].Split ('@') [1] + "円まで";
		script.mUnder20Label.text = "1ヵ月 " + data [1].Split ('@') [1] + "円まで";

		DialogManager.Instance.Show(null, dialog, null, 0, false);
		
		return dialog;
	}

	#region DialogManagerEventHandler
	
	void PressUnder16()
	{
		// The choice is written before the question, but Save runs only after a positive answer.
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.AgeLimit, (int)AgeType.UNDER_16);
		DialogManager.Instance.Hide(this, null);
		QueryDialog.Show (mPermissionStr, delegate(bool iPositive) {
			if (iPositive) {
				StatusAccessor.Status.MyStatus.ClientData.Save();
			} else {
				BuyRacoin.Self.Close();
			}
		}, true);
	}
	
	void PressUnder20()
	{
		StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.AgeLimit, (int)AgeType.UNDER_20);
		DialogManager.Instance.Hide(this, null);
		QueryDialog.Show (mPermissionStr, delegate(bool iPositive) {
			if (iPositive) {
				StatusAccessor.Status.MyStatus.ClientData.Save();
			} else {
				BuyRacoin.Self.Close ();
			}
		}, true);
	}

	void PressOver20()
	{
		// No permission question for this choice, so it is saved right away.
		StatusAccessor.Status.MyStatus.ClientData.SetInt (ClientData.ClientDataTypes.AgeLimit, (int)AgeType.OVER_20);
		StatusAccessor.Status.MyStatus.ClientData.Save();
		DialogManager.Instance.Hide(this, null);
	}
	
	void OnCloseButton()
	{
		// Closing without choosing also leaves the shop.
		BuyRacoin.Self.Close ();
		DialogManager.Instance.Hide(this, null);
	}

	#endregion

	/*-------------------------
	  Loader.PressBackEventHandlerの実装
	-------------------------*/
	public void PressBack()
	{
		OnCloseButton();
	}
}
