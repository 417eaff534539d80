/*
 * Drives a loading screen made of two door animations, a zoom animation, a message label, and a
 * progress bar produced by shifting a panel's clip range. Opening plays the doors, then the zoom,
 * and the opened callback fires once both have finished; closing plays the doors backward. The Did
 * methods update isOpen and isZoomIn and fire the stored callbacks, so they must be called when
 * each animation ends. Start must run before the setters, because it looks up the named objects.
 */
using UnityEngine;

public class LoadingViewControler : SceneController
{
    public delegate void OnCloseDelegate();
    public delegate void OnOpenDelegate();

    public const string DoorOpen = "OnLoadingDoorOpen";

    private GameObject doorLeft;
    private GameObject doorRight;

    private Animation doorLeftAnim;
    private Animation doorRightAnim;

    private Animation zoomAnim;

    private UIPanel progressPanel;
    private UILabel messageLabel;

    private bool isOpen;
    private bool isZoomIn;

    private OnOpenDelegate onOpened_;
    private OnCloseDelegate onClosed_;

    protected override string GetSoundName()
    {
        return "NONE";
    }

    private void Start()
    {
        doorLeft = GameObject.Find("DoorLeft");
        doorRight = GameObject.Find("DoorRight");

        progressPanel = GameObject.Find("ProgressPanel").GetComponent<UIPanel>();
        messageLabel = GameObject.Find("Message").GetComponent<UILabel>();

        doorLeftAnim = doorLeft.GetComponent<Animation>();
        doorRightAnim = doorRight.GetComponent<Animation>();
        zoomAnim = GetComponent<Animation>();

        doorLeftAnim.Stop();
        doorRightAnim.Stop();
        zoomAnim.Stop();

        SetMessage(string.Empty);

        NotificationCenter.DefaultCenter.AddObserver(this, DoorOpen);
    }

    public override void OnShowScene(RamenPacket packet)
    {
        Disabler.Show(false, false);
    }

    public override void OnHideScene(RamenPacket packet)
    {
    }

    public void SetMessageAndProgress(string iMsg, float iParsent)
    {
        SetMessage(iMsg);
        SetProgress(iParsent);
    }

    public void SetMessage(string iMsg)
    {
        messageLabel.text = iMsg;
    }

    public void SetProgress(float iParsent)
    {
        Vector4 range = progressPanel.clipRange;
        // The clip window slides left by (1 - iParsent) of its width. With width 400, 0.5 gives x
        // = -200 and 1 gives x = 0.
        range.x = range.z * iParsent - range.z;
        progressPanel.clipRange = range;
    }

    private void PlayAnimation(Animation anim, float speed, float time)
    {
        anim[anim.clip.name].speed = speed;
        anim[anim.clip.name].time = time;
        anim.Play(anim.clip.name);
    }

    private void StartAnimation(Animation anim)
    {
        PlayAnimation(anim, 1f, 0f);
    }

    private void ReverseStartAnimation(Animation anim)
    {
        // Speed -1, starting from the clip's length, plays it from the end back to the start.
        PlayAnimation(anim, -1f, anim.animation[anim.clip.name].length);
    }

    /// <summary>
    /// Ignored while open. The callback fires from DidZoomIn, after DidOpen has started the zoom,
    /// or from DidOpen when the zoom is already in.
    /// </summary>
    public void Open(OnOpenDelegate onOpened)
    {
        // isOpen only becomes true in DidOpen, so a second Open before then restarts the doors and
        // replaces the stored callback.
        if (!isOpen)
        {
            onOpened_ = onOpened;
            StartAnimation(doorLeftAnim);
            StartAnimation(doorRightAnim);
        }
    }

    public void Close(OnCloseDelegate onClosed)
    {
        if (isOpen)
        {
            onClosed_ = onClosed;
            ReverseStartAnimation(doorLeftAnim);
            ReverseStartAnimation(doorRightAnim);
        }
    }

    public void ZoomIn()
    {
        if (!isZoomIn)
        {
            StartAnimation(zoomAnim);
        }
    }

    /// <summary>
    /// Zooming out has no callback; DidZoomOut only clears isZoomIn.
    /// </summary>
    public void ZoomOut()
    {
        if (isZoomIn)
        {
            ReverseStartAnimation(zoomAnim);
        }
    }

    public void DidOpen()
    {
        if (!isOpen)
        {
            isOpen = true;
            if (isZoomIn)
            {
                if (onOpened_ != null) onOpened_();
            }
            else
            {
                ZoomIn();
            }
        }
    }

    public void DidClose()
    {
        if (isOpen)
        {
            isOpen = false;
            // Stored callbacks stay set after running, so a later zoom in after a zoom out calls
            // onOpened_ again through DidZoomIn.
            if (onClosed_ != null) onClosed_();
        }
    }

    public void DidZoomIn()
    {
        if (!isZoomIn)
        {
            isZoomIn = true;
            if (onOpened_ != null) onOpened_();
        }
    }

    public void DidZoomOut()
    {
        if (isZoomIn)
        {
            isZoomIn = false;
        }
    }
}
