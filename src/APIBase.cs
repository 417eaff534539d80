/*
 * Base for server API calls. A subclass is built through Create or CreateEx, which register the
 * caller's handler, store extra parameters and can push the instance to the shared
 * ServerConnector. Call builds a WWWForm from version, nonce, OS type, ids and a semicolon-joined
 * params string, and Retry starts the Exec coroutine, which posts the form or, under tutorial
 * control, replays a canned response. preProcess splits the newline-separated reply and reads the
 * result code, API version and server time in that order. It then routes error codes to dialogs,
 * runs the subclass's process and fires the handlers and the static hook. Static state holds
 * session ids, the self or friend server choice and the clock offset that every call shares.
 */
using System.Collections.Generic;
using UnityEngine;

public class APIBase
{
	/// <summary>
	/// Values of ServerType that decide which server, server id, segment and key set the
	/// GameServer, GameServerId, SegmentId and IKey getters return.
	/// </summary>
	public const string SERVER_TYPE_SELF = "server_type_self";
	public const string SERVER_TYPE_FRIEND = "server_type_friend";

	/// <summary>
	/// src の文字コードを判定して、destEncoding に変換して返します。
	/// src の文字コードが不正な場合は、変換をスキップします。
	/// </summary>
	/// <param name="src">変換したい文字列</param>
	/// <param name="destEncoding">変換後の文字コード</param>
	/// <returns>変換後の文字列</returns>
	public static string ConvertEncoding(
		 string src
		 , System.Text.Encoding destEncoding
	)
	{
		// Encoding.GetEncoding is given the src text itself as the encoding name; when no such
		// encoding exists, the exception is caught and src comes back unchanged.
		try
		{
			return ConvertEncoding(
				 src
				 , System.Text.Encoding.GetEncoding(src)
				 , destEncoding
			);
		}
		catch
		{
			return src;
		}
	}

	/// <summary>
	/// src の文字コードが srcEncoding だと仮定して、
	/// destEncoding に変換して返します。
	/// 変換前と変換後の文字コードが同じ場合や、変換前の文字コードが不正な場合は、
	/// 変換をスキップします。
	/// </summary>
	/// <param name="src">変換したい文字列</param>
	/// <param name="srcEncoding">src の文字コード</param>
	/// <param name="destEncoding">変換後の文字コード</param>
	/// <returns>変換後の文字列</returns>
	public static string ConvertEncoding(
		 string src
		 , System.Text.Encoding srcEncoding
		 , System.Text.Encoding destEncoding
	)
	{
		// The bytes of src under srcEncoding are read back as destEncoding text; any exception,
		// such as from a null argument, returns src as it is.
		try
		{
			byte[] bytes = srcEncoding.GetBytes(src);
			return destEncoding.GetString(bytes);
		}
		catch
		{
			return src;
		}
	}

