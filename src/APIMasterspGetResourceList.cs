using System;
using UnityEngine;

/// <summary>
/// mastersp/get_resource_list リソースリスト取得
/// </summary>
public class APIMasterspGetResourceList : APIBase
{
	/// <summary>
	/// param
	/// </summary>
	private const string API_TIME_KEY = "_api_time_key";
	private const int INTERVAL = 60000;// 1分

	/// <summary>
	/// result
	/// </summary>
	public struct List
	{
		public string[] VerUrl;
		public int Version;
		public string Url;
	};
	public static string BaseUrl { get; private set; }
	public static string ResourceUrl
	{
		get
		{
			return BaseUrl.Substring(0, BaseUrl.IndexOf("/", 8)) + "/";
		}
	}
	public static int ListSize { get; private set; }
	public static long Time { get; private set; }
	public static APIMasterspGetResourceList.List[] Lists { get; private set; }
	
	private static long lastCallTime;

	private static string GetApiTimeKey()
	{
		return URLs.GetServerPrefix() + API_TIME_KEY;
	}
	
	public static void SetForce()
	{
		lastCallTime = 0;
	}

	private static long oldTime = 0;

	public static APIMasterspGetResourceList Exec(APIBase.IAPIBaseEventHandler iHandler, bool iForce = false)
	{
		if (Time == 0)
		{
			String timeStr = PlayerPrefs.GetString(GetApiTimeKey(), null);
			if (timeStr != null)
			{
				long time;
				if (long.TryParse(timeStr, out time))
				{
					Time = time;
				}
			}
		}

		string timeParam = Time.ToString();
		if(iForce)
		{
			timeParam = "0";
		}

		NetLog.Log.d("APIMasterspGetResourceList.Force = ", iForce);
		string type = "PC";

		#if UNITY_EDITOR
			type = "PC";

		#elif UNITY_IPHONE
			type = "ios";

		#elif UNITY_ANDROID
			type = "android";
			
		#endif
		
		NetLog.Log.d("APIMasterspGetResourceList.LastUpDateTime = ", timeParam);
		return Create<APIMasterspGetResourceList>(iHandler, CreateParams("last_update", timeParam, "ostype", type));
	}

	public APIMasterspGetResourceList() : base()
	{
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_resource_list.api");
	}

	/// <summary>
	/// NeedEncoded
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	public static void Clear()
	{
		ListSize = 0;
		Lists = new List[0];
	}

	public static void GetBack()
	{
		SetTime(oldTime);
	}

	public static void SetTime(long iTime)
	{
		NetLog.Log.d("APIMasterspGetResourceList.SetTime.Time = ", iTime);

		Time = iTime;
		PlayerPrefs.SetString(APIMasterspGetResourceList.GetApiTimeKey(), Time.ToString());
		PlayerPrefs.Save();
	}

	public static bool checkInterval()
	{
		return (APIBase.GetEpochMillsAdjustServer() - lastCallTime) > INTERVAL;
	}

	public override void Call()
	{
		if(checkInterval())
		{
			lastCallTime = APIBase.GetEpochMillsAdjustServer();
			base.Call();
		}
		else
		{
			NetLog.Log.d("APIMasterGetResourceList.Call, Less than INTERVAL !!");
			InvokeEvent(true);
		}
	}

	/// <summary>
	/// process
	/// </summary>
	protected override void process()
	{
		oldTime = Time;
		// result
		BaseUrl = GetStrParam();
		ListSize = GetIntParam();
		Lists = new List[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			List item = new List();
			item.VerUrl = GetArrayParam(",");
			int version = -1;
			for (int j = 0; j < item.VerUrl.Length; j += 2)
			{
				int temp;
				if (int.TryParse(item.VerUrl[j], out temp)
					&& version < temp)
				{
					item.Version = temp;
					item.Url = item.VerUrl[j + 1];
					version = temp;
				}
			}
			Lists[i] = item;
		}
		if (ListSize > 0)
		{
			SetTime(GetLongParam());
		}
		//BaseUrlの最後が/で終わっていない場合は/をつけておいてやる
		if (!BaseUrl.EndsWith("/"))
		{
			BaseUrl += "/";
		}
	}
}
