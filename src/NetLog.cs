using System;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

namespace NetLog
{
	/// <summary>
	/// The game's log. Each call joins its arguments into one line and writes it through
	/// UnityEngine.Debug while Enabled is set; after StartRemoteLogEz has connected, the line also
	/// goes to that host, one line per call.
	/// </summary>
	public class Log
	{
		private const int REMOTE_PORT = 4444;
		private const int CONNECT_TIMEOUT = 3000;

		private static readonly object lock_ = new object();
		private static TcpClient remote_;
		private static NetworkStream remoteStream_;

		public static bool Enabled { get; set; }

		static Log()
		{
			Enabled = true;
		}

		public static void d(params object[] iArgs)
		{
			Write("D", iArgs);
		}

		public static void i(params object[] iArgs)
		{
			Write("I", iArgs);
		}

		public static void w(params object[] iArgs)
		{
			Write("W", iArgs);
		}

		public static void e(params object[] iArgs)
		{
			Write("E", iArgs);
		}

		/// <summary>
		/// Connects to iHost ("host" or "host:port", port 4444 when none is given) and reports
		/// whether it could. A new connection replaces the previous one.
		/// </summary>
		public static void StartRemoteLogEz(string iHost, Action<bool> iOnConnected)
		{
			string lHost = iHost.Trim();
			int lPort = REMOTE_PORT;
			int lColon = lHost.LastIndexOf(':');
			if (lColon > 0 && int.TryParse(lHost.Substring(lColon + 1), out lPort))
			{
				lHost = lHost.Substring(0, lColon);
			}
			else
			{
				lPort = REMOTE_PORT;
			}

			bool lConnected = false;
			TcpClient lClient = new TcpClient();
			try
			{
				lConnected = lClient.ConnectAsync(lHost, lPort).Wait(CONNECT_TIMEOUT) && lClient.Connected;
			}
			catch (Exception)
			{
				lConnected = false;
			}

			lock (lock_)
			{
				CloseRemote();
				if (lConnected)
				{
					remote_ = lClient;
					remoteStream_ = lClient.GetStream();
				}
				else
				{
					lClient.Close();
				}
			}
			if (iOnConnected != null)
			{
				iOnConnected(lConnected);
			}
		}

		private static void Write(string iLevel, object[] iArgs)
		{
			if (!Enabled)
			{
				return;
			}
			string lMessage = iArgs == null ? string.Empty : string.Concat(iArgs);
			switch (iLevel)
			{
				case "W":
					Debug.LogWarning(lMessage);
					break;
				case "E":
					Debug.LogError(lMessage);
					break;
				default:
					Debug.Log(lMessage);
					break;
			}
			lock (lock_)
			{
				if (remoteStream_ == null)
				{
					return;
				}
				try
				{
					byte[] lBytes = Encoding.UTF8.GetBytes(iLevel + " " + lMessage.Replace("\n", " ") + "\n");
					remoteStream_.Write(lBytes, 0, lBytes.Length);
				}
				catch (Exception)
				{
					// The host has gone away: the remote side ends, local logging goes on.
					CloseRemote();
				}
			}
		}

		private static void CloseRemote()
		{
			if (remote_ != null)
			{
				remote_.Close();
			}
			remote_ = null;
			remoteStream_ = null;
		}
	}
}