	/// <summary>
	/// Set twice per call: first in Exec to the transport result (no WWW error), then overwritten
	/// in preProcess by whether the server's result code is 0.
	/// </summary>
	public bool Success { get; private set; }
	public string ErrorMsg { get; private set; }
	public bool Busy { get; private set; }
	public int ResultCode { get; private set; }
	public uint ResultAPIVer { get; private set; }
	public long ResultTime { get; private set; }
	/// <summary>
	/// Derived on each read from ResultCode, so after a transport failure it still reflects the
	/// previous ResultCode while Success is false.
	/// </summary>
	public bool ResultSuccess
	{
		get
		{
			return ResultCode == 0;
		}
	}
	/// <summary>
	/// The reply split on newlines; paramIndex walks through it in order via GetStrParam.
	/// </summary>
	public string[] ResultParams { get; private set; }
	public string Nonce { get; private set; }
	public string FRId { get; protected set; }
	public delegate void APIEventHandler(APIBase iSender, bool iSuccess);
	public interface IAPIBaseEventHandler
	{
		void APIEventHandler(APIBase iSender, bool iSuccess);
	}
	/// <summary>
	/// InvokeEvent fires these in list order; entries also listed in autoRemoveHandlers are taken
	/// out after a processed response.
	/// </summary>
	public List<APIEventHandler> EventHandler = new List<APIEventHandler>();
	public bool IsIgnore { get; private set; }
	public bool IsWhite { get; private set; }
	public bool IsBlack { get; private set; }
	/// <summary>
	/// Handlers that preProcess removes from EventHandler once a response has gone through the full
	/// path.
	/// </summary>
	private List<APIEventHandler> autoRemoveHandlers;
	/// <summary>
	/// Copies of the auto-removed handlers, kept after a failed response so that Retry can put them
	/// back into autoRemoveHandlers.
	/// </summary>
	private List<APIEventHandler> retryHandlers;
	/// <summary>
	/// Extra call parameters passed to Init; SetData copies them into the outgoing params.
	/// </summary>
	private Dictionary<string, List<string>> parameters;
	public APIBase OptApi { get; set; }
	public string OptStr { get; set; }
	/// <summary>
	/// Next ResultParams index to read; preProcess resets it to 0 before reading the header fields.
	/// </summary>
	private int paramIndex = 0;
	/// <summary>
	/// Protected so that instances come from Create or CreateEx, which run Init and set up the
	/// handler lists.
	/// </summary>
	protected APIBase() {}
	public static void SetServerConnector(ServerConnector iServerConnector)
	{
		ServerConnector = iServerConnector;
	}
	public static bool EXEC_ON_IOS = false;
	public static bool EXEC_ON_ANDROID = true;
	/// <summary>
	/// Evaluated once at static initialization from the two flags above; later assignments to
	/// EXEC_ON_IOS or EXEC_ON_ANDROID do not update it.
	/// </summary>
	public static bool EXEC_ON_MOBILE = EXEC_ON_ANDROID || EXEC_ON_IOS;
	protected const int API_VERSION = 3600;
	/// <summary>
	/// Starts as API_VERSION and is sent as the ver form field by Call; the setter changes it for
	/// every later call.
	/// </summary>
	private static int apiVersion = API_VERSION;
	public static int APIVersion
	{
		get
		{
			return apiVersion;
		}
		set
		{
			apiVersion = value;
		}
	}
	protected const string GAME_VERSION = "2.2.9";
	private static string gameVersion = GAME_VERSION;
	public static string GameVersion
	{
		get
		{
			return gameVersion;
		}
		set
		{
			gameVersion = value;
		}
	}
	public static string SessionKey { get; protected set; }
	public static string UserName { get; protected set; }
	public static string RId { get; protected set; }
	public static int LastError { get; private set; }
	protected static ServerConnector ServerConnector { get; private set; }
	public static long LastReceivedTime { get; private set; }
	protected static System.DateTime BASETIME1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
	/// <summary>
	/// Server clock minus local clock in milliseconds, written only by SetEntryTime.
	/// </summary>
	public static long DiffTime { get; private set; }
	public static string ServerType { get; protected set; }

	public static bool IsSelf
	{
		get { return ServerType == SERVER_TYPE_SELF; }
	}
	public static bool IsFried
	{
		get { return ServerType == SERVER_TYPE_FRIEND; }
	}

	public static string SelfGameServer { get; protected set; }
	public static string SelfGameServerId { get; protected set; }
	public static string SelfSegmentId { get; protected set; }
	public static string SelfIKey { get; protected set; }
	public static string FriendGameServer { get; protected set; }
	public static string FriendGameServerId { get; protected set; }
	public static string FriendSegmentId { get; protected set; }
	public static string FriendIKey { get; protected set; }

	/// <summary>
	/// Any ServerType other than SERVER_TYPE_FRIEND, including null before either switch runs,
	/// selects the self values; the three getters below follow the same rule.
	/// </summary>
	public static string GameServer
	{
		get
		{
			return !IsFried ? SelfGameServer : FriendGameServer;
		}
	}

	public static string GameServerId
	{
		get
		{
			return !IsFried ? SelfGameServerId : FriendGameServerId;
		}
	}

	public static string SegmentId
	{
		get
		{
			return !IsFried ? SelfSegmentId : FriendSegmentId;
		}
	}

	public static string IKey
	{
		get
		{
			return !IsFried ? SelfIKey : FriendIKey;
		}
	}

