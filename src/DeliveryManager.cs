/*
 * Holds the current delivery selection and fetches the list. GetDeliveryList stores one callback
 * and runs APILaborAllLaborInfoWithSkill for the player's shop. When that call reports back,
 * APIEventHandler runs APIDeliveryDeliveryList, and its result goes to the stored callback. A
 * failed labor call does not stop the chain.
 */
using UnityEngine;

public class DeliveryManager : MonoBehaviour, APIBase.IAPIBaseEventHandler
{
	public delegate void OnGotDeliveryList(bool iSuccess);
	/// <summary>
	/// Replaced on each GetDeliveryList call, so if a second request comes before the first
	/// finishes, only the newer caller is notified.
	/// </summary>
	private DeliveryManager.OnGotDeliveryList OnGotDeliveryListDelegate = null;
	
	public static readonly DeliveryManager Instance = new DeliveryManager();

	public bool isBusy { get; set; }
	public APIDeliveryDeliveryList.DeliveryItem SelectedDeliveryItem { get; set; }
	public string SelectedLaborId { get; set; }
	public string SelectedLaborInstanceId { get; set; }

	public DeliveryManager()
	{
	}

	public void GetDeliveryList(DeliveryManager.OnGotDeliveryList iOnGotDeliveryList)
	{
		OnGotDeliveryListDelegate = iOnGotDeliveryList;

		// ここで出前可能なバイトをクライアントにも持たせておく
		APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d("DeliveryManager.APIEventHandler(", iSuccess, iSender, ")");
		if (iSender is APILaborAllLaborInfoWithSkill) {
			APIDeliveryDeliveryList.Exec(this);
		}
		else if (iSender is APIDeliveryDeliveryList) {
			if (OnGotDeliveryListDelegate != null) {
				OnGotDeliveryListDelegate(iSuccess);
			}
		}
	}

	/// <summary>
	/// Returns true when any special area has no "delivery" + DeliveryId entry in ClientData, which
	/// is the same seen marker DeliveryAreaUnit writes on the first tap.
	/// </summary>
	public bool GetIsExistNewSpDeliveryArea()
	{
		for (var i = 0; i < APIDeliveryDeliveryList.DeliveryItemsSpecial.Length; i++) {
			if (StatusAccessor.Status.MyStatus.ClientData.GetString("delivery" + APIDeliveryDeliveryList.DeliveryItemsSpecial[i].DeliveryId, string.Empty) == string.Empty) {
				return true;
			}
		}
		return false;
	}
}
