/*
 * Logs a player into the entry server and passes the results to the rest of the client. Exec signs
 * the current challenge with the player's stored key. ExecOnUnity first runs GetChallengeToken and
 * then, from its handler, logs in with a key taken from a fixed table of ids 1 to 32. process
 * reads the reply in a fixed order, sets Logined, and copies the session, user and server values
 * into APIBase statics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class LoginSaSp : APIBase {
	static Dictionary<int, string> ids;
	/// <summary>
	/// debugId and debugHandler carry the ExecOnUnity arguments into ExecOnUnityHandler. A second
	/// ExecOnUnity call made before the first challenge returns overwrites them, so the handler
	/// uses the latest pair.
	/// </summary>
	static int debugId;
	static APIBase.IAPIBaseEventHandler debugHandler;

	static LoginSaSp() {
		Dictionary<int, string> dic = new Dictionary<int, string>();
		dic.Add(1, "DEBUG_MUKEY_PLACEHOLDER_01");
		dic.Add(2, "DEBUG_MUKEY_PLACEHOLDER_02");
		dic.Add(3, "DEBUG_MUKEY_PLACEHOLDER_03");
		dic.Add(4, "DEBUG_MUKEY_PLACEHOLDER_04");
		dic.Add(5, "DEBUG_MUKEY_PLACEHOLDER_05");
		dic.Add(6, "DEBUG_MUKEY_PLACEHOLDER_06");
		dic.Add(7, "DEBUG_MUKEY_PLACEHOLDER_07");
		dic.Add(8, "DEBUG_MUKEY_PLACEHOLDER_08");
		dic.Add(9, "DEBUG_MUKEY_PLACEHOLDER_09");
		dic.Add(10, "DEBUG_MUKEY_PLACEHOLDER_10");
		dic.Add(11, "DEBUG_MUKEY_PLACEHOLDER_11");
		dic.Add(12, "DEBUG_MUKEY_PLACEHOLDER_12");
		dic.Add(13, "DEBUG_MUKEY_PLACEHOLDER_13");
		dic.Add(14, "DEBUG_MUKEY_PLACEHOLDER_14");
		dic.Add(15, "DEBUG_MUKEY_PLACEHOLDER_15");
		dic.Add(16, "DEBUG_MUKEY_PLACEHOLDER_16");
		dic.Add(17, "DEBUG_MUKEY_PLACEHOLDER_17");
		dic.Add(18, "DEBUG_MUKEY_PLACEHOLDER_18");
		dic.Add(19, "DEBUG_MUKEY_PLACEHOLDER_19");
		dic.Add(20, "DEBUG_MUKEY_PLACEHOLDER_20");
		dic.Add(21, "DEBUG_MUKEY_PLACEHOLDER_21");
		dic.Add(22, "DEBUG_MUKEY_PLACEHOLDER_22");
		dic.Add(23, "DEBUG_MUKEY_PLACEHOLDER_23");
		dic.Add(24, "DEBUG_MUKEY_PLACEHOLDER_24");
		dic.Add(25, "DEBUG_MUKEY_PLACEHOLDER_25");
		dic.Add(26, "DEBUG_MUKEY_PLACEHOLDER_26");
		dic.Add(27, "DEBUG_MUKEY_PLACEHOLDER_27");
		dic.Add(28, "DEBUG_MUKEY_PLACEHOLDER_28");
		dic.Add(29, "DEBUG_MUKEY_PLACEHOLDER_29");
		dic.Add(30, "DEBUG_MUKEY_PLACEHOLDER_30");
		dic.Add(31, "DEBUG_MUKEY_PLACEHOLDER_31");
		dic.Add(32, "DEBUG_MUKEY_PLACEHOLDER_32");
		ids = dic;
	}

	/// <summary>
	/// This reads GetChallengeToken.Challenge as it stands without fetching a new one, and signs it
	/// with CreatePlatformUser.MUKey.
	/// </summary>
	public static LoginSaSp Exec(APIBase.IAPIBaseEventHandler iHandler) {
		return APIBase.Create<LoginSaSp>(iHandler, APIBase.CreateParams("challenge", GetChallengeToken.Challenge, "response", GetChallengeToken.GetResponse(CreatePlatformUser.MUKey), "ostype", OSType));
	}

	static public string OSType {
		get {
			string os = SystemInfo.operatingSystem;
			// Caps the OS string at 100 characters, so a 130-character value keeps only its first
			// 100.
			if (os.Length > 100) os = os.Substring(0, 100);
			return os;
		}
	}

	static public int GetRandomDebugId() {
		System.Random random = new System.Random();
		// Next(ids.Count) returns 0 to 31, and the +1 maps that onto the table keys 1 to 32, so 0
		// gives id 1.
		return random.Next(ids.Count) + 1;
	}

	static public void ExecOnUnity(APIBase.IAPIBaseEventHandler iHandler, int iDebugId) {
		debugId = iDebugId;
		debugHandler = iHandler;
		GetChallengeToken.Exec(new ExecOnUnityHandler());
	}

	class ExecOnUnityHandler : IAPIBaseEventHandler {
		/// <summary>
		/// Runs once the challenge request has succeeded (a transport error's retry answers here
		/// again); a failure or an id not in the table ends here without a login and without
		/// calling debugHandler.
		/// </summary>
		public void APIEventHandler(APIBase iSender, bool iSuccess) {
			string mukey;
			if(!iSuccess || !ids.TryGetValue(debugId, out mukey)) 
				return;
			// Besides the parameters Exec sends, this adds name, the id as text (7 becomes "7"),
			// and muid, the key from the table.
			APIBase.Create<LoginSaSp>(debugHandler, APIBase.CreateParams("challenge", GetChallengeToken.Challenge, "response", GetChallengeToken.GetResponse(mukey), "ostype", OSType, "name", debugId.ToString(), "muid", mukey));
		}
	}

	static public bool Logined { get; private set; }
	static public void ClearStatus() {
		Logined = false;
	}

	static public string MUId { get; private set; }
	static public string NickName { get; private set; }
	static public string UserId { get; private set; }
	static public string ServerAddr { get; private set; }
	static public string ServerId { get; private set; }
	static public string LoginSegmentId { get; private set; }
	static public string AuthKey { get; private set; }
	static public bool IsNewUser { get; private set; }
	static public string SelfFriendCode { get; private set; }
	static public bool IsInviteCodeUsed { get; set; }

	/// <summary>
	/// Returns false once a login has set Logined. ClearStatus is the only shown code that sets it
	/// back.
	/// </summary>
	protected override bool GetCallable() {
		return !Logined;
	}

	protected override string GetUrl() {
		return URLs.AddHostForLogining("ramen-entry/dispatch/login_sa_sp.api");
	}

	protected override bool NeedEncoded() {
		return true;
	}

	protected override void process() {
		NetLog.Log.d("LoginSaSp.process");
		SetEntryTime();
		Logined = Success;
		// The eleven reads below must keep the reply's order, because each takes the next value
		// and dropping one would shift every later field.
		APIBase.SessionKey = GetStrParam();
		MUId = GetStrParam();
		NickName = GetStrParam();
		UserId = GetStrParam();
		ServerAddr = GetStrParam();
		ServerId = GetStrParam();
		LoginSegmentId = GetStrParam();
		AuthKey = GetStrParam();
		IsNewUser = GetBoolParam();
		SelfFriendCode = GetStrParam();
		IsInviteCodeUsed = GetBoolParam();

		// Ensures a trailing slash, so "game01" becomes "game01/", while an address that already
		// ends in "/" is left alone.
		if(!ServerAddr.EndsWith("/")) ServerAddr += "/";

		APIBase.RId = UserId;
		APIBase.SelfGameServer = ServerAddr;
		APIBase.SelfSegmentId = LoginSegmentId;
		APIBase.SelfGameServerId = ServerId;
		// The session key and AuthKey are logged as "***" when set and as an empty string when
		// empty.
		NetLog.Log.d("LoginSp.process.SessionKey = " + (string.IsNullOrEmpty(APIBase.SessionKey) ? "" : "***"));
		NetLog.Log.d("LoginSp.process.MUId = " + MUId);
		NetLog.Log.d("LoginSp.process.NickName = " + NickName);
		NetLog.Log.d("LoginSp.process.RId = " + UserId);
		NetLog.Log.d("LoginSp.process.ServerAddr = " + ServerAddr);
		NetLog.Log.d("LoginSp.process.ServerId = " + ServerId);
		NetLog.Log.d("LoginSp.process.LoginSegmentId = " + LoginSegmentId);
		NetLog.Log.d("LoginSp.process.AuthKey = " + (string.IsNullOrEmpty(AuthKey) ? "" : "***"));
		NetLog.Log.d("LoginSp.process.IsNewUser = " + IsNewUser);
		NetLog.Log.d("LoginSp.process.IsInviteCodeUsed = " + IsInviteCodeUsed);
	}
}
