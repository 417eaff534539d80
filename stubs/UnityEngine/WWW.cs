// Stand-in for the Unity engine: WWW and WWWForm over System.Net.Http; file:// URLs read the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client_ = new HttpClient();
		static readonly List<WWW> pending_ = new List<WWW>();

		readonly Task task_;
		readonly CancellationTokenSource cancel_ = new CancellationTokenSource();
		volatile bool done_;
		byte[] bytes_ = new byte[0];
		string error_;
		bool bundleChecked_;

		public string url { get; }

		public WWW(string url) : this(url, null, null) {}
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) {}
		public WWW(string url, byte[] postData) : this(url, postData, new WWWForm().headers) {}
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			task_ = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? ReadFile(url.Substring(7)) : Fetch(postData, headers);
			lock (pending_) {
				pending_.Add(this);
			}
		}

		async Task ReadFile(string iPath)
		{
			try {
				bytes_ = await File.ReadAllBytesAsync(iPath, cancel_.Token);
			} catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
				error_ = "Couldn't open file " + iPath;
			} catch (OperationCanceledException) {
				error_ = "aborted";
			}
			done_ = true;
		}

		async Task Fetch(byte[] iPostData, Dictionary<string, string> iHeaders)
		{
			try {
				var lRequest = new HttpRequestMessage(iPostData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (iPostData != null) {
					lRequest.Content = new ByteArrayContent(iPostData);
				}
				if (iHeaders != null) {
					foreach (var lHeader in iHeaders) {
						if (!lRequest.Headers.TryAddWithoutValidation(lHeader.Key, lHeader.Value)) {
							lRequest.Content?.Headers.TryAddWithoutValidation(lHeader.Key, lHeader.Value);
						}
					}
				}
				using (HttpResponseMessage lResponse = await client_.SendAsync(lRequest, cancel_.Token)) {
					bytes_ = await lResponse.Content.ReadAsByteArrayAsync(cancel_.Token);
					if (!lResponse.IsSuccessStatusCode) {
						error_ = (int)lResponse.StatusCode + " " + lResponse.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				error_ = e.InnerException?.Message ?? e.Message;
			}
			done_ = true;
		}

		public bool isDone { get { return done_; } }
		public string error { get { return done_ ? error_ : null; } }
		public byte[] bytes { get { return done_ ? bytes_ : new byte[0]; } }
		public string text { get { return done_ ? Encoding.UTF8.GetString(bytes_) : ""; } }

		// A blank texture of the image's size (PNG header) or 8x8: no image is decoded.
		public Texture2D texture
		{
			get
			{
				byte[] lData = bytes;
				bool lPng = lData.Length >= 24 && lData[1] == 'P' && lData[2] == 'N' && lData[3] == 'G';
				return lPng ? new Texture2D(BigEndian(lData, 16), BigEndian(lData, 20)) : new Texture2D(8, 8);
			}
		}
		static int BigEndian(byte[] iData, int iAt) { return iData[iAt] << 24 | iData[iAt + 1] << 16 | iData[iAt + 2] << 8 | iData[iAt + 3]; }

		// No data here is an asset bundle, so there is none to be had, as the engine answers for such data.
		public AssetBundle assetBundle
		{
			get
			{
				if (done_ && !bundleChecked_) {
					bundleChecked_ = true;
					Debug.LogError("The AssetBundle '" + url + "' can't be loaded because it was not built with the right version or build target.");
				}
				return null;
			}
		}

		/// <summary>
		/// The clip holds only a name taken from the URL path, while Unity decodes the downloaded
		/// audio, and here it is made even before the download is done.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return new AudioClip { name = Path.GetFileNameWithoutExtension(url.Split('?')[0]) }; }

		public void Dispose()
		{
			if (!done_) {
				cancel_.Cancel();
			}
			lock (pending_) {
				pending_.Remove(this);
			}
		}

		/// <summary>
		/// The version is ignored and nothing is cached, so each call downloads again, while Unity
		/// serves a cached bundle of that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public static string EscapeURL(string s) { return WWWForm.Escape(s); }

		// Blocks (real time, up to 30 s each) until the requests in flight are done; used between frames by Player.Run.
		internal static void WaitForPending()
		{
			WWW[] lPending;
			lock (pending_) {
				pending_.RemoveAll(w => w.done_);
				lPending = pending_.ToArray();
			}
			foreach (WWW lWWW in lPending) {
				try {
					lWWW.task_.Wait(TimeSpan.FromSeconds(30));
				} catch (AggregateException) {
				}
			}
		}
	}

	public class WWWForm
	{
		readonly StringBuilder fields_ = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields_.Length > 0) {
				fields_.Append('&');
			}
			fields_.Append(Escape(fieldName)).Append('=').Append(Escape(value));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data { get { return Encoding.ASCII.GetBytes(fields_.ToString()); } }
		internal Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		// The engine's URL encoding: UTF-8 bytes, space as '+', controls, non-ASCII and reserved characters as %XX.
		internal static string Escape(string iText)
		{
			var lOut = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(iText ?? "")) {
				if (b == ' ') {
					lOut.Append('+');
				} else if (b < 32 || b > 126 || "@&;:<>=?\"'/\\!#%+$,{}|^[]`".IndexOf((char)b) >= 0) {
					lOut.Append('%').Append(b.ToString("X2"));
				} else {
					lOut.Append((char)b);
				}
			}
			return lOut.ToString();
		}
	}
}
