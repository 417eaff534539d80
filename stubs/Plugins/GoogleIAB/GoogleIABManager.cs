// Stand-in for the Google Play in-app billing plug-in's event manager (GoogleIABManager): the
// answers of GoogleIAB's calls fire as these events on the next frame of the player loop, as the
// plug-in delivers them on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Answers posted by GoogleIAB are queued on a single GoogleIABManager and fired as the matching
/// static events from its Update. The manager is created on the first post, on a GameObject kept
/// across scene loads. A successful purchase raises purchaseCompleteAwaitingVerificationEvent and
/// then purchaseSucceededEvent.
/// </summary>
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	private static GoogleIABManager instance_;
	private readonly List<Action> queue_ = new List<Action>();

	internal static void BillingSupported()
	{
		Post(() => { if (billingSupportedEvent != null) billingSupportedEvent(); });
	}

	internal static void QueryInventorySucceeded(List<GooglePurchase> iPurchases, List<GoogleSkuInfo> iSkus)
	{
		Post(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(iPurchases, iSkus); });
	}

	internal static void PurchaseSucceeded(string iPurchaseData, string iSignature, GooglePurchase iPurchase)
	{
		Post(() =>
		{
			if (purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(iPurchaseData, iSignature);
			if (purchaseSucceededEvent != null) purchaseSucceededEvent(iPurchase);
		});
	}

	internal static void PurchaseFailed(string iError, int iResponse)
	{
		Post(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(iError, iResponse); });
	}

	internal static void ConsumePurchaseSucceeded(GooglePurchase iPurchase)
	{
		Post(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(iPurchase); });
	}

	internal static void ConsumePurchaseFailed(string iError)
	{
		Post(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(iError); });
	}

	private static void Post(Action iAction)
	{
		if (instance_ == null)
		{
			GameObject lObject = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(lObject);
			instance_ = lObject.AddComponent<GoogleIABManager>();
		}
		instance_.queue_.Add(iAction);
	}

	private void Update()
	{
		Action[] lActions = queue_.ToArray();
		queue_.Clear();
		foreach (Action lAction in lActions)
		{
			lAction();
		}
	}
}
