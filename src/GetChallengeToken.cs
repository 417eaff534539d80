using System.Security.Cryptography;

/// <summary>
/// Gets a one-time challenge; the login and the user move answer it with GetResponse of the MU key.
/// </summary>
class GetChallengeToken : APIBase {
	public static GetChallengeToken Exec(APIBase.IAPIBaseEventHandler iHandler) {
		return APIBase.Create<GetChallengeToken>(iHandler);
	}

	static public string Challenge { get; private set; }

	/// <summary>
	/// The answer to the challenge: SHA-1 of "challenge:key" in upper-case hex.
	/// </summary>
	static public string GetResponse(string iKey) {
		SHA1CryptoServiceProvider lSha1 = new SHA1CryptoServiceProvider();
		byte[] lBytes = lSha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Challenge + ":" + iKey));
		lSha1.Clear();
		return System.BitConverter.ToString(lBytes).Replace("-", string.Empty);
	}

	protected override string GetUrl() {
		return URLs.AddHostForLogining("ramen-entry/dispatch/get_challenge_token.api");
	}

	protected override bool NeedEncoded() {
		return true;
	}

	protected override void process() {
		NetLog.Log.d("GetChallengeToken.process");
		Challenge = GetStrParam();
	}
}
