using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
		APIMasterspGetResourceList.SetForce();
		PlayerPrefs.DeleteAll();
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
	/// Runs the loop until every call made so far has answered.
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
