/*
 * Fades a sprite out while enlarging it up to 1.25 times its start scale, restarting repeatedly.
 */
using UnityEngine;

[RequireComponent (typeof(UISprite))]
public class Blink : MonoBehaviour
{

    private const float kPI_2 = 3.1415927f / 2;

    private UISprite sprite_;
    private float angle_;
    private Vector3 scale_;

    private void Start()
    {
        sprite_ = gameObject.GetComponent<UISprite>();
        scale_ = sprite_.transform.localScale;
    }

    private void Update()
    {
        // Wrapped to [0, π/2), so sin climbs from 0 toward 1 and jumps back every π/4 ≈ 0.79 s.
        angle_ = Time.time * 2.0f % kPI_2;
        float delta = Mathf.Abs(Mathf.Sin(angle_));
        sprite_.alpha = 1.0f - delta;

        float w = scale_.x + scale_.x * 0.25f * delta;
        float h = scale_.y + scale_.y * 0.25f * delta;
        // z is set to 1 rather than kept from the original scale.
        sprite_.transform.localScale = new Vector3(w, h, 1.0f);
    }
}
