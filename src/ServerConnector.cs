using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends the API requests one at a time, in the order they were pushed, and runs the login.
/// </summary>
public class ServerConnector : MonoBehaviour, APIBase.IAPIBaseEventHandler {

	public delegate void ConnectorEventHandler(APIBase iSender, bool iSuccess);

	/// <summary>
	/// Fired after each request has finished, i.e. after its own handlers.
	/// </summary>
	public event ConnectorEventHandler ConnectorEvent;

	private static ServerConnector instance_;
	private List<APIBase> queue_ = new List<APIBase>();
	private bool running_;
	private APIBase failed_;
	private APIBase retry_;
	// G3Codec key of the encoded params: 0 until the login hands over the session key.
	private uint key_;

	void Awake() {
		if (instance_ == null) {
			instance_ = this;
			APIBase.SetServerConnector(this);
			DontDestroyOnLoad(gameObject);
		}
	}

	public static ServerConnector Instance {
		get {
			if (instance_ == null) {
				GameObject go = new GameObject("Server Connector");
				instance_ = go.AddComponent<ServerConnector>();
			}
			return instance_;
		}
	}

	/// <summary>
	/// Drops the connector with its queue and listeners and lets the next login start anew.
	/// </summary>
	public static void Reset() {
		LoginSaSp.ClearStatus();
		if (instance_ != null) {
			instance_.Clear();
			Destroy(instance_.gameObject);
			instance_ = null;
		}
	}

	/// <summary>
	/// Drops the requests that have not gone out yet and the failed one.
	/// </summary>
	public void Clear() {
		queue_.Clear();
		failed_ = null;
		retry_ = null;
	}

	public void Push(APIBase iApi) {
		queue_.Add(iApi);
		Next();
	}

	/// <summary>
	/// Sends again the last request that failed for a transport error (RetryDialog's retry).
	/// </summary>
	public void Retry() {
		if (failed_ == null) {
			return;
		}
		retry_ = failed_;
		failed_ = null;
		queue_.Insert(0, retry_);
		Next();
	}

	private void Next() {
		if (!running_) {
			running_ = true;
			StartCoroutine(Run());
		}
	}

	private IEnumerator Run() {
		while (queue_.Count > 0) {
			APIBase lApi = queue_[0];
			queue_.RemoveAt(0);
			if (lApi == retry_) {
				retry_ = null;
				lApi.Retry();
			} else {
				lApi.Call();
			}
			while (lApi.Busy) {
				yield return null;
			}
			if (!string.IsNullOrEmpty(lApi.ErrorMsg)) {
				failed_ = lApi;
			}
			if (ConnectorEvent != null) {
				// As APIBase does for its handlers: a listener that throws doesn't stop the queue.
				try {
					ConnectorEvent(lApi, lApi.Success);
				} catch (System.Exception e) {
					Debug.LogException(e);
				}
			}
		}
		running_ = false;
	}

	public string Encode(string iStr) {
		return new G3Codec(key_).Encode(iStr);
	}

	/// <summary>
	/// GetPreLoginKey, RefreshToken, CreatePlatformUser (only while no MU key is stored),
	/// GetChallengeToken, LoginSaSp, APISessionLogin; a debug id logs in with its debug MU key
	/// instead of the platform user's.
	/// </summary>
	public void StartLogin(int iDebugId) {
		key_ = 0;
		if (iDebugId != 0) {
			LoginSaSp.ExecOnUnity(this, iDebugId);
		} else {
			GetPreLoginKey.Exec(this);
		}
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess) {
		if (!iSuccess) {
			return;
		}
		if (iSender is GetPreLoginKey) {
			RefreshToken.Exec(this);
		} else if (iSender is RefreshToken) {
			if (string.IsNullOrEmpty(CreatePlatformUser.MUKey)) {
				CreatePlatformUser.Exec(this);
			} else {
				GetChallengeToken.Exec(this);
			}
		} else if (iSender is CreatePlatformUser) {
			GetChallengeToken.Exec(this);
		} else if (iSender is GetChallengeToken) {
			LoginSaSp.Exec(this);
		} else if (iSender is LoginSaSp) {
			// The session key that the login hands over is the key of the encoded params from here on.
			uint.TryParse(APIBase.SessionKey, System.Globalization.NumberStyles.HexNumber, null, out key_);
			APISessionLogin.Exec(this);
		}
	}
}