	/// <summary>
	/// 本人状態に切り替える
	/// 
	/// WebView側のみ、ゲームシステム側はWebViewからフレンド判定されたこている時に動作する。
	/// </summary>
	public static void SwitchSelf()
	{
		// The change is static, so every APIBase instance reads the self server values from here
		// on.
		ServerType = SERVER_TYPE_SELF;
		NetLog.Log.d("APIBase.SwitchSelf.GameServer = ", GameServer);
	}

	/// <summary>
	/// フレンド状態に切り替える
	/// 
	/// WebView側のみ、ゲームシステム側はWebViewからフレンド判定されたこている時に動作する。
	/// </summary>
	public static void SwitchFrined()
	{
		ServerType = SERVER_TYPE_FRIEND;
		NetLog.Log.d("APIBase.SwitchFrined.GameServer = ", GameServer);
	}

	/// <summary>
	/// Milliseconds since the Unix epoch from the local UTC clock, truncated toward zero by the
	/// long cast.
	/// </summary>
	public static long GetEpochMills()
	{
		return (long)(System.DateTime.UtcNow - BASETIME1970).TotalMilliseconds;
	}

	/// <summary>
	/// A local time of 1,000,000 with DiffTime 500 gives 1,000,500; Call sends this value as the
	/// time parameter.
	/// </summary>
	public static long GetEpochMillsAdjustServer()
	{
		return GetEpochMills() + DiffTime;
	}

	/// <summary>
	/// True once at least iInterval ms have passed since iEpochMills: start 1000, now 1600 and
	/// interval 500 give 600 &gt;= 500, so true. iUseAdjustServer should match the clock that
	/// produced iEpochMills.
	/// </summary>
	public static bool IntervalOver(long iEpochMills, long iInterval, bool iUseAdjustServer = false)
	{
		long lEpochMillsCur = 0;
		if (iUseAdjustServer)
		{
			lEpochMillsCur = GetEpochMillsAdjustServer();
		}
		else
		{
			lEpochMillsCur = GetEpochMills();
		}
		return (lEpochMillsCur - iEpochMills) >= iInterval;
	}

	protected void SetEntryTime()
	{
		// A ResultTime of 2,000,300 against a local 2,000,000 stores 300; this must run after
		// preProcess has read ResultTime.
		DiffTime = ResultTime - GetEpochMills();
	}

	public static string CreateMultiValueParams(string[] iValues, string iSep)
	{
		return string.Join(iSep, iValues);
	}
	/// <summary>
	/// Builds name-value pairs: ("id", {"1","2"}, "=", "&amp;") gives "id=1&amp;id=2&amp;", and the
	/// trailing cut, which drops exactly one character, leaves "id=1&amp;id=2". An empty iValues
	/// returns an empty string.
	/// </summary>
	public static string CreateMultiValueParams2(string iName, string[] iValues, string iNVSep, string iSep)
	{
		var iKeyPrize = string.Empty;
		foreach (var lValue in iValues)
		{
			iKeyPrize = iKeyPrize + iName + iNVSep + lValue + iSep;
		}
		if (iKeyPrize.EndsWith(iSep))
		{
			iKeyPrize = iKeyPrize.Substring(0, iKeyPrize.Length - 1);
		}
		return iKeyPrize;
	}
	/// <summary>
	/// {3, 5} with "," gives "3,5," and is trimmed to "3,5"; as above, the trim drops one
	/// character.
	/// </summary>
	public static string CreateMultiValueParams(int[] iValues, string iSep)
	{
		var lFriendIds = string.Empty;
		foreach (var lValue in iValues)
		{
			lFriendIds = lFriendIds + lValue.ToString() + iSep;
		}
		if (lFriendIds.EndsWith(iSep))
		{
			lFriendIds = lFriendIds.Substring(0, lFriendIds.Length - 1);
		}
		return lFriendIds;
	}

