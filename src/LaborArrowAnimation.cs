/*
 * Loops an arrow effect, counted in frames rather than seconds. Each frame moves the arrow up,
 * shrinks its height and fades its sprite. After 45 steps, position, scale and alpha snap back to
 * their start values.
 */
using UnityEngine;

/// <summary>
/// 矢印アニメ
/// </summary>
public class LaborArrowAnimation : MonoBehaviour
{
  public float mCounter;

  /// <summary>
  /// アニメ継続時間（60fps)
  /// </summary>
  public float mTimer;

  private Vector3 mInitPos;
  private Vector3 mInitScale;

  private float mMovePos;
  private float mMoveScale;
  private float mMoveAlpha;

  public UISprite mSprite;
  
  void Start () 
  {
    this.mCounter = 0;

    // Start overwrites any inspector value of mTimer with 45.
    this.mTimer = 45;
    // Per-frame steps: 30/45≈0.67 units up, 0.4/45≈0.009 off the y scale, 1/45 alpha, so one cycle
    // adds 30 units, removes 0.4 from the scale and fades to zero.
    this.mMovePos = 30 / mTimer;
    this.mMoveScale = 0.4f / mTimer;
    this.mMoveAlpha = 1 / mTimer;

    // Captured once, so every cycle restarts from the pose at Start.
    this.mInitPos = gameObject.transform.localPosition;
    this.mInitScale = gameObject.transform.localScale;
  }
  
  void Update () 
  {
	mCounter++;

    gameObject.transform.localPosition = new Vector3(
      gameObject.transform.localPosition.x, 
      gameObject.transform.localPosition.y + mMovePos, 
      gameObject.transform.localPosition.z);

    gameObject.transform.localScale = new Vector3(
      gameObject.transform.localScale.x, 
      gameObject.transform.localScale.y - mMoveScale, 
      gameObject.transform.localScale.z);

    mSprite.alpha -= mMoveAlpha;

    // The counter reaches 46 on the 46th frame, so that frame's move is drawn over by the reset.
    if (mCounter > mTimer)
    {
      gameObject.transform.localPosition = mInitPos;
      gameObject.transform.localScale = mInitScale;

      mCounter = 0;

      mSprite.alpha = 1;
    }
  }
}
