using UnityEngine;

/// <summary>
/// ラーコイン購入（iOS StoreKit）。Stand-in for the native plug-in: StoreKit is reached only through
/// DllImport under UNITY_IPHONE; this build defines no UNITY_IPHONE, so there is no store queue here
/// and nothing to process.
/// </summary>
public class RamenStoreKit : MonoBehaviour
{
	public void ProcessQueue()
	{
	}
}