	/// <summary>
	/// Reads iParams as key, value pairs, so the count must be even; an odd count reads past the
	/// end at iParams[i + 1]. Pairs with a null key are skipped, and a null value becomes empty.
	/// </summary>
	public static Dictionary<string, List<string>> CreateParams(params string[] iParams)
	{
		Dictionary<string, List<string>> lParams = new Dictionary<string, List<string>>();
		for (int i = 0; i < iParams.Length; i += 2)
		{
			string lKey = iParams[i];
			string lValue = iParams[i + 1];
			if (lKey == null)
			{
				continue;
			}
			if (lValue == null)
			{
				lValue = string.Empty;
			}
			List<string> lList = null;
			// Repeated keys append to the existing list, so ("a","1","a","2") gives a: [1, 2].
			lParams.TryGetValue(lKey, out lList);
			if (lList == null)
			{
				lList = new List<string>();
			}
			// A backspace character separates several values in one string, so "2\b3" adds 2 and 3
			// as separate entries.
			if (lValue.IndexOf('\b') > -1)
			{
				var lValues = lValue.Split('\b');
				foreach (var lSplit in lValues)
				{
					lList.Add(lSplit);
				}
			}
			else
			{
				lList.Add(lValue);
			}
			// The list is new only for a first-seen key, so it is added once; later pairs extend
			// it in place.
			if (!lParams.ContainsKey(lKey))
			{
				lParams.Add(lKey, lList);
			}
		}
		return lParams;
	}

	/// <summary>
	/// Shorthand for CreateEx with no extra parameters, auto-removal of the callback and an
	/// immediate push to the connector.
	/// </summary>
	public static T Create<T>(IAPIBaseEventHandler iCallBack) where T : APIBase, new()
	{
		return CreateEx<T>(iCallBack, null, /*自動削除*/true, /*実行*/true);
	}

	public static T Create<T>(IAPIBaseEventHandler iCallBack, Dictionary<string, List<string>> iParams) where T : APIBase, new()
	{
		return CreateEx<T>(iCallBack, iParams, /*自動削除*/true, /*実行*/true);
	}

	public static T Create<T>(IAPIBaseEventHandler iCallBack, bool iAutoRemove, bool iNeedCall) where T : APIBase, new()
	{
		return CreateEx<T>(iCallBack, null, iAutoRemove, iNeedCall);
	}

	/// <summary>
	/// T needs a public parameterless constructor; the server is contacted only if Init decides to
	/// push the instance.
	/// </summary>
	public static T CreateEx<T>(IAPIBaseEventHandler iCallBack, Dictionary<string, List<string>> iParams, bool iAutoRemove, bool iNeedCall) where T : APIBase, new()
	{
		var lRet = new T();
		lRet.Init(iCallBack, iParams, iAutoRemove, iNeedCall);
		return lRet;
	}

	protected virtual void Init() { }

	/// <summary>
	/// 共通初期化
	/// 
	/// 独自用に拡張されたパラメータを挿入する場合はこちらを使う
	/// </summary>
	/// <param name="iCallBack">呼出元のハンドラ</param>
	/// <param name="iParams">独自用に拡張されたパラメータ</param>
	protected void Init(IAPIBaseEventHandler iCallBack, Dictionary<string, List<string>> iParams, bool iAutoRemove, bool iNeedCall)
	{
		// Each instance gets its own lists; RemoveEvent, Retry and preProcess assume these exist,
		// so instances must go through Init.
		autoRemoveHandlers = new List<APIEventHandler>();
		retryHandlers = new List<APIEventHandler>();
		if (iCallBack != null)
		{
			// The callback is stored as a delegate bound to iCallBack; RemoveEvent can later match
			// it because delegates with the same target and method compare equal.
			EventHandler.Add(iCallBack.APIEventHandler);
			if (iAutoRemove)
			{
				autoRemoveHandlers.Add(iCallBack.APIEventHandler);
			}
		}
		parameters = iParams;
		// The subclass hook runs after parameters is assigned, so overrides can read it, and
		// before the push.
		Init();
		// This requires SetServerConnector to have run; a subclass can veto the push through
		// GetCallable.
		if (iNeedCall && GetCallable())
		{
			ServerConnector.Push(this);
		}
	}
	protected virtual bool GetCallable() { return true; }
	protected virtual string GetUrl() { return string.Empty; }
	protected virtual bool IsAvailableVersion() { return true; }

	/// <summary>
	/// Returns 0 for null, empty or non-numeric text, so a failed parse cannot be told apart from a
	/// real 0.
	/// </summary>
	public static int ParseInt(string iStr)
	{
		int lRet = 0;
		if (!int.TryParse(iStr, out lRet))
		{
			lRet = 0;
		}
		return lRet;
	}

