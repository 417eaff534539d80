/*
 * Represents one board card: it holds its open, selected and mark-only flags, draws its front from
 * an item icon, and flips between faces with a timed scale animation. Open and Close set the
 * target side and start the flip. Update plays the flip frame by frame and then calls the stored
 * Opened or Closed delegate. Clicks go straight to Concentration.Instance, and the match and
 * mismatch animations report back after a fixed wait with the card itself as the argument.
 */
using UnityEngine;
using System.Collections;

public class ConcentrationCard : MonoBehaviour
{
    public delegate void Closed();
    public delegate void InitializedFrontCard();
    public delegate void Opened();
    public delegate void OnShownMatchAnimation(ConcentrationCard iConcentrationCard);

    /// <summary>
    /// Length of a full flip in seconds; the faces swap at the halfway point.
    /// </summary>
    private const float OPEN_TIME = 0.6f;


    public bool IsOpened { get; private set; }
    public bool IsSelected { get; private set; }
    /// <summary>
    /// True while the selection mark is shown, which can happen without IsSelected when
    /// Select(true) is used.
    /// </summary>
    public bool IsShowSelected { get; private set; }
    public string CardId { get; private set; }
    public int CardIndex { get; private set; }

    private GameObject SelectedMark;
    private GameObject TurnupMessage;
    private GameObject CardFront;
    private GameObject CardBack;
    private GameObject MarkT;
    private GameObject MarkF;
    /// <summary>
    /// Shared by Open and Close; IsOpened decides which face the flip ends on.
    /// </summary>
    private bool IsOpenAnimation = false;
    private bool IsTurnupedAtAnimation = false;
    private float StartOpenTime;

    public InitializedFrontCard InitializedFrontCardDelegate { get; private set; }
	public Opened OpenedDelegate { get; private set; }
    public Closed ClosedDelegate { get; private set; }
    public OnShownMatchAnimation OnShownMatchAnimationDelegate { get; private set; }

    private GameObject AttachIconTarget;
    private UILabel LabelItemName;

    /// <summary>
    /// 開始
    /// </summary>
    private void Awake()
    {
        CardFront = transform.gameObject.transform.FindChild("CardFront").gameObject;
        CardBack = transform.gameObject.transform.FindChild("CardBack").gameObject;
        SelectedMark = transform.gameObject.transform.FindChild("PanelFront/SelectedMark").gameObject;
        TurnupMessage = transform.gameObject.transform.FindChild("PanelFront/TurnupMessage").gameObject;
        MarkT = transform.gameObject.transform.FindChild("PanelFront/MarkT").gameObject;
        MarkF = transform.gameObject.transform.FindChild("PanelFront/MarkF").gameObject;

        AttachIconTarget = CardFront.transform.FindChild("AttachThumbP/AttachThumb").gameObject;
        LabelItemName = SGUtils.FindRecursive(gameObject, "Label_ItemName").GetComponent<UILabel>();

        SelectedMark.SetActive(false);
        TurnupMessage.SetActive(false);
        MarkT.SetActive(false);
        MarkF.SetActive(false);
        IsOpenAnimation = false;
        IsTurnupedAtAnimation = false;
        // The card starts face down with no mark. Close(false) swaps the faces at once and needs
        // the face objects found above.
        Close(false);
        UnSelect(false);
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        if(IsOpenAnimation)
        {
            // At 0.3 seconds lR is 0.5, so the faces swap, and the x scale is |cos(pi * 0.5)| = 0,
            // so the card is edge-on. At 0.6 seconds the scale is back to 1.
            float lDf = Time.time - StartOpenTime;
            float lR = lDf / OPEN_TIME;

            if(lR >= 0.5f && !IsTurnupedAtAnimation)
            {
                IsTurnupedAtAnimation = true;
                // Opening shows the front; closing shows the back and destroys the loaded icon.
                if (IsOpened)
                {
                    CardFront.SetActive(true);
                    CardBack.SetActive(false);
                }
                else
                {
                    SGUtils.DestroyChildren(AttachIconTarget);
                    CardFront.SetActive(false);
                    CardBack.SetActive(true);
                }
            }

            // Clamped so the last frame ends at scale 1 instead of going past it.
            if(lDf > OPEN_TIME)
            {
                lDf = OPEN_TIME;
            }

            float lR2 = Mathf.Abs(Mathf.Cos(Mathf.PI * (lDf / OPEN_TIME)));
            transform.localScale = new Vector3(lR2, 1, 1);
            if(lDf >= OPEN_TIME)
            {
                // The flag is cleared before the callback, so a callback that starts a new flip is
                // not cut short.
                IsOpenAnimation = false;
                if (IsOpened)
                {
                    if (OpenedDelegate != null)
                        OpenedDelegate();
                }
                else
                {
                    if (ClosedDelegate != null)
                        ClosedDelegate();
                }
            }
        }
    }

