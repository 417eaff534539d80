/*
 * Bobs the object up and down around its starting height, scaling it between 0.9 and 1.1 on the
 * same sine phase.
 */
using UnityEngine;

public class BalloonAction : MonoBehaviour
{
	public float radius = 2.0f; 
	public float speed = 3.0f; 

	private Transform trans_;
	private float origin_;
    private float radius_;
    private float speed_;
    private float deg_;

    private void Start()
    {
		trans_ = transform;
		origin_ = trans_.localPosition.y;
        // Copied once here, so later changes to the public fields have no effect.
        radius_ = radius;
        speed_ = speed;
        deg_ = 0.0f;
    }

    private void Update()
    {
        // Speed is in degrees per 1/60 s, so the default 3 gives 180°/s, a full cycle every 2 s.
        deg_ = (deg_ + speed_ * Time.deltaTime * 60.0f) % 360.0f;
		float r = deg_ * Mathf.PI / 180.0f;

        Vector3 pos = trans_.localPosition;
        trans_.localPosition = new Vector3(pos.x, origin_ + radius_ * Mathf.Sin(r), pos.z);

        float s = 1.0f + 0.1f * Mathf.Sin(r);
        trans_.localScale = new Vector3(s, s, s);
    }
}