	protected string GetStrParam()
	{
		// Reads reply lines in order; reading past the end throws UnityException, which the typed
		// getters rethrow and preProcess catches around process.
		if (paramIndex < ResultParams.Length)
		{
			return ResultParams[paramIndex++];
		}
		else
		{
			NetLog.Log.d("APIBase.GetStrParam.INDEX_OVER: Index = " + paramIndex);
			throw new UnityException("APIBase.GetStrParam.INDEX_OVER: Index = " + paramIndex);
		}
	}

	protected string GetStrParamWithoutYenN()
	{
		string lRet = GetStrParam();
		if (lRet == null)
		{
			return null;
		}
		// Removes the two-character sequence backslash-n, not real newlines, which the split in
		// preProcess has already consumed.
		return lRet.Replace("\\n", string.Empty);
	}

	protected int GetIntParam()
	{
		int lRet;
		// Out-of-range reads still throw through the UnityException clause; only conversion
		// failures, such as "abc" or an overflow, yield 0.
		try
		{
			lRet = System.Convert.ToInt32(GetStrParam());
		}
		catch (UnityException)
		{
			throw;
		}
		catch
		{
			lRet = 0;
		}
		return lRet;
	}

	protected uint GetUIntParam()
	{
		uint lRet;
		try
		{
			lRet = System.Convert.ToUInt32(GetStrParam());
		}
		catch (UnityException)
		{
			throw;
		}
		catch
		{
			lRet = 0;
		}
		return lRet;
	}

	protected bool GetBoolParam()
	{
		bool lRet;
		try
		{
			string lFlag = GetStrParam();
			// Only "Y" and "1" count as true; "y", "true" or anything else gives false.
			lRet = lFlag == "Y" || lFlag == "1";
		}
		catch (UnityException)
		{
			throw;
		}
		catch
		{
			lRet = false;
		}
		return lRet;
	}

	protected long GetLongParam()
	{
		long lRet;
		try
		{
			lRet = System.Convert.ToInt64(GetStrParam());
		}
		catch (UnityException)
		{
			throw;
		}
		catch
		{
			lRet = 0;
		}
		return lRet;
	}

	protected ulong GetULongParam()
	{
		ulong lRet;
		try
		{
			// Casts the signed result, so in an unchecked context -1 becomes ulong.MaxValue;
			// values above long.MaxValue already fail in GetLongParam and give 0.
			lRet = (ulong)GetLongParam();
		}
		catch (UnityException)
		{
			throw;
		}
		catch
		{
			lRet = 0;
		}
		return lRet;
	}

	protected string[] GetArrayParam()
	{
		return GetArrayParam(",");
	}

	protected string[] GetArrayParam(string iSep)
	{
		string[] lArray;
		try
		{
			// Splits on the first character of iSep only; an empty iSep fails at iSep[0], and the
			// method returns null.
			lArray = GetStrParam().Split(iSep[0]);
		}
		catch (UnityException)
		{
			throw;
		}
		catch
		{
			lArray = null;
		}
		return lArray;
	}

	protected virtual bool HasData()
	{
		return parameters != null && parameters.Count > 0;
	}
	protected virtual void SetData(Dictionary<string, List<string>> iParams)
	{
		// Copies each stored entry into iParams with Add, which throws on a key already present,
		// so parameters must not contain time, which Call adds first.
		if (parameters != null)
		{
			foreach (KeyValuePair<string, List<string>> lParam in parameters)
			{
				iParams.Add(lParam.Key, lParam.Value);
			}
		}
	}

	protected virtual void process() { }

	protected void InvokeEvent(bool iSuccess)
	{
		NetLog.Log.d("APIBase.InvokeEvent");
		int lCount = 0;
		foreach (var lHandler in EventHandler)
		{
			// Handler exceptions are logged and swallowed, so one failing handler does not stop
			// the rest.
			try
			{
				NetLog.Log.d("APIBase.InvokeEvent.Fire.handler = ", lHandler.ToString());
				lCount++;
				NetLog.Log.d("APIBase.InvokeEvent.Fire 1");
				lHandler(this, iSuccess);
				NetLog.Log.d("APIBase.InvokeEvent.Fire 2");
			}
			catch
			{
				NetLog.Log.d("APIBase.InvokeEvent exception");
			}
		}
		// lCount counts every handler attempted, including ones that threw, so Disabler is hidden
		// only when EventHandler was empty.
		if (lCount == 0 && Disabler.isShown)
		{
			Disabler.Hide();
		}
	}

