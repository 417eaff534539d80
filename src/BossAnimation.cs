using UnityEngine;

/// <summary>
/// BOSSアニメーションコントロールクラス
/// </summary>
public class BossAnimation : MonoBehaviour
{
	/// <summary>
	/// アニメーション番号 LaborPause
	/// </summary>
	public const string ANIMATION_LABOR_PAUSE = "LaborPause";

	/// <summary>
	/// アニメーション番号 LaborHidden
	/// </summary>
	public const string ANIMATION_LABOR_HIDDEN = "LaborHidden";

	/// <summary>
	/// アニメーション番号 RamenHit
	/// </summary>
	public const string ANIMATION_RAMEN_HIT = "RamenHit";

	/// <summary>
	/// アニメーション番号 RamenPause
	/// </summary>
	public const string ANIMATION_RAMEN_PAUSE = "RamenPause";
	
	/// <summary>
	/// アニメーション番号 TsuigekiPause
	/// </summary>
	public const string ANIMATION_TSUIGEKI_PAUSE = "TsuigekiPause";	
	
	/// <summary>
	/// アニメーション番号 StartShakeBoss
	/// </summary>
	public const string ANIMATION_START_SHAKEBOSS = "StartShakeBoss";
	

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// 一時停止
	/// </summary>
	public void LaborPause( ) 
	{	
		// The animation is stopped before the stage is told, so the stage gets the event with the
		// boss already halted.
		GetComponent<Animation>().Stop();
		BossStage.Instance.ControllAnimation( ANIMATION_LABOR_PAUSE );	
	}
	
	/// <summary>
	/// 内部にいったんHidden
	/// </summary>
	public void LaborHidden()
	{
		GetComponent<Animation>().Stop();
		BossStage.Instance.ControllAnimation( ANIMATION_LABOR_HIDDEN );	
	}
	
	/// <summary>
	/// 攻撃アニメーション終了時に呼ばれる
	/// </summary>
	public void RamenHit()
	{
		NetLog.Log.d( "★★★★ RamenHit!!!!" );
		// Unlike the pause events, this one leaves the animation running.
		BossStage.Instance.ControllAnimation( ANIMATION_RAMEN_HIT );	
	}

	/// <summary>
	/// 停止状態になる時に呼ばれる
	/// </summary>
	public void RamenPause()
	{
		NetLog.Log.d( "★★★★ RamenPause!!!!" );
		BossStage.Instance.ControllAnimation( ANIMATION_RAMEN_PAUSE );	
	}
	
	/// <summary>
	/// 追撃開始アニメーション開始
	/// </summary>
	public void StartShakeBoss()
	{
		// This only forwards the event; playback is left as it is.
		BossStage.Instance.ControllAnimation( ANIMATION_START_SHAKEBOSS );	
	}

	/// <summary>
	/// 追撃クリア状態になる時に呼ばれる
	/// </summary>
	public void TsuigekiPause()
	{
		NetLog.Log.d( "BossAnimation.TsuigekiPause ★★★★ !!!!" );
		// Same order as LaborPause: stop first, then report.
		GetComponent<Animation>().Stop();
		BossStage.Instance.ControllAnimation( ANIMATION_TSUIGEKI_PAUSE );	
	}
	
	/// <summary>
	/// Animationを一時停止にする
	/// </summary>
	public void Pause()
	{
		// This stops the animation without notifying BossStage, unlike the event handlers above.
		GetComponent<Animation>().Stop();
	}

	/// <summary>
	/// Animationを再生する
	/// </summary>
	public void Play()
	{
		GetComponent<Animation>().Play();
	}	
	
	/// <summary>
	/// 戦闘画面再開したときに消去
	/// </summary>
	public void Deactive()
	{
		// This hides the parent object, taking this object and its siblings with it, so it can be
		// shown again later.
		transform.parent.gameObject.SetActive(false);
	}	

	/// <summary>
	/// 消去
	/// </summary>
	public void Destroy()
	{
		// This destroys the parent object, not only this component.
		Object.Destroy( transform.parent.gameObject );
	}	
}
