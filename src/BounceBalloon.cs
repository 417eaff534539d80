/*
 * Bounces the object above its starting height in repeated half-sine hops.
 */
using UnityEngine;

public class BounceBalloon : MonoBehaviour
{
    private float angle_;
    private Transform trans_;
	private Vector3 pos_;
	private float radius_ = 8.0f;

    private void Start()
    {
		trans_ = transform;
		pos_ = trans_.localPosition;
    }

    private void Update()
    {
		// The offset goes 0 → 8 → 0 every π/5 ≈ 0.63 s and never drops below the start.
		angle_ = Time.time * 5.0f % Mathf.PI;

		float delta = radius_ * Mathf.Sin(angle_);
		delta = pos_.y + delta;

		trans_.localPosition = new Vector3(pos_.x, delta, pos_.z);
    }
}