	protected System.Collections.IEnumerator GetMaintenanceNotification()
	{
		// The current epoch milliseconds as t make each request URL distinct; the fetched text has
		// <br> turned into newlines and is shown under the error message.
		WWW www = new WWW(URLs.NewsURL + "?t=" + GetEpochMills());
		yield return www;
		string maintenance = www.text.Replace("<br>", "\n");
		NetLog.Log.d("APIBase.GetMaintenanceNotification.news = ", maintenance);
		FatalErrorDialog.ShowAsInfo(GetErrorMessage() + "\n" + "\n" + maintenance, true);
	}

	public string GetErrorMessage()
	{
		return ServerError.Instance.GetError(ResultCode) + "\n(" + ResultCode.ToString() + ")";
	}

	protected virtual void preProcess(string iResponse)
	{
		NetLog.Log.d("ApiBase.preProcess.iResponse = " + iResponse);
		// The header lines come first (result code, API version, server time), so they are read
		// here, and process then starts reading at index 3.
		paramIndex = 0;
		ResultParams = iResponse.Split('\n');
		ResultCode = GetIntParam();
		ResultAPIVer = GetUIntParam();
		ResultTime = GetLongParam();
		LastReceivedTime = ResultTime;
		Success = ResultCode == 0;
		// Error codes take three routes. Black codes fire the handlers and then show a
		// maintenance, version-update or fatal dialog. Other codes that are not ignored fire the
		// handlers and show a message. Ignored codes continue into process like a success, but
		// with Success false.
		IsIgnore = SpAPILists.isIgnore(ResultCode);
		IsBlack = SpAPILists.isBlack(ResultCode);
		if (!Success)
		{
			string lMsg = GetErrorMessage();
			NetLog.Log.d("ApiBase.preProcess.ErrorMsg = '" + ResultCode.ToString() + ":" + ServerError.Instance.GetError(ResultCode) + "'");
			if (IsBlack)
			{
				InvokeEvent(Success);
				switch (ResultCode)
				{
					case ServerError.ERROR_ALL_SERVER_MAINTENANCE:
					case ServerError.ERROR_SERVER_MAINTENANCE:
						ServerConnector.Instance.StartCoroutine(GetMaintenanceNotification());
						break;
					case ServerError.ERROR_SERVER_BUSY:
					case ServerError.ERROR_SERVER_BUSY_LIMIT:
						FatalErrorDialog.Show(lMsg);
						break;
					case ServerError.ERROR_OLD_API_VERSION:
					case ServerError.ERROR_NEW_API_VERSION:
						FatalErrorDialog.ShowAsVerup(lMsg);
						break;
					default:
						FatalErrorDialog.Show(lMsg);
						break;
				}
				// Both early returns skip process, the static hook and the auto-removal, so
				// auto-remove handlers stay in EventHandler and retryHandlers is left as it was.
				return;
			}
			else if (!IsIgnore)
			{
				InvokeEvent(Success);
				MessageDialog.ShowMessage(lMsg);
				return;
			}
		}
		// Only UnityException, such as reading past the end of the reply, is caught; other
		// exceptions from process leave preProcess before any handler fires.
		try
		{
			process();
		}
		catch (UnityException e)
		{
			NetLog.Log.d("ApiBase.preProcess.ErrorOccured.");
			NetLog.Log.d(e.StackTrace);
		}
		InvokeEvent(Success);
		try
		{
			// The static hook runs after the instance handlers; its exceptions are logged so that
			// the cleanup below still runs.
			if (tb != null && tb.GetInvocationList() != null && tb.GetInvocationList().Length > 0)
			{
				tb(this,Success);
			}
		}
		catch (System.Exception e)
		{
			NetLog.Log.d("ApiBase.preProcess.OnApiCalledHook.Invoke.ErrorOccured.");
			NetLog.Log.d(e.StackTrace);
		}
		// After a failed response that reached this point (an ignored code), the auto-remove
		// handlers are kept in retryHandlers for Retry; on success the list ends empty.
		retryHandlers.Clear();
		if (!Success)
		{
			foreach (var lHandler in autoRemoveHandlers)
			{
				retryHandlers.Add(lHandler);
			}
		}
		foreach (var lRemove in autoRemoveHandlers)
		{
			EventHandler.Remove(lRemove);
		}
		autoRemoveHandlers.Clear();
	}