    public void Initialize(int iCardIndex, GameObject iTaraget, int iX, int iY)
    {
        CardIndex = iCardIndex;
        transform.SetParent(iTaraget.transform);
        // Placed by local position under the target. The scale is reset because the flip animation
        // changes it.
        transform.localPosition = new Vector2(iX, iY);
        transform.localScale = Vector3.one;
        Close(false);
    }

    public void InitializeFrontCard(string iCardId, string iCategory, string iItemID, int iNum, InitializedFrontCard iInitializedFrontCard = null)
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.InitializeFrontCard", iCardId, iCategory, iItemID });
		// The callback is stored and run from OnLoadedFrontCard whether or not the icon load
		// succeeded.
		InitializedFrontCardDelegate = iInitializedFrontCard;
		CardId = iCardId;
        string lIconURL = StatusAccessor.Status.Master.GetItemIconUrl(iCategory, iItemID);
        string lItemName = StatusAccessor.Status.Master.GetItemName(iCategory, iItemID);

        CardFront.SetActive(true);
        LabelItemName.text = lItemName;
        TextureLoader.LoadTexture(AttachIconTarget, lIconURL, OnLoadedFrontCard, 1, true);
    }

    void OnLoadedFrontCard(bool success, UnityEngine.Object obj)
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.OnLoadedFrontCard", success, obj, InitializedFrontCardDelegate });
        if (InitializedFrontCardDelegate != null)
            InitializedFrontCardDelegate();
    }

    public void Open(bool iIsAnimation = true, Opened iOpened = null, bool iIsSelected = false)
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.Open", iIsAnimation, iOpened, iIsSelected });
        IsOpened = true;
        IsTurnupedAtAnimation = false;
        OpenedDelegate = iOpened;
        // Without animation the faces swap at once, and the Opened callback is never called.
        if (iIsAnimation)
        {
            IsOpenAnimation = true;
            StartOpenTime = Time.time;
        }
        else
        {
            CardFront.SetActive(true);
            CardBack.SetActive(false);
        }
        // UnSelect(true) clears IsSelected and the turn-up message but leaves the selection mark.
        UnSelect(true);
    }

    public void Close(bool iIsAnimation = true, Closed iClosed = null)
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.Close", iIsAnimation, iClosed });
        IsOpened = false;
        IsTurnupedAtAnimation = false;
        ClosedDelegate = iClosed;
        // The match and mismatch marks are hidden on every close.
        MarkT.SetActive(false);
        MarkF.SetActive(false);
        if (iIsAnimation)
        {
            IsOpenAnimation = true;
            StartOpenTime = Time.time;
        }
        else
        {
            CardFront.SetActive(false);
            CardBack.SetActive(true);
        }
    }

    public void Select(bool iIsMarkOnly = false)
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.Select", iIsMarkOnly });
        if(!IsSelected)
        {
            // A mark-only selection shows the mark but leaves IsSelected false, and it never
            // touches the turn-up message.
            if(!iIsMarkOnly)
            {
                IsSelected = true;
            }
            IsShowSelected = true;
            SelectedMark.SetActive(true);
        }
        if (!iIsMarkOnly)
        {
            TurnupMessage.SetActive(IsSelected);
        }
    }

    public void UnSelect(bool iIsFlagOnly = false)
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.UnSelect", iIsFlagOnly });
        IsSelected = false;
        // With iIsFlagOnly the mark stays visible.
        if(!iIsFlagOnly)
        {
            IsShowSelected = false;
            SelectedMark.SetActive(false);
        }
        TurnupMessage.SetActive(false);
    }

    public void OnClickCard()
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.OnClickCard" });
        Concentration.Instance.OnClickedCard(this);
    }

    public void ShowMatchAnimation(OnShownMatchAnimation iOnShown)
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.ShowMatchAnimation" });
        OnShownMatchAnimationDelegate = iOnShown;
        MarkT.SetActive(true);
        MarkT.GetComponent<Animator>().Play("Match");
        // The callback runs from the coroutine 1.2 seconds later, not when the animator clip ends.
        StartCoroutine(WaitShownMatchOrMismatchAnimation());
    }

    public void ShowMismatchAnimation(OnShownMatchAnimation iOnShown)
    {
		NetLog.Log.d(new object[] { "ConcentrationCard.ShowMismatchAnimation" });
        OnShownMatchAnimationDelegate = iOnShown;
        MarkF.SetActive(true);
        MarkF.GetComponent<Animator>().Play("Mismatch");
        StartCoroutine(WaitShownMatchOrMismatchAnimation());
    }

    IEnumerator WaitShownMatchOrMismatchAnimation()
    {
        yield return new WaitForSeconds(1.2f);

        if(OnShownMatchAnimationDelegate != null)
        {
            OnShownMatchAnimationDelegate.Invoke(this);
        }
    }
}
