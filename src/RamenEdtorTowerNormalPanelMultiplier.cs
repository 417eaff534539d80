/*
 * Shows a multiplier value in a popup for a limited time. dispNumber formats the value, moves the
 * popup to the given position, plays "FukidashiStar" and starts a countdown from maxlifeTime.
 * While isShow is set, Update counts down and calls HideNumber once the time drops below zero.
 * HideNumber plays "New State" and moves the popup back to the fixed local position (5000, 5000),
 * the same one Start uses.
 */
using UnityEngine;

public class RamenEdtorTowerNormalPanelMultiplier : MonoBehaviour
{
    public UILabel labelMultiplier;

    public Sprite heartSprite;
    private Sprite childsprite;

    /// <summary>
    /// Seconds left before the popup hides; only counts down while isShow is true.
    /// </summary>
    private float lifetime;

    public Animator animator;

    public bool isShow;

    public float heartScale = 1.3f;
    public float maxlifeTime = 1.6f;

    // Use this for initialization
    void Start()
    {
        transform.localPosition = new Vector3(5000.0f, 5000.0f, 0.0f);
        isShow = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isShow)
        {
            lifetime -= Time.deltaTime;
            if (lifetime < 0)
            {
                HideNumber();
                isShow = false;
            }
        }
    }

    public void dispNumber(float f, Vector3 localpos)
    {
        // Keeps at most one digit after the point by cutting, not rounding: 3 gives "3.0", 2.5
        // gives "2.5", 1.2345 gives "1.2".
        string str = f.ToString();
        int searchpoint = str.IndexOf('.');
        if (searchpoint == -1)
        {
            str += ".0";
        }
        else
        {
            int searchpmgen = searchpoint + 2;
            if (searchpmgen > str.Length)
            {
                searchpmgen = str.Length;
            }
            str = str.Substring(0, searchpmgen);
        }

        if (labelMultiplier != null)
        {
            labelMultiplier.text = str;
        }

        transform.localPosition = localpos;
        animator.Play("FukidashiStar");
        isShow = true;
        lifetime = maxlifeTime;
    }

    public void HideNumber()
    {
        animator.Play("New State");
        transform.localPosition = new Vector3(5000.0f, 5000.0f, 0.0f);
        isShow = false;
    }
}
