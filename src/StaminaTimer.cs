using UnityEngine;

/// <summary>
/// Counts down to the next stamina recovery. Each second it reports the seconds left; when the
/// time is reached it recovers one stamina on MyStatus and tells the listeners. Lives on its own
/// object that survives scene loads.
/// </summary>
public class StaminaTimer : MonoBehaviour
{
	public delegate void OnStaminaTickDelegate(long iTime);
	public delegate void OnStaminaRecoverDelegate();

	static StaminaTimer instance_;

	// 次の回復時刻(サーバ補正済みのミリ秒)、0 は停止中
	long nextAddTime_;
	long lastTick_ = -1;

	public event OnStaminaTickDelegate OnStaminaTick;
	public event OnStaminaRecoverDelegate OnStaminaRecover;

	void Awake()
	{
		if (instance_ == null) {
			instance_ = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public static StaminaTimer Instance
	{
		get {
			if (instance_ == null) {
				GameObject go = new GameObject("Stamina Timer");
				instance_ = go.AddComponent<StaminaTimer>();
			}
			return instance_;
		}
	}

	/// <summary>
	/// Starts the count toward iNextAddTime (epoch milliseconds). 0 starts a full interval
	/// (server setting rb_stamina_int, in seconds) from now.
	/// </summary>
	public void ResetTimer(long iNextAddTime)
	{
		if (iNextAddTime > 0) {
			nextAddTime_ = iNextAddTime;
		} else {
			nextAddTime_ = APIBase.GetEpochMillsAdjustServer() + StatusAccessor.Status.ServerStatus.GetInt(ServerStatus.PARAM_STAMINA_INT, 0) * 1000L;
		}
		lastTick_ = -1;
	}

	/// <summary>
	/// Seconds left until the next recovery, 0 when the timer is stopped.
	/// </summary>
	public int Timer()
	{
		if (nextAddTime_ == 0) {
			return 0;
		}
		long left = (nextAddTime_ - APIBase.GetEpochMillsAdjustServer() + 999) / 1000;
		return (left > 0) ? (int)left : 0;
	}

	void Update()
	{
		if (nextAddTime_ == 0) {
			return;
		}

		long left = Timer();
		if (left > 0) {
			if (left != lastTick_) {
				lastTick_ = left;
				StatusAccessor.Status.MyStatus.OnStaminaTick(left);
				if (OnStaminaTick != null) {
					OnStaminaTick(left);
				}
			}
			return;
		}

		// 回復時刻に到達: 止めてから回復を通知する(MyStatus も受け手も必要なら ResetTimer し直す)
		nextAddTime_ = 0;
		lastTick_ = -1;
		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		if (myStatus.Stamina < myStatus.MaxStamina) {
			myStatus.OnStaminaRecover();
			if (OnStaminaRecover != null) {
				OnStaminaRecover();
			}
		}
	}
}
