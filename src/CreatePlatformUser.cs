using UnityEngine;

/// <summary>
/// Creates the platform user for the temporary credential and keeps its MU key, with which every
/// later login answers the challenge. The key is stored per server in PlayerPrefs.
/// </summary>
class CreatePlatformUser : APIBase {
	static string pushedMUKey;

	public static CreatePlatformUser Exec(APIBase.IAPIBaseEventHandler iHandler) {
		return APIBase.Create<CreatePlatformUser>(iHandler, APIBase.CreateParams("token", GetPreLoginKey.TemporaryCredential));
	}

	static string PrefKey {
		get { return URLs.GetServerPrefix() + "MUKey"; }
	}

	static public string MUKey {
		get { return PlayerPrefs.GetString(PrefKey, string.Empty); }
		private set {
			PlayerPrefs.SetString(PrefKey, value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Keeps the MU key aside before the caches are cleared; PopMUID writes it back.
	/// </summary>
	static public void PushMUID() {
		pushedMUKey = MUKey;
	}

	static public void PopMUID() {
		if (pushedMUKey != null) MUKey = pushedMUKey;
	}

	protected override string GetUrl() {
		return URLs.AddHostForLogining("ramen-entry/dispatch/create_platform_user.api");
	}

	protected override bool NeedEncoded() {
		return true;
	}

	protected override void process() {
		NetLog.Log.d("CreatePlatformUser.process");
		MUKey = GetStrParam();
		NetLog.Log.d("CreatePlatformUser.process.MUKey = " + (string.IsNullOrEmpty(MUKey) ? "" : "***"));
	}
}
