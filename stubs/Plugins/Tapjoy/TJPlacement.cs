// Stand-in for the Tapjoy SDK's placements (TapjoyUnity.TJPlacement): a placement never has
// content. RequestContent answers on the next frame of the player loop with OnRequestSuccess and
// then OnContentReady, with IsContentAvailable false; ShowContent shows nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TapjoyUnity
{
	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement();
		}

		public void RequestContent()
		{
			Dispatcher.Post(() =>
			{
				if (OnRequestSuccess != null)
				{
					OnRequestSuccess(this);
				}
				if (OnContentReady != null)
				{
					OnContentReady(this);
				}
			});
		}

		public bool IsContentAvailable()
		{
			return false;
		}

		public void ShowContent()
		{
		}

		// Runs the answers on the player loop, as the SDK delivers them on the main thread.
		private class Dispatcher : MonoBehaviour
		{
			private static Dispatcher instance_;
			private readonly List<Action> queue_ = new List<Action>();

			public static void Post(Action iAction)
			{
				if (instance_ == null)
				{
					GameObject lObject = new GameObject("TapjoyUnity");
					DontDestroyOnLoad(lObject);
					instance_ = lObject.AddComponent<Dispatcher>();
				}
				instance_.queue_.Add(iAction);
			}

			private void Update()
			{
				Action[] lActions = queue_.ToArray();
				queue_.Clear();
				foreach (Action lAction in lActions)
				{
					lAction();
				}
			}
		}
	}
}
