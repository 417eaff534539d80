/// <summary>
/// First request of the login: gets the temporary credential that RefreshToken and
/// CreatePlatformUser send as their token.
/// </summary>
class GetPreLoginKey : APIBase {
	public static GetPreLoginKey Exec(APIBase.IAPIBaseEventHandler iHandler) {
		return APIBase.Create<GetPreLoginKey>(iHandler);
	}

	static public string TemporaryCredential { get; private set; }

	protected override string GetUrl() {
		return URLs.AddHostForLogining("ramen-entry/dispatch/get_pre_login_key.api");
	}

	protected override bool NeedEncoded() {
		return true;
	}

	protected override void process() {
		NetLog.Log.d("GetPreLoginKey.process");
		TemporaryCredential = GetStrParam();
	}
}
