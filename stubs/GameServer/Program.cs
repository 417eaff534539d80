// The game server's stand-in as a console program (see StandInServer.cs): listens at the setting
// RAMEN_SERVER_URL (default http://127.0.0.1:8080/), answers from the responses folder copied
// next to the program, and prints each request's path and form fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string lUrl = Environment.GetEnvironmentVariable("RAMEN_SERVER_URL");
			if (string.IsNullOrEmpty(lUrl))
			{
				lUrl = "http://127.0.0.1:8080/";
			}
			StandInServer lServer = new StandInServer(lUrl, Path.Combine(AppContext.BaseDirectory, "responses"));
			object lLock = new object();
			lServer.RequestReceived += iRequest =>
			{
				lock (lLock)
				{
					Console.WriteLine(iRequest.Method + " " + iRequest.Path);
					foreach (KeyValuePair<string, string> lField in iRequest.Form)
					{
						Console.WriteLine("  " + lField.Key + "=" + lField.Value);
					}
				}
			};
			lServer.Start();
			Console.WriteLine("Game server stand-in at " + lServer.BaseUrl);

			ManualResetEvent lQuit = new ManualResetEvent(false);
			Console.CancelKeyPress += (iSender, iArgs) => { iArgs.Cancel = true; lQuit.Set(); };
			lQuit.WaitOne();
			lServer.Stop();
		}
	}
}
