using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IOPath = System.IO.Path;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stage the tests play on: the game server's stand-in, started in-process once for the run on
/// a copy of its shipped responses that a test may change, and the game pointed at it through its
/// settings. Reset gives each test a fresh game.
/// </summary>
public static class Stage
{
	public static readonly string ResponsesDir;
	public static readonly List<StandInServer.Request> Requests = new List<StandInServer.Request>();
	static readonly string shipped_ = IOPath.Combine(AppContext.BaseDirectory, "responses");

	static Stage()
	{
		TcpListener lPort = new TcpListener(IPAddress.Loopback, 0);
		lPort.Start();
		int lNumber = ((IPEndPoint)lPort.LocalEndpoint).Port;
		lPort.Stop();
		string lRoot = IOPath.Combine(IOPath.GetTempPath(), "ramen-tests-" + lNumber);
		ResponsesDir = IOPath.Combine(lRoot, "responses");
		string lUrl = "http://127.0.0.1:" + lNumber + "/";
		Environment.SetEnvironmentVariable("RAMEN_SERVER_URL", lUrl);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", IOPath.Combine(lRoot, "data"));
		StandInServer lServer = new StandInServer(lUrl, ResponsesDir);
		lServer.RequestReceived += r => { lock (Requests) { Requests.Add(r); } };
		lServer.Start();
	}

	/// <summary>
	/// No objects, no status, no saved prefs, no login, the shipped responses.
	/// </summary>
	public static void Reset()
	{
		Player.Reset();
		ServerConnector.Reset();
		StatusAccessor.Status.Clear();
		Sender.Instance.Clear();
		// a new process's Transition: off until Loader first pops a scene
		Transition.Enabled = Transition.IsShown = false;
		APIMasterspGetResourceList.SetForce();
		File.Delete(IOPath.Combine(Application.persistentDataPath, "PlayerPrefs.json"));
		if (Directory.Exists(ResponsesDir))
		{
			Directory.Delete(ResponsesDir, true);
		}
		foreach (string lFile in Directory.GetFiles(shipped_, "*", SearchOption.AllDirectories))
		{
			string lCopy = IOPath.Combine(ResponsesDir, IOPath.GetRelativePath(shipped_, lFile));
			Directory.CreateDirectory(IOPath.GetDirectoryName(lCopy));
			File.Copy(lFile, lCopy);
		}
		lock (Requests)
		{
			Requests.Clear();
		}
	}

	/// <summary>
	/// What the stand-in answers to iPath from now on: the lines after the header. A first line
	/// "{result N}" makes it a refusal with result code N.
	/// </summary>
	public static void Respond(string iPath, params string[] iLines)
	{
		string lFile = IOPath.Combine(ResponsesDir, iPath.TrimStart('/') + ".txt");
		Directory.CreateDirectory(IOPath.GetDirectoryName(lFile));
		File.WriteAllText(lFile, string.Join("\n", iLines));
	}

	/// <summary>
	/// The lines that the shipped response to iPath holds.
	/// </summary>
	public static string[] Shipped(string iPath)
	{
		return File.ReadAllText(IOPath.Combine(shipped_, iPath.TrimStart('/') + ".txt")).Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
	}

	/// <summary>
	/// The form fields of the requests the stand-in received for iPath, oldest first.
	/// </summary>
	public static List<Dictionary<string, string>> Received(string iPath)
	{
		lock (Requests)
		{
			return Requests.Where(r => r.Path.EndsWith(iPath)).Select(r => r.Form).ToList();
		}
	}

	/// <summary>
	/// Starts the game as Unity does (the first scene, "Loader") and logs in through the
	/// connector, as Title's start does; returns when APISessionLogin has answered.
	/// </summary>
	public static void Login()
	{
		FirstScene.Load();
		Player.Step();
		bool lDone = false;
		ServerConnector.Instance.ConnectorEvent += (iSender, iSuccess) => lDone |= iSender is APISessionLogin && iSuccess;
		ServerConnector.Instance.StartLogin(0);
		Assert.True(Player.RunUntil(() => lDone, 30), "the login did not end");
	}

