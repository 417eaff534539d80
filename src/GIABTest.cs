/*
 * Runs a manual purchase test: Start creates an AppPurchase with this object as listener, an
 * on-screen button starts buying "racoin100", and the listener callbacks only log. Home, Escape or
 * Menu quits the app.
 */
using System.Collections.Generic;
using UnityEngine;

public class GIABTest : MonoBehaviour, AppPurchase.PurchaseEventListener {
	private AppPurchase purchase;

	void Start ()
	{
        purchase = new AppPurchase(this, 100, true);
	}
	
	void Update ()
	{
        // Checks keys every frame, so holding any of the three keys quits.
        if(Input.GetKey( KeyCode.Home ) || Input.GetKey( KeyCode.Escape ) || Input.GetKey( KeyCode.Menu ) )
        {
			Application.Quit();
        }
	}

	void OnGUI()
	{
		// The button is labelled "Initialize" but starts a purchase.
		if(GUI.Button(new Rect(20,20,400,80),"Initialize"))
		{
			purchase.StartBuy("racoin100");
		}
	}

	#region PurchaseEventListener
	public void OnProductList(List<AppPurchase.ProductItem> iProducts)
	{
		NetLog.Log.d("GIABTest.OnProductList");
	}

	public void OnError(AppPurchase.Status iStatus, string iReason, APIBase iApi)
	{
		NetLog.Log.d("GIABTest.OnError, iReason = ", iReason);
	}
	
	public void OnPaid(int iCurrentRacoin, int iYen, string iOpt)
	{
		NetLog.Log.d("GIABTest.OnProductList, iCurrentRacoin = ", iCurrentRacoin);
	}
	#endregion
}