	/// <summary>
	/// Transport failure path from Exec: the handlers receive false, and ResultCode and
	/// ResultParams keep their earlier values.
	/// </summary>
	protected virtual void Error()
	{
		NetLog.Log.d("ApiBase.error.ErrorMsg = '" + ErrorMsg + "'");
		InvokeEvent(false);
	}

	public void RemoveEvent(IAPIBaseEventHandler iCallBack)
	{
		// Removes the handler from both lists; a handler that is not registered is a no-op, since
		// List.Remove just returns false.
		EventHandler.Remove(iCallBack.APIEventHandler);
		autoRemoveHandlers.Remove(iCallBack.APIEventHandler);
	}

	public void RemoveEventAll()
	{
		// Clears only the auto-remove and retry lists; handlers already in EventHandler stay
		// registered.
		autoRemoveHandlers.Clear();
		retryHandlers.Clear();
	}

	protected virtual System.Collections.IEnumerator Exec()
	{
		// When V2Tutorial allows a normal call, the form built by Call is posted to GetUrl;
		// otherwise a canned tutorial response is replayed after a short delay.
		if (V2Tutorial.GetIsNormalCall(this.GetType().Name, true))
		{
			WWW apiWWW = new WWW(GetUrl(), form);
			NetLog.Log.d("ApiBase.Exec.Call Api Class = " + this.GetType().Name);
			NetLog.Log.d("V2TutorialLog Class: " + this.GetType().Name);
			yield return apiWWW;
			ErrorMsg = apiWWW.error;
			// Success here means only that the transport returned without an error; preProcess
			// later replaces it with the result-code check.
			Success = ErrorMsg == null;
			NetLog.Log.d("ApiBase.Exec.Called Api Success = " + Success);
			NetLog.Log.d("ApiBase.Exec.Called Api ErrorMsg = " + ErrorMsg);
			if (Success)
			{
				NetLog.Log.d("ApiBase.Exec.WillCall.PreProcess: iCaller = " + apiWWW);
				var res = apiWWW.text;
				NetLog.Log.d("ApiBase.Exec.WillCall.PreProcess: iCaller.Text = " + res);
				preProcess(res);
			}
			else
			{
				var msg = "通信エラーです。\n\n通信環境の良いところでリトライしてください。\n\n";
				RetryDialog.Show(msg);
				Error();
			}
		    // Busy is cleared only after preProcess or Error has finished, so it stays true
		    // through the handler callbacks.
		    Busy = false;
	    }
		else
		{
			NetLog.Log.i("[V2TutorialLog] ApiBase.Exec.Call Api Class = " + this.GetType().Name);

			if (V2Tutorial.GetIsIgnoreCall(this.GetType().Name))
			{
				NetLog.Log.i("[V2TutorialLog] ApiBase.Exec ***IGNORE*** " + this.GetType().Name);
				// yield return null waits one frame and then execution continues, so the canned
				// response below is still applied.
				yield return null;
			}

			//ロード画面にかぶせたいため、遅延させる。
			yield return new WaitForSeconds(0.2f + UnityEngine.Random.value * 0.2f);

			// The random 0.2 to 0.4 second wait has passed by here; the fields are set as for a
			// transport success so that preProcess handles the canned text the same way.
			ErrorMsg = string.Empty;
			Success = true;
			
			string res = V2Tutorial.GetAPIRes(this.GetType().Name);
			NetLog.Log.i("[V2TutorialLog] ApiBase.Exec.WillCall.PreProcess: iCaller.Text = " + res);
			preProcess(res);
			
			Busy = false;
		}
	}

