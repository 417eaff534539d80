using UnityEngine;
using Xunit;

public class ConnectorTests
{
	public ConnectorTests()
	{
		Stage.Reset();
	}

	[Fact]
	public void LoginSetsTheUserTheGameServerAndTheSession()
	{
		Stage.Respond("ramen-entry/dispatch/login_sa_sp.api", "0badf00d", "4242", "owner", "777", "{self}", "3", "5", "auth-key", "N", "123456789", "N");
		Stage.Respond("ramen-game/session/login.api", "ikey-777");
		Stage.Login();
		Assert.Equal("777", APIBase.RId);
		Assert.Equal("777", Stage.Received("session/login.api")[0]["rid"]);
		Assert.Equal("ikey-777", APIBase.SelfIKey);
		Assert.StartsWith(System.Environment.GetEnvironmentVariable("RAMEN_SERVER_URL"), APIBase.GameServer);
	}
}
