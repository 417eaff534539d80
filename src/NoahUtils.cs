/*
 * Thin wrappers over the NoahUnity singleton, keyed by the logged-in user id. An offer is shown
 * only when the server status flag fs_noah_shop is true and the SDK's own offer flag is also true.
 * Pausing or resuming also closes the banner.
 */
using UnityEngine;

public class NoahUtils {
	public static void	SetGUID()
	{
		NoahUnity.Noah.Instance.SetGUID( LoginSaSp.UserId );
	}

	public static bool	OfferEnabled{
		get {
		    bool	offerFlagSetted = StatusAccessor.Status.ServerStatus.GetBool( "fs_noah_shop", false );
        	// Both flags are read and logged before the check, so the SDK flag is queried even
        	// when the server flag is off.
        	bool	offerFlag = NoahUnity.Noah.Instance.GetOfferFlag();
            NetLog.Log.d("NoahUtils.OfferEnabled.flag.FS_NOAH_SHOP = ", offerFlagSetted );
            NetLog.Log.d("NoahUtils.OfferEnabled.flag.GetOfferFlag = ", offerFlag );
            if( !offerFlagSetted ){
                return	false;
            }
            return	offerFlag;
		}
	}

	public static void	ShowOffer()
	{
        NetLog.Log.d("NoahUtils.ShowOffer, OfferEnabled = ", OfferEnabled );
		if( OfferEnabled ){
			NoahUnity.Noah.Instance.Offer( LoginSaSp.UserId, NoahUnity.Noah.Orientation.Landscape );
		}
	}

	public static void	Pause( bool	iPause )
	{
		if( iPause ){
			NoahUnity.Noah.Instance.Suspend();
		}else{
			NoahUnity.Noah.Instance.Resume();
		}
		CloseBanner();
	}
	
	public static void	CloseBanner()
	{
		NoahUnity.Noah.Instance.CloseBanner();
	}
}