	protected virtual bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Needs a prior Call, which builds the form that Exec posts.
	/// </summary>
	public void Retry()
	{
		// After a return to the title the call is dropped and the pending auto-remove and retry
		// lists are cleared, with no handler fired.
		if (Loader.Instance.backTitle)
		{
			// タイトルに戻ったので、Callしない
			RemoveEventAll();
			return;
		}
		// バージョンアップにて、APIを実行しない
		if (!IsAvailableVersion())
		{
			// A failed version check reports failure to the handlers without contacting the
			// server.
			InvokeEvent(false);
			return;
		}

		// チュートリアルの制御にて、APIを実行しない
		if (!V2Tutorial.GetIsNormalCall(this.GetType().Name, false))
		{ 
			// Under tutorial control with false as the second argument, Retry returns without
			// firing handlers or setting Busy.
			return;
		};

		Busy = true;
		// Re-queues the handlers kept after a failed response into autoRemoveHandlers; the next
		// preProcess clears retryHandlers itself.
		foreach (var lHandler in retryHandlers)
		{
			autoRemoveHandlers.Add(lHandler);
		}
		ServerConnector.StartCoroutine(Exec());
	}

	public string CreateNonce()
	{
		// The nonce is the current UTC tick count as text; since Call keeps an existing Nonce,
		// this sets the value the next Call sends.
		Nonce = System.DateTime.UtcNow.Ticks.ToString();
		return Nonce;
	}

	private WWWForm form;
	/// <summary>
	/// Backing delegate for OnApiCalledHook, shared by all instances and invoked from preProcess
	/// after each fully processed response.
	/// </summary>
	private static OnApiCalledHookDelegate tb;
	public static event OnApiCalledHookDelegate OnApiCalledHook
	{
		// The Synchronized accessors serialize subscription changes to this static event.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			tb += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			tb -= value;
		}
	}
	public delegate void OnApiCalledHookDelegate(APIBase iApi, bool iSuccess);

	public virtual void Call()
	{
		if (Nonce == null)
		{
			// Set only when null, so repeated Calls on the same instance send the same nonce
			// unless CreateNonce runs in between.
			Nonce = System.DateTime.UtcNow.Ticks.ToString();
		}
		int osType = 0;
		// If both flags are true, Android's 2 overrides iOS's 1; with neither set, ostype is 0.
		if (EXEC_ON_IOS) { osType = 1; }
		if (EXEC_ON_ANDROID) { osType = 2; }

		form = new WWWForm();
		form.AddField("ver", APIVersion);
		form.AddField("nonce", Nonce);
		form.AddField("ostype", osType);
		form.AddField("plain", "false");
		
		// 上記４つは共通パラメータ

		if (RId != null)
		{
			form.AddField("rid", RId);
			// FRId starts as RId and may be replaced by a FrId entry from the parameters below.
			FRId = RId;
		}
		if (IKey != null)
		{
			form.AddField("ikey", IKey);
		}

		Dictionary<string, List<string>> lParams = new Dictionary<string, List<string>>();
		List<string> lList = new List<string>();
		// time is always added, so lSend starts with a leading ';' that Substring(1) below can
		// drop.
		lList.Add(GetEpochMillsAdjustServer().ToString());
		lParams.Add("time", lList);
		if (this.HasData())
		{
			SetData(lParams);
		}
		string lSend = string.Empty;
		foreach (KeyValuePair<string, List<string>> lParam in lParams)
		{
			foreach (string lValue in lParam.Value)
			{
				// A FrId value goes out as the frid field instead of inside params; with several
				// values, the last one wins.
				if (lParam.Key == FRIEND_ID_KEY)
				{
					FRId = lValue;
				}
				else
				{
					// Each value adds ";key:value", and an empty key adds just ";value"; time 5000
					// and id [7, 8] build ";time:5000;id:7;id:8".
					lSend = lSend + ";" + lParam.Key + (!string.IsNullOrEmpty(lParam.Key) ? ":" : string.Empty) + lValue;
				}
			}
		}
		lSend = lSend.Substring(1);
		if (NeedEncoded())
		{
			// Encoding is applied to the finished string, so it covers time and every parameter
			// but not frid or the other form fields.
			lSend = ServerConnector.Encode(lSend);
		}
		form.AddField("params", lSend);
		if (FRId != null)
		{
			form.AddField("frid", FRId);
		}
		NetLog.Log.d("APIBase.Call.to----------\n" + GetUrl() + "\n" + "params = '" + lSend + "'");
		// Retry is what starts the request, so its checks for the title return, the version and
		// the tutorial apply to first calls too.
		Retry();
	}

	public const string FRIEND_ID_KEY = "FrId";
}