	/// <summary>
	/// Runs the loop for iSeconds of game time, each frame after the downloads under way: long
	/// enough for the calls made so far to answer. For a check that something did not happen.
	/// </summary>
	public static void Settle(float iSeconds = 1)
	{
		Player.Run(iSeconds);
	}

	/// <summary>
	/// Makes an API call as the game does (iExec is its Exec with this handler) and runs the loop
	/// until it has answered; returns whether it succeeded.
	/// </summary>
	public static bool Call<T>(Func<APIBase.IAPIBaseEventHandler, T> iExec) where T : APIBase
	{
		Answer lAnswer = new Answer();
		iExec(lAnswer);
		Assert.True(Player.RunUntil(() => lAnswer.Done, 30), typeof(T).Name + " got no answer");
		return lAnswer.Success;
	}

	/// <summary>
	/// Runs iAct and the loop until the first API of type T that it sends has answered, to its own
	/// handler and then to the connector's listeners.
	/// </summary>
	public static T Answered<T>(Action iAct) where T : APIBase
	{
		T lAnswer = null;
		ServerConnector.Instance.ConnectorEvent += (iSender, iSuccess) => lAnswer = lAnswer ?? iSender as T;
		iAct();
		Assert.True(Player.RunUntil(() => lAnswer != null, 30), typeof(T).Name + " got no answer");
		return lAnswer;
	}

	/// <summary>
	/// A step of the startup sync: the call, and what Sender does with its answer.
	/// </summary>
	public static void Sync<T>(Func<APIBase.IAPIBaseEventHandler, T> iExec, Action iSetUp) where T : APIBase
	{
		Assert.True(Call(iExec), typeof(T).Name + " failed");
		iSetUp();
	}

	/// <summary>
	/// The login and the startup sync's first steps: the server settings, the user and the shop.
	/// </summary>
	public static void SignIn()
	{
		Login();
		Sync(h => APIOperationGetSettings.Exec(h), StatusAccessor.Status.ServerStatus.SetUpStatus);
		Sync(h => APIOperationGetStatus.Exec(h), StatusAccessor.Status.MyStatus.SetStatus);
		Sync(h => APIOperationGetShopInfo.Exec(h, "1"), StatusAccessor.Status.MyStatus.ShopStatus.SetUp);
	}

	/// <summary>
	/// A player in the own shop: SignIn and the rest of the sync that the shop and the ramen editor
	/// read (the food masters, the ramen and soup slots, the player's food).
	/// </summary>
	public static void LoadShop()
	{
		SignIn();
		MyStatus lStatus = StatusAccessor.Status.MyStatus;
		Master lMaster = StatusAccessor.Status.Master;
		Sync(h => APIMasterspGetSouprecipeMaster.Exec(h), lMaster.SetUpSoupRecipe);
		Sync(h => APIMasterspGetNoodleMaster.Exec(h), lMaster.SetUpNoodle);
		Sync(h => APIMasterspGetToppingMaster.Exec(h), lMaster.SetUpTopping);
		Sync(h => APIMasterspGetRamenNameMaster.Exec(h), lMaster.SetUpRamenName);
		Sync(h => APIOperationGetRamenValue.Exec(h, int.Parse(lStatus.ShopID)), () => lStatus.RamenSlot.SetUpItems(true));
		Sync(h => APISoupUserSoup.Exec(h, lStatus.ShopID), lStatus.SoupSlot.SetUpItems);
		Sync(h => APIToppingUserTopping.Exec(h, "0", 0, 0), lStatus.SetUpTopping);
		Sync(h => APISouprecipeUserSoupRecipe.Exec(h, "0", 0, 0), lStatus.SetUpSoupRecipe);
		Sync(h => APISoupUserSoupCompWe.Exec(h, lStatus.ShopID, 0, 0), lStatus.SetUpSoup);
		Sync(h => APINoodleUserNoodle.Exec(h, "0", 0, 0), lStatus.SetUpNoodle);
	}

