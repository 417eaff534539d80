// Stand-in for the game's server (login, entry and game servers, news and resource hosts).
//
// It does not rebuild the game's rules and keeps no state. Each request is answered from the
// responses folder:
// - a path ending in ".api" is answered from responses/<path>.txt: the header that
//   APIBase.preProcess reads (result code 0, the request's "ver" field, the server time in
//   milliseconds, one per line), then the file's lines, with {self} standing for this server's
//   base URL (ending in "/"), {now} for the time in milliseconds and {NAME} for the request's
//   field NAME (a form field, or one of the plain params "key:value;..."); a first line
//   "{result N}" gives result code N instead of 0 (a refusal, for the tests). An API path with
//   no file gets the header with ServerError.ERROR_OTHER (9999, "その他のエラーです") and nothing
//   else;
// - any other path is served from responses/<path> as it is (news text, tutorial JSON,
//   images), or 404 when there is no such file.
// Repeated slashes in a path count as one. Requests are POSTs of an urlencoded form (APIBase.Call)
// or GETs; RequestReceived tells of each one's path and fields.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
	public class StandInServer
	{
		public const int ERROR_OTHER = 9999;

		public class Request
		{
			public string Method;
			public string Path;
			public Dictionary<string, string> Form = new Dictionary<string, string>();
		}

		public event Action<Request> RequestReceived;

		public string BaseUrl { get; private set; }

		private string responsesDir_;
		private HttpListener listener_;

		public StandInServer(string iBaseUrl, string iResponsesDir)
		{
			BaseUrl = iBaseUrl.EndsWith("/") ? iBaseUrl : iBaseUrl + "/";
			responsesDir_ = Path.GetFullPath(iResponsesDir);
		}

		public void Start()
		{
			listener_ = new HttpListener();
			listener_.Prefixes.Add(BaseUrl);
			listener_.Start();
			Task.Run(Listen);
		}

		public void Stop()
		{
			if (listener_ != null)
			{
				listener_.Close();
				listener_ = null;
			}
		}

		private async Task Listen()
		{
			HttpListener lListener = listener_;
			while (lListener.IsListening)
			{
				HttpListenerContext lContext;
				try
				{
					lContext = await lListener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Answer(lContext));
			}
		}

		private void Answer(HttpListenerContext iContext)
		{
			HttpListenerRequest lHttpRequest = iContext.Request;
			HttpListenerResponse lResponse = iContext.Response;
			try
			{
				Request lRequest = new Request();
				lRequest.Method = lHttpRequest.HttpMethod;
				lRequest.Path = Regex.Replace(lHttpRequest.Url.AbsolutePath, "/+", "/");
				AddFields(lRequest.Form, HttpUtility.ParseQueryString(lHttpRequest.Url.Query));
				if (lHttpRequest.HasEntityBody)
				{
					Encoding lEncoding = lHttpRequest.ContentEncoding ?? Encoding.UTF8;
					using (StreamReader lReader = new StreamReader(lHttpRequest.InputStream, lEncoding))
					{
						AddFields(lRequest.Form, HttpUtility.ParseQueryString(lReader.ReadToEnd(), lEncoding));
					}
				}
				RequestReceived?.Invoke(lRequest);

				string lBasePath = new Uri(BaseUrl).AbsolutePath;
				string lRelative = lRequest.Path.StartsWith(lBasePath) ? lRequest.Path.Substring(lBasePath.Length) : lRequest.Path.TrimStart('/');
				string lFile = Path.GetFullPath(Path.Combine(responsesDir_, lRelative));
				if (lRelative.EndsWith(".api"))
				{
					string lNow = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
					string lVer;
					lRequest.Form.TryGetValue("ver", out lVer);
					StringBuilder lText = new StringBuilder();
					if (File.Exists(lFile + ".txt"))
					{
						string lBody = File.ReadAllText(lFile + ".txt").Replace("\r\n", "\n");
						Match lResult = Regex.Match(lBody, @"^\{result (\d+)\}\n?");
						lText.Append(lResult.Success ? lResult.Groups[1].Value : "0").Append('\n').Append(lVer).Append('\n').Append(lNow);
						lBody = lBody.Substring(lResult.Length);
						lBody = lBody.Replace("{self}", BaseUrl).Replace("{now}", lNow);
						lText.Append('\n').Append(Regex.Replace(lBody, @"\{(\w+)\}", m => Field(lRequest.Form, m.Groups[1].Value) ?? m.Value));
					}
					else
					{
						lText.Append(ERROR_OTHER).Append('\n').Append(lVer).Append('\n').Append(lNow);
					}
					Write(lResponse, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(lText.ToString()));
				}
				else if (File.Exists(lFile))
				{
					Write(lResponse, ContentType(lFile), File.ReadAllBytes(lFile));
				}
				else
				{
					lResponse.StatusCode = 404;
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				lResponse.StatusCode = 500;
			}
			finally
			{
				lResponse.Close();
			}
		}

		private static void AddFields(Dictionary<string, string> iForm, NameValueCollection iFields)
		{
			foreach (string lKey in iFields.AllKeys)
			{
				if (lKey != null)
				{
					iForm[lKey] = iFields[lKey];
				}
			}
		}

		private static string Field(Dictionary<string, string> iForm, string iName)
		{
			string lValue;
			if (iForm.TryGetValue(iName, out lValue))
			{
				return lValue;
			}
			iForm.TryGetValue("params", out lValue);
			foreach (string lPair in (lValue ?? string.Empty).Split(';'))
			{
				if (lPair.StartsWith(iName + ":"))
				{
					return lPair.Substring(iName.Length + 1);
				}
			}
			return null;
		}

		private static void Write(HttpListenerResponse iResponse, string iContentType, byte[] iBytes)
		{
			iResponse.ContentType = iContentType;
			iResponse.ContentLength64 = iBytes.Length;
			iResponse.OutputStream.Write(iBytes, 0, iBytes.Length);
		}

		private static string ContentType(string iFile)
		{
			switch (Path.GetExtension(iFile).ToLowerInvariant())
			{
				case ".txt": return "text/plain; charset=utf-8";
				case ".json": return "application/json; charset=utf-8";
				case ".html": case ".htm": return "text/html; charset=utf-8";
				case ".xml": return "text/xml; charset=utf-8";
				case ".png": return "image/png";
				case ".jpg": case ".jpeg": return "image/jpeg";
				case ".gif": return "image/gif";
				case ".mp3": return "audio/mpeg";
				case ".ogg": return "audio/ogg";
				default: return "application/octet-stream";
			}
		}
	}
}
