/*
 * Monthly spending cap check run before each purchase. Show returns null when no cap applies or
 * when the price plus this month's spending fits under the cap. Otherwise it builds and shows a
 * dialog with the cap and the amount spent, and returns it so the caller cancels the purchase.
 */
using UnityEngine;

public class DialogRacoinLimit : MonoBehaviour {

	public UILabel mLimitRacoinLabel;
	public UILabel mBuyRacoinLabel;

	//--------------------------------------------------------------
	static public GameObject Show(int price)
	{
		NetLog.Log.d("price" + price);
		DialogSelectAgeLimit.AgeType ageType = (DialogSelectAgeLimit.AgeType)StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.AgeLimit, 0);
		// No age chosen yet (0) or over 20 means no cap.
		if(ageType == 0 || ageType == DialogSelectAgeLimit.AgeType.OVER_20)
		{
			return null;
		}

		// racoin_limit holds comma-separated entries, where the part after '@' is the yen cap:
		// entry 0 for under 16, entry 1 for under 20.
		string[] data = StatusAccessor.Status.ServerStatus.GetString("racoin_limit", string.Empty).Split(',');

		int limitPrice = 0;
		if (ageType == DialogSelectAgeLimit.AgeType.UNDER_16) 
		{
			limitPrice = int.Parse (data[0].Split('@') [1].ToString ());
		} else if (ageType == DialogSelectAgeLimit.AgeType.UNDER_20) 
		{
			limitPrice = int.Parse (data[1].Split('@') [1].ToString ());
		}

		// Example: with a cap of 5000 and 4000 already spent, a price of 1000 gives 5000 >= 5000
		// and passes, while 1200 opens the dialog.
		if (limitPrice >= price + APIPlatformSaGetProducts.RacoinTM) 
		{
			return null;
		}

		GameObject dialog = Instantiate(Resources.Load("DialogRacoinLimit")) as GameObject;
		DialogRacoinLimit script = dialog.GetComponent<DialogRacoinLimit> ();
		if (ageType == DialogSelectAgeLimit.AgeType.UNDER_16) 
		{
			script.mLimitRacoinLabel.text = "1ヵ月に使える金額は\n" + data [0].Split ('@') [1] + "円までです。";
		} else if (ageType == DialogSelectAgeLimit.AgeType.UNDER_20) 
		{
			script.mLimitRacoinLabel.text = "1ヵ月に使える金額は\n" + data [1].Split ('@') [1] + "円までです。";
		}

		script.mBuyRacoinLabel.text = "今月使った金額 " + APIPlatformSaGetProducts.RacoinTM +"円";

		DialogManager.Instance.Show(null, dialog, null, 0, false);
		
		return dialog;
	}

	public void OnCloseButton()
	{
		DialogManager.Instance.Hide(this, null);
	}
}
