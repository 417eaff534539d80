/*
 * Shows a full-screen loading overlay through static methods, using the single instance found at
 * Start for the animated waiter sprite, the tips and a close button. Show activates the overlay
 * and runs queued shown callbacks at once. Hide either hides now or sets a server-adjusted
 * deadline that Update checks each frame. onHidden runs queued hidden callbacks and notifies
 * V2Tutorial. Start must run before Show, since Show uses Instance and tips.
 */
using UnityEngine;
using System.Collections.Generic;

public class Transition : MonoBehaviour, Loader.PressBackEventHandler
{
	private const long WAITER_DURATION = 150;
	private const int CLOSE_BTN_APPEARING_MSEC = 10000;

	public static Transition Instance { get; private set; }

	public static bool Enabled { get; set; }
	public static bool IsShown { get; set; }

	public delegate void ChangeEvent(bool iSuccess);

	private static UISprite waiter;
	private static Tips tips;
	private static int waiterIndex = 0;
	private static long waiterChanged = 0;
	private static long started = 0;
	private static CloseTransButton closeButton;
	private static long delay_ = 0;
	/// <summary>
	/// Callbacks wait in these lists and each list is cleared after it runs, so a queued callback
	/// is called at most once.
	/// </summary>
	private static List<ChangeEvent> OnShowns = new List<ChangeEvent>();
	private static List<ChangeEvent> OnHiddens = new List<ChangeEvent>();

	public static void Show(ChangeEvent iOnShown = null)
	{
		NetLog.Log.d("Transition.Show", Enabled, IsShown);
		// While disabled or already shown, the callback is answered with false right away and
		// never queued.
		if (!Enabled || IsShown)
		{
			InvokeEvent(iOnShown, false);
			return;
		}
		IsShown = true;
		Instance.gameObject.SetActive(true);
		started = APIBase.GetEpochMills();
		if(iOnShown != null){
			OnShowns.Add(iOnShown);
		}
		if (closeButton != null)
		{
			closeButton.Hide();
		}
		tips.Show();




		InvokeEvents(OnShowns);
		// MaxValue keeps Update from auto-hiding until a Hide call sets a real deadline.
		delay_ = long.MaxValue;
	}

	private static void onHidden()
	{
		IsShown = false;
		Instance.gameObject.SetActive(false);
		tips.Hide();
		if (closeButton != null)
		{
			closeButton.Hide();
		}

		NetLog.Log.d("Transition.Hide", Enabled, IsShown);

		InvokeEvents(OnHiddens);

		V2Tutorial.OnShowScene();

	}

	public static void Hide(long delay = 0)
	{
		if (!Enabled || !IsShown)
		{

			return;
		}

		// Example: Hide(500) at adjusted time T sets the deadline to T+500, and the first Update
		// at or after it calls HideForce; a delay of 0 hides immediately.
		delay_ = APIBase.GetEpochMillsAdjustServer() + delay;
		if (delay == 0)
		{
			onHidden();
		}
	}

	public static void HideForce()
	{

		NetLog.Log.d("Transition.HideForce", Enabled, IsShown);
		Hide(0);
	}

	public static void Hide(ChangeEvent iOnHidden, long delay = 0)
	{
		NetLog.Log.d("Transition.Hide", Enabled, IsShown, iOnHidden);
		if (!Enabled || !IsShown)
		{
			InvokeEvent(iOnHidden, false);
			return;
		}
		if(iOnHidden != null){
			OnHiddens.Add(iOnHidden);
		}
		Hide(delay);
	}

	public void OnCloseClick()
	{
		NetLog.Log.d("Transition.OnCloseClick");
		HideForce();
		// After hiding, every scene is popped.
		Loader.Instance.PopAll(new RamenPacket(""));
	}

	public void Start()
	{
		NetLog.Log.d("Transition.Start", Enabled, IsShown);
		Instance = this;
		Enabled = true;
		IsShown = false;
		waiter = SGUtils.FindRecursive<UISprite>(gameObject, "Waiter");
		closeButton = SGUtils.FindRecursive<CloseTransButton>(gameObject, "CloseButton");
		tips = SGUtils.FindRecursive<Tips>(gameObject, "Tips");
		IsShown = false;
		Instance.gameObject.SetActive(false);
	}

	private void ShowGameObjectAtTime(GameObject iGameObject, int iInterval, SetActiveDelegate iSetActiveDelegate)
	{
		// Runs the delegate on each frame where the object is still inactive and
		// APIBase.IntervalOver reports the interval since started has passed.
		if (!iGameObject.activeSelf && APIBase.IntervalOver(started, iInterval, false) &&
			iSetActiveDelegate != null)
		{
			iSetActiveDelegate(iGameObject);
		}
	}

	public void Update()
	{
		if (!IsShown)
		{
			return;
		}
		if (APIBase.GetEpochMills() - waiterChanged > WAITER_DURATION)
		{
			// Cycles load_yuge0 to load_yuge3, advancing one frame when more than 150 ms have
			// passed.
			waiter.spriteName = "load_yuge" + waiterIndex;
			waiterIndex++;
			if (waiterIndex > 3)
			{
				waiterIndex = 0;
			}
			waiterChanged = APIBase.GetEpochMills();
		}
		ShowGameObjectAtTime(closeButton.gameObject, CLOSE_BTN_APPEARING_MSEC, delegate(GameObject iGameObject)
		{
			closeButton.Show();
		});
		// Uses the same server-adjusted clock that Hide used to set the deadline.
		if (APIBase.GetEpochMillsAdjustServer() >= delay_)
		{
			HideForce();
		}
	}

	private static void InvokeEvents(List<ChangeEvent> iEvents)
	{
		for (int i = 0; i < iEvents.Count; i++)
		{
			InvokeEvent(iEvents[i], true);
		}
		iEvents.Clear();
	}

	private static void InvokeEvent(ChangeEvent iEvent, bool iSuccess)
	{
		if (iEvent != null)
		{
			iEvent(iSuccess);
		}
	}

	public void PressBack()
	{
		// Back acts only once the close button has become visible.
		if (closeButton.gameObject.activeSelf)
		{
			OnCloseClick();
		}
	}

	private delegate void SetActiveDelegate(GameObject iGameObject);
}
