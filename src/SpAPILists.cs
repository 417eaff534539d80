using System.Collections.Generic;

/// <summary>
/// Result codes that APIBase.preProcess treats apart from the others (codes from ServerError).
/// Black: the session cannot go on; a FatalErrorDialog is shown. Ignore: the callers answer the
/// code themselves, so no MessageDialog is shown and the startup sync goes on.
/// </summary>
public class SpAPILists
{
	private static readonly HashSet<int> black_ = new HashSet<int>
	{
		3000, 3001,	// maintenance
		3002, 3003,	// server busy
		4001,		// the user data was moved to another device
		9010, 9012,	// version up
		9011,		// the request could not be decoded
		9100, 9101, 9102, 9103, 9104, 9105, 9106, 9107, 9108,	// game server, auth key, user, session
		9110, 9111, 9112,	// login state, another client, empty user id
	};

	private static readonly HashSet<int> ignore_ = new HashSet<int>
	{
		910,		// Tutorial: name not allowed
		942, 943,	// Campain: campaign code used / invalid
		946,		// FriendInvite: invite code already entered on this device
		6100, 9050,	// DialogSoupInfo, RamenShopRoot: not enough gold dialog
		6902,		// RankingRamenTower: tower event period over
		6913,		// TowerSellingRamen: already sold out
		9601, 9602, 9603, 9606, 9607,	// DialogDemandSent, DialogBecameFriend: friend request results
		9631,		// DialogDeliveryRacoin: delivery already finished
		9701,		// Training: no training event held
		9764, 9766,	// BossManager: guest gone / no friend to call
	};

	public static bool isBlack(int iCode)
	{
		return black_.Contains(iCode);
	}

	public static bool isIgnore(int iCode)
	{
		return ignore_.Contains(iCode);
	}
}
