/*
 * Swings an arrow sideways in a repeating half-sine pulse around its start position, which Start
 * scales by the screen aspect relative to 720:1280.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour
{
	public bool isLeft = true;
	
	private float angle_;
    private Transform trans_;
	private Vector3 pos_;
	private float radius_ = 16.0f;

    private void Start()
    {
		trans_ = transform;
		pos_ = trans_.localPosition;

        float ratio = 1280.0f * Screen.width / (720.0f * Screen.height);
        pos_ = pos_ * ratio;
    }

    private void Update()
    {
		// Wrapping time × 5 into [0, π) makes the offset go 0 → 16 → 0 every π/5 ≈ 0.63 s, never
		// crossing the start point.
		angle_ = Time.time * 5.0f % Mathf.PI;
		
		float delta = radius_ * Mathf.Sin(angle_);
		delta = pos_.x + (isLeft ? delta : -delta);
		
		trans_.localPosition = new Vector3(delta, pos_.y, pos_.z);
    }
}
