/*
 * Handles a URL passed back to the app. It parses the query string and checks that its hash equals
 * the SHA-1 of the timestamp joined with the app key. If that matches and a saved user id exists,
 * it opens a URL on the scheme named in the query. That URL carries the user id, escaped nickname,
 * version, timestamp and a new hash that also covers the user id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class ReceiveMessages : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{

	
		}

		private string GetQueryString (string url)
		{
				// Keeps only the text between the first '?' and any later one; a URL with no '?'
				// throws IndexOutOfRangeException.
				return url.Split ('?') [1];
		}

		private Dictionary<string,string> GetParams (string queryString)
		{
				var dic = new Dictionary<string,string> ();
				string[] queries = queryString.Split ('&');
				for (int i = 0, count = queries.Length; i < count; i++) {
						string[] param = queries [i].Split ('=');
						// A pair with no '=' throws, a repeated name makes Add throw, and "a=b=c"
						// keeps only "b".
						dic.Add (param [0], param [1]);
				}
		
				return dic;
		}
		
		private string GetSHA1 (string src)
		{
				SHA1CryptoServiceProvider sha1Provider = new SHA1CryptoServiceProvider ();
				byte[] src_hash_bytes = sha1Provider.ComputeHash (Encoding.UTF8.GetBytes (src));
				// Gives 40 uppercase hex characters with no dashes, so the incoming hash matches
				// only in that form.
				string sha1 = BitConverter.ToString (src_hash_bytes).Replace ("-", string.Empty);
				sha1Provider.Clear ();
		
				return sha1;
		}

		public void openURLComplete (string url)
		{
				try {
						Dictionary<string,string> paramDic = GetParams(GetQueryString(url));
						
						string appkey = string.Empty;
						appkey = "YOUR_APP_KEY";
						string key = paramDic ["timestamp"] + ":" + appkey ;
						string hashed = GetSHA1 (key);
						string userId = PlayerPrefs.GetString ("RId", string.Empty);
						string nickName = PlayerPrefs.GetString ("NickName", string.Empty);
						Debug.LogWarning(hashed);
						if (hashed == paramDic["hash"] && ! string.IsNullOrEmpty(userId)) {
						
								string authToken = GetSHA1 (userId + ":" + paramDic ["timestamp"] + ":" + appkey );
								url = paramDic["scheme"] + "://link/?" + "userId=" + userId 
								+ "&" + "nickname=" + WWW.EscapeURL (nickName)
								+ "&" + "version=" + paramDic["version"]
								+ "&" + "timestamp=" + paramDic["timestamp"]
								+ "&" + "hash=" + authToken;
								
								Application.OpenURL (url);
						
						}
				} catch {
				}
		}

}
