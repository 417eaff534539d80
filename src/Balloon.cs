/*
 * Map object that is always ready, shows a fixed sprite and takes its priority from its owning
 * Ghost.
 */
using UnityEngine;

public class Balloon : IMapObject
{
    private Ghost owner_;
    private Sprite sprite_;
    private float priority_;

    public Balloon(Ghost owner, Sprite sprite, float priority = .1f)
    {
        this.owner_ = owner;
        this.sprite_ = sprite;
        this.priority_ = priority;
    }

    public bool IsReady
    {
        get
        {
            return true;
        }
    }

    public Sprite Sprite
    {
        get
        {
            return sprite_;
        }
    }

    public float Priority
    {
        get
        {
            // Read from the owner on every access: owner priority 2 with the default offset gives
            // 2.1.
            return owner_.Priority + priority_;
        }
    }
}
