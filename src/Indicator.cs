/*
 * Spinner that cycles a UISprite through eight frame names.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class Indicator : MonoBehaviour
{
    private string[] pattern_;//kurukuru
    private int count_;

    private int index_;
    private UISprite sprite_;
    private float time_;

    // Use this for initialization
    private void Start()
    {
        pattern_ = new string[] { "kurukuru0", "kurukuru1", "kurukuru2", "kurukuru3",
                "kurukuru4", "kurukuru5", "kurukuru6", "kurukuru7" };
        count_ = 8;

        index_ = 0;

        // Component setting
        sprite_ = gameObject.GetComponent<UISprite>();
        time_ = Time.time;
    }

    // Update is called once per frame
    private void Update()
    {
        float current = Time.time;
        // At most one frame advances per Update, so with 0.125 s steps a full turn of eight frames
        // takes one second. count_ must match the length of pattern_ for the index to stay in
        // range.
        if (current > time_ + 0.125f)
        {
            index_ = (index_ + 1) % count_;
            sprite_.spriteName = pattern_[index_];
            time_ = current;
        }
    }
}