	/// <summary>
	/// The params of the last request for iPath, decoded with the session's key when encoded.
	/// </summary>
	public static string Params(string iPath)
	{
		List<Dictionary<string, string>> lForms = Received(iPath);
		Assert.NotEmpty(lForms);
		string lParams = lForms[lForms.Count - 1]["params"];
		if (lParams.Contains("time:"))
		{
			return lParams;
		}
		return new G3Codec(uint.Parse(APIBase.SessionKey, NumberStyles.HexNumber)).Decode(lParams);
	}

	/// <summary>
	/// The value of iKey in the params of the last request for iPath ("time:...;key:value;...").
	/// </summary>
	public static string Sent(string iPath, string iKey)
	{
		foreach (string lPair in Params(iPath).Split(';'))
		{
			if (lPair.StartsWith(iKey + ":"))
			{
				return lPair.Substring(iKey.Length + 1);
			}
		}
		return null;
	}

	/// <summary>
	/// A file that the stand-in serves as it is (under its responses folder).
	/// </summary>
	public static void WriteResource(string iPath, byte[] iBytes)
	{
		string lFile = IOPath.Combine(ResponsesDir, iPath);
		Directory.CreateDirectory(IOPath.GetDirectoryName(lFile));
		File.WriteAllBytes(lFile, iBytes);
	}

	public static void WriteResource(string iPath, string iText)
	{
		WriteResource(iPath, System.Text.Encoding.UTF8.GetBytes(iText));
	}

	/// <summary>
	/// Runs the frames at the device's pace until iCondition holds, for iSeconds by the wall clock:
	/// the game's timers read that clock, and WWWUtils downloads on threads that Player.RunUntil
	/// doesn't wait for.
	/// </summary>
	public static bool RunFramesUntil(Func<bool> iCondition, double iSeconds)
	{
		System.Diagnostics.Stopwatch lWatch = System.Diagnostics.Stopwatch.StartNew();
		while (lWatch.Elapsed.TotalSeconds < iSeconds)
		{
			if (Player.RunUntil(iCondition, Player.FrameTime))
			{
				return true;
			}
			Thread.Sleep((int)(Player.FrameTime * 1000));
		}
		return false;
	}

	/// <summary>
	/// A tap as NGUI delivers it: what the handler throws (for a dialog prefab that can't be had)
	/// is logged and play goes on.
	/// </summary>
	public static void Tap(Action iHandler)
	{
		UICamera.currentCamera = UICamera.mainCamera;
		try
		{
			iHandler();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// An object of a screen's content, under iParent.
	/// </summary>
	public static GameObject Child(GameObject iParent, string iName)
	{
		GameObject lChild = new GameObject(iName);
		lChild.transform.parent = iParent.transform;
		return lChild;
	}

	/// <summary>
	/// The screens' input blocker with its parts, under iParent.
	/// </summary>
	public static void Blocker(GameObject iParent)
	{
		Disabler lBlocker = Child(iParent, "Disabler").AddComponent<Disabler>();
		lBlocker.backGround = Child(lBlocker.gameObject, "BG");
		lBlocker.indicator = Child(lBlocker.gameObject, "Indicator");
		lBlocker.disabler_ = Child(lBlocker.gameObject, "Guard");
		lBlocker.disabler_.AddComponent<Disabler_>();
	}

	/// <summary>
	/// A handler that keeps the answer it gets.
	/// </summary>
	public class Answer : APIBase.IAPIBaseEventHandler
	{
		public bool Done;
		public bool Success;
		public APIBase Sender;

		public void APIEventHandler(APIBase iSender, bool iSuccess)
		{
			Done = true;
			Success = iSuccess;
			Sender = iSender;
		}
	}
}
