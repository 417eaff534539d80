/*
 * Checks the connector's login and request handling against canned replies: what the login stores,
 * how a reply fills an API's fields, how refusal codes reach both handlers, how parameters are
 * encoded and that a created platform user is reused. Each test starts from a reset stage with no
 * session and logs in itself. Dispose resets and logs in again, so the static login state left for
 * later tests is that of a normal login.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class ConnectorTests : IDisposable
{
	/// <summary>
	/// Root URL of the test server; after the login below, the game server is expected at this URL
	/// plus "game/".
	/// </summary>
	static readonly string Base = Environment.GetEnvironmentVariable("RAMEN_SERVER_URL");

	public ConnectorTests()
	{
		Stage.Reset();
	}

	// The login's statics (game server, ids) outlive Reset: leave them as the shipped login sets them.
	public void Dispose()
	{
		Stage.Reset();
		Stage.Login();
	}

	// The login_sa_sp lines: SessionKey, MUId, NickName, UserId, ServerAddr, ServerId, LoginSegmentId,
	// AuthKey, IsNewUser, SelfFriendCode, IsInviteCodeUsed.
	static void RespondLogin(string iSessionKey, string iUserId, string iServerAddr)
	{
		// The user id also builds the auth key, "auth-" plus the id, which the session login sends
		// back.
		Stage.Respond("ramen-entry/dispatch/login_sa_sp.api", iSessionKey, "4242", "owner", iUserId, iServerAddr, "3", "5", "auth-" + iUserId, "N", "123456789", "N");
	}

	[Fact]
	public void LoginSetsTheUserTheGameServerAndTheSession()
	{
		RespondLogin("0badf00d", "777", "{self}game");
		Stage.Respond("game/ramen-game/session/login.api", "ikey-777");
		Stage.Login();
		Assert.Equal("777", APIBase.RId);
		Assert.Equal(Base + "game/", APIBase.GameServer);
		Assert.Equal("0badf00d", APIBase.SessionKey);
		Assert.Equal("ikey-777", APIBase.SelfIKey);
		var lSession = Stage.Received("/game/ramen-game/session/login.api")[0];
		Assert.Equal("777", lSession["rid"]);
		// The session login sends the new rid as a field and the auth key inside its parameters.
		Assert.Contains(";authkey:auth-777", lSession["params"]);
	}

	[Fact]
	public void ACallReadsTheFieldsTheServerSent()
	{
		Stage.Login();
		Stage.Respond("ramen-game/operation/get_shop_info.api", "12345678", "7", "9", "450", "400", "600", "Y", "8", "麺屋テスト", "33", "102", "広いお店", "4", "map7");
		Assert.True(Stage.Call(h => APIOperationGetShopInfo.Exec(h, "7")));
		Assert.EndsWith(";shopid:7", Stage.Received("operation/get_shop_info.api")[0]["params"]);
		Assert.Equal("7", APIOperationGetShopInfo.ShopID);
		Assert.Equal(9, APIOperationGetShopInfo.ShopLevel);
		Assert.Equal(600, APIOperationGetShopInfo.ShopNextExp);
		// The "Y" field reads as true.
		Assert.True(APIOperationGetShopInfo.ShopDoLevelUp);
		Assert.Equal("麺屋テスト", APIOperationGetShopInfo.ShopName);
		Assert.Equal("102", APIOperationGetShopInfo.ShopLayoutID);
		Assert.Equal(4, APIOperationGetShopInfo.LaborCount);
		Assert.Equal("map7", APIOperationGetShopInfo.ShopMap);
	}

	/// <summary>
	/// Each case pairs a result code with the flags it sets: 6100 is left to the caller, 3002 ends
	/// the session, and any other code sets neither flag.
	/// </summary>
	[Theory]
	[InlineData(6100, true, false)]		// not enough gold: the caller answers it
	[InlineData(9999, false, false)]	// any other refusal
	[InlineData(3002, false, true)]		// server busy: the session can't go on
	public void ARefusalReachesTheHandlersAsAFailure(int iCode, bool iIgnore, bool iBlack)
	{
		Stage.Login();
		bool? lConnector = null;
		// Filters by sender type, so connector events from other calls don't set the flag.
		ServerConnector.Instance.ConnectorEvent += (iSender, iSuccess) => { if (iSender is APIOperationGetShopInfo) lConnector = iSuccess; };
		Stage.Respond("ramen-game/operation/get_shop_info.api", "{result " + iCode + "}");
		Stage.Answer lAnswer = new Stage.Answer();
		APIOperationGetShopInfo.Exec(lAnswer, "1");
		// Waits for both the handler's answer and the connector event before checking them.
		Assert.True(Player.RunUntil(() => lAnswer.Done && lConnector.HasValue, 30));
		Assert.False(lAnswer.Success);
		Assert.False(lConnector);
		Assert.Equal(iCode, lAnswer.Sender.ResultCode);
		Assert.Equal(iIgnore, lAnswer.Sender.IsIgnore);
		Assert.Equal(iBlack, lAnswer.Sender.IsBlack);
	}

	[Fact]
	public void EncodedParamsAreG3CodecOfThemWithTheConnectorsKey()
	{
		Stage.Respond("ramen-entry/dispatch/get_challenge_token.api", "ch-1");
		Stage.Respond("ramen-entry/dispatch/create_platform_user.api", "mu-1");
		RespondLogin("0badf00d", "777", "{self}");
		Stage.Login();
		// Before the login hands over the session key, the key is 0.
		string lLogin = new G3Codec(0).Decode(Stage.Received("dispatch/login_sa_sp.api")[0]["params"]);
		Assert.Matches("^time:\\d+;challenge:ch-1;response:" + Sha1("ch-1:mu-1") + ";ostype:", lLogin);

		Stage.Respond("ramen-game/operation/set_shop_name.api", "1", "らーめん二番");
		Assert.True(Stage.Call(h => APIOperationSetShopName.Exec(h, "1", "らーめん二番")));
		string lSent = Stage.Received("operation/set_shop_name.api")[0]["params"];
		// Parameters go out encoded, never in plain text; decoded with the session key's digits
		// read as a hex number, they give time, shopid and name in that order.
		Assert.DoesNotContain("shopid", lSent);
		Assert.Matches("^time:\\d+;shopid:1;name:らーめん二番$", new G3Codec(0x0badf00d).Decode(lSent));
	}

	[Fact]
	public void ALaterLoginAnswersWithThePlatformUserItCreatedFirst()
	{
		Stage.Respond("ramen-entry/dispatch/create_platform_user.api", "mu-9");
		Stage.Login();
		// Reset drops the connector's state but not the created platform user, so the second login
		// sends no create request.
		ServerConnector.Reset();
		Stage.Login();
		Assert.Single(Stage.Received("dispatch/create_platform_user.api"));
		string lLogin = new G3Codec(0).Decode(Stage.Received("dispatch/login_sa_sp.api")[1]["params"]);
		// The second login answers its challenge with the user created first, mu-9.
		Assert.Contains(";response:" + Sha1("challenge01:mu-9") + ";", lLogin);
	}

	static string Sha1(string iText)
	{
		// Upper-case hex of 40 characters; the checks above are case-sensitive, so the login must
		// send the same case.
		return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(iText)));
	}
}
