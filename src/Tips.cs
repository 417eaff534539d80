/// <summary>
/// ティップス
/// </summary>
public class Tips : UnityEngine.MonoBehaviour
{
	// UI
	private UIPanel				panel		= null;
	private UILabel				body		= null;

	// Animation
	private UnityEngine.Vector3		pos;
	private long					startMSec	= 0;
	private string oldMsg;
	private const float DURATION	= 0.0f;		// 表示時間

	private const float TARGET_Y	= 100.0f;	// y目標位置
	private const float TARGET_A	= 1.0f;	// α目標位置
	/// <summary>
	/// With DURATION at zero, these per-second deltas fall back to infinities instead of dividing
	/// by zero.
	/// </summary>
	private const float DELTA_Y 	= (DURATION != 0.0f)?(TARGET_Y / DURATION):float.NegativeInfinity;
	private const float DELTA_A 	= (DURATION != 0.0f)?(TARGET_A / DURATION):float.PositiveInfinity;

	public bool Enabled = false;
	private bool Started = false;
	
	/// <summary>
	/// 初期化
	/// </summary>
	void Start ()
	{
		// ハードコーディング
		panel	= SGUtils.FindRecursive<UIPanel> (gameObject, "Panel");
		body	= SGUtils.FindRecursive<UILabel> (gameObject, "TipsBody");
		// Starts hidden; Show later fills the label and activates the object.
		Hide();
	}

	public string GetMsg()
	{
		// A null or empty tip list yields an empty string rather than an index error.
		if( Loader.Instance.TipsMassage == null ||  Loader.Instance.TipsMassage.Length == 0 )
		{
			return string.Empty;
		}
		string res = string.Empty;
		// Picks a random tip and turns literal backslash-n sequences into line breaks. It redraws
		// while the pick equals the last one shown, unless only one tip exists; with tips A and B
		// and A shown last, drawing A loops again until B comes up.
		do
		{
			System.Random rnd = new System.Random();
			int count = rnd.Next(Loader.Instance.TipsMassage.Length);
			res = Loader.Instance.TipsMassage[count].Replace("\\n","\n");
		}while(res == oldMsg && Loader.Instance.TipsMassage.Length > 1);
		// Remembered so that the next call avoids repeating it.
		oldMsg = res;
		return res;
	}

	private void SetMsg()
	{
		body.text = GetMsg();
	}
	/// <summary>
	/// 即ティップス変更する
	/// </summary>
	public void OnClicked()
	{
		SetMsg();
	}

	/// <summary>
	/// 表示
	/// </summary>
	public void Show ()
	{
		SetMsg();
		this.gameObject.SetActive	(true);
	}

	/// <summary>
	/// 終了
	/// </summary>
	public void Hide ()
	{
		startMSec = 0;
		this.gameObject.SetActive	(false);
	}
}
