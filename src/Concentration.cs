/*
 * Runs a memory-card scene on a 5 by 4 board: it builds the cards, asks the server for the current
 * sheet, restores any cards already opened and their turn order, and shows the ticket cost. The
 * turn-up button unlocks the board only when enough tickets are held. A card then needs two
 * clicks, one to select and one to confirm, before the turn-up request is sent. Each server reply
 * drives the card flip, and once a pair is complete the match or mismatch animation, the reward
 * dialogs and possibly a reload of the next sheet follow. TurnUpedCards, IsMatch, IsTurnup2Cards
 * and WaitCount carry this state between the callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Concentrationシーン
/// </summary>
public class Concentration : SceneController, APIBase.IAPIBaseEventHandler
{
    /// <summary>
    /// Board size is 5 columns by 4 rows, so 20 cards and 10 pairs; OnShownMatchAnimation relies on
    /// this through ConcentrationCards.Length / 2.
    /// </summary>
    public const int CARDNUM_X = 5;
    public const int CARDNUM_Y = 4;
    /// <summary>
    /// Local position step between cards. Rows go downward because OFFSET_Y is negative, so the
    /// card at x 2, y 1 sits at 270, -170.
    /// </summary>
    private const int OFFSET_X = 135;
    private const int OFFSET_Y = -170;

	/// <summary>
	/// These are compared with the server's Status values and are not in game order. IsStartedGame
	/// is set when iState &gt;= STATE_OPENED1, so STATE_CONTINUE, STATE_FINISHEDALL and
	/// STATE_STARTED also count as started.
	/// </summary>
	private const int STATE_BLANK = 0;
	private const int STATE_NONE = 1;
	private const int STATE_STARTED = 11;
	private const int STATE_OPENED1 = 2;
	private const int STATE_CONTINUE = 3;
    private const int STATE_FINISHEDALL = 9;
	
    private SGButton TurnUpButton;
	private int State;
    private bool IsStartedGame = false;
    /// <summary>
    /// All board cards, indexed by CardIndex, which is y * CARDNUM_X + x.
    /// </summary>
    private ConcentrationCard[] ConcentrationCards;
    /// <summary>
    /// Panel holding the turn-up button and the ticket cost. It is active whenever no game is
    /// started, and StartGame deactivates it.
    /// </summary>
    private GameObject CardDisabler;
    /// <summary>
    /// Cards in the order they were turned up; the last two entries are the pair that the match or
    /// mismatch animation acts on.
    /// </summary>
    private List<ConcentrationCard> TurnUpedCards;
    /// <summary>
    /// Set from the turn-up reply before the flip finishes. It decides whether the pair animation
    /// shows a match and whether the cards close afterwards.
    /// </summary>
    private bool IsMatch = false;
    /// <summary>
    /// False only when the reply says this was the first card of a pair, so OnOpenedCard just
    /// unlocks input instead of judging a pair.
    /// </summary>
    private bool IsTurnup2Cards = false;
    /// <summary>
    /// Number of pair animations still running; rewards are shown only after both cards have
    /// reported back.
    /// </summary>
    private int WaitCount = 0;

    private GameObject AttachInfoTarget;
    private UILabel ETicketCountLabel;
    private GameObject TargetTicketThumb2;

    public static Concentration Instance;
    /// <summary>
    /// 開始
    /// </summary>
	private void Start()
	{
        // Cards call back into the scene through this static reference from
        // ConcentrationCard.OnClickCard.
        Instance = this;
        CardDisabler = SGUtils.FindRecursive(gameObject, "CardDisabler");
        TurnUpButton = SGUtils.FindRecursive(CardDisabler, "Btn_TurnUp").GetComponent<SGButton>();

        AttachInfoTarget = SGUtils.FindRecursive(gameObject, "AttachInfo");

        CardDisabler.SetActive(true);

        ETicketCountLabel = CardDisabler.transform.FindChild("Label_ETicketCount").GetComponent<UILabel>();
        ETicketCountLabel.text = string.Empty;
        TargetTicketThumb2 = CardDisabler.transform.FindChild("AttachTicketThumbP2/AttachTicketThumb2").gameObject;
        // Clears any icon left under the second ticket thumbnail; the sheet reply loads a fresh
        // one.
        SGUtils.DestroyChildren(TargetTicketThumb2);
        TurnUpedCards = new List<ConcentrationCard>();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{

	}

    /// <summary>
    /// 音楽名を取得
    /// </summary>
    /// <returns></returns>
	protected override string GetSoundName()
	{
        return "bgm05_shop_roughmix";
	}
	
	/// <summary>
	/// 表示
	/// </summary>
    public override void OnShowScene(RamenPacket packet)
	{
        NetLog.Log.d(new object[] { "Concentration.OnShowScene" });
        // Blocks input until the sheet reply reaches APIEventHandler, which hides the disabler
        // again.
        Disabler.Show(true, true);
        InitializeScreen();
        // The sheet request is keyed by the event selected in the player's status. Its reply fills
        // the static fields of APIConcentrationGetCurrentSheet that the rest of this class reads.
        APIConcentrationGetCurrentSheet.Exec(this, StatusAccessor.Status.MyStatus.SelectedConcentrationEventId.ToString());
	}
	
	/// <summary>
	/// シーンプッシュ
	/// </summary>
    public override void OnPushScene(RamenPacket packet)
	{
	}

	/// <summary>
	/// シーン非表示
	/// </summary>
    public override void OnHideScene(RamenPacket packet)
	{
	}
	
	/// <summary>
	/// 破棄
	/// </summary>
    public override void OnPopScene(RamenPacket packet)
	{
        NetLog.Log.d( new object[] { "Concentration.OnPopScene" } );
	}

    /// <summary>
    /// ステータスクリア
    /// </summary>
    public override void ClearStatus()
    {
    }

    public void OnClickCloseButton()
    {
        RamenPacket oPacket = new RamenPacket(string.Empty, null);
        RemoveSelf(oPacket);
    }

    /// <summary>
    /// 画面初期化
    /// </summary>
    private void InitializeScreen()
    {
        // Resets the started flag before the cards are rebuilt, so the board stays locked until
        // the sheet reply sets the real state.
        IsStartedGame = false;

        InitializeCards();
    }

    private void InitializeCards()
    {
        GameObject lAttachCards = SGUtils.FindRecursive(gameObject, "AttachCards");
        ConcentrationCards = new ConcentrationCard[CARDNUM_X * CARDNUM_Y];
        int i = 0;
        for (int y=0; y<CARDNUM_Y; y++)
        {
            for (int x=0; x<CARDNUM_X; x++)
            {
                // Each card is instantiated from the ConcentrationCard resource and placed by
                // column and row. Because i runs row by row, index 7 is x 2, y 1.
                GameObject obj = (GameObject)Instantiate(Resources.Load("ConcentrationCard"));
                obj.GetComponent<ConcentrationCard>().Initialize(i, lAttachCards, x * OFFSET_X, y * OFFSET_Y);
                ConcentrationCards[i++] = obj.GetComponent<ConcentrationCard>();
            }
        }
    }

    private void InitializeOpendCards()
    {
        // Restores face up, without animation, every card the sheet reports as already opened (a
        // non-zero OpenNo). Its CardIdx selects the board card.
        for (int i = 0; i < APIConcentrationGetCurrentSheet.CardNum; i++)
        {
            APIConcentrationGetCurrentSheet.Card lCard = APIConcentrationGetCurrentSheet.Cards[i];
            if (lCard.OpenNo != 0)
            {
                ConcentrationCards[lCard.CardIdx].InitializeFrontCard(lCard.CardID, lCard.TypeID, lCard.ItemID, lCard.Num);
                ConcentrationCards[lCard.CardIdx].Open(false, null, false);
            }
        }
    }

    #region implemented abstract members of APIBase
    /// <summary>
    /// APIイベントハンドラ
    /// </summary>
    /// <param name="iSender"></param>
    /// <param name="iSuccess"></param>
    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        NetLog.Log.d(new object[] { "Concentration.APIEventHandler(", iSuccess, iSender, ")" });
        // Hidden for every reply, success or failure, so a failed turn-up request leaves the scene
        // usable.
        Disabler.Hide();
        if(iSuccess)
        {
            if(iSender is APIConcentrationGetCurrentSheet)
            {
                SGUtils.DestoroyChildrenAndLoadTexture(AttachInfoTarget, URLs.ResURL + "imagedata/conc/concinfo.png");

                GameObject laSheetNo = SGUtils.FindRecursive(gameObject, "SheetNo");
                // The sheet number is shown only from the second sheet on.
                laSheetNo.SetActive(APIConcentrationGetCurrentSheet.SheetNo > 1);
                laSheetNo.transform.FindChild("Label_SheetNumber").GetComponent<UILabel>().text = APIConcentrationGetCurrentSheet.SheetNo + " 枚目";
                // A completed event shows the full-complete panel, but the rest of the board setup
                // still runs.
                if (APIConcentrationGetCurrentSheet.Status == STATE_FINISHEDALL)
                {
                    ShowFullComplete();
                }

                // ResourceOpt is read as R:G:B with at least three parts, and each part is divided
                // by 256, so 128:64:255 gives about 0.5, 0.25 and 1.0. With fewer parts the
                // background colour is left unchanged.
                string laResourceOpt = APIConcentrationGetCurrentSheet.ResourceOpt;
                string[] lArr = laResourceOpt.Split(':');
                if (lArr.Length >= 3)
                {
                    float lR = float.Parse(lArr[0]) / 256.0f;
                    float lG = float.Parse(lArr[1]) / 256.0f;
                    float lB = float.Parse(lArr[2]) / 256.0f;

                    SGUtils.FindRecursive(gameObject, "CardsBG").GetComponent<UISprite>().color = new Color(lR, lG, lB);
                }
                int i, j;
                bool lHit;
                // Rebuilds the turn order by looking for OpenNo 1, 2, 3 and so on, and stops at
                // the first number no card has. With OpenNo values 1, 2 and 4, only the first two
                // cards are added.
                for (i=0; i<APIConcentrationGetCurrentSheet.CardNum; i++)
                {
                    int lOpenNo = i + 1;
                    lHit = false;
                    for (j = 0; j < APIConcentrationGetCurrentSheet.CardNum; j++)
                    {
                        if (APIConcentrationGetCurrentSheet.Cards[j].OpenNo == lOpenNo)
                        {
                            // The card's CardIdx is used as the board index here, as in
                            // InitializeOpendCards; both address ConcentrationCards.
                            TurnUpedCards.Add(ConcentrationCards[APIConcentrationGetCurrentSheet.Cards[j].CardIdx]);
                            lHit = true;
                            break;
                        }
                    }
                    if(!lHit)
                    {
                        break;
                    }
                }
                InitializeOpendCards();

                // SetState must run after the order is rebuilt, because STATE_OPENED1 marks the
                // last entry of TurnUpedCards.
                SetState(APIConcentrationGetCurrentSheet.Status);

                // The turn-up panel stays up unless the restored state counts as started.
                CardDisabler.SetActive(!IsStartedGame);

                GameObject laAttachTicketThumb = SGUtils.FindRecursive(gameObject, "AttachTicketThumb");
                // The ticket icon uses category "4", the same category used to count and consume
                // tickets.
                string laIconURL = StatusAccessor.Status.Master.GetItemIconUrl("4", APIConcentrationGetCurrentSheet.TicketID);
                SGUtils.DestoroyChildrenAndLoadTexture(laAttachTicketThumb, laIconURL);
                RedrawTicketCount();

                ETicketCountLabel.text = "x" + APIConcentrationGetCurrentSheet.TicketNum + "枚消費します。";
                SGUtils.DestoroyChildrenAndLoadTexture(TargetTicketThumb2, laIconURL);

                Transition.Hide(0);
            }
            else if(iSender is APIConcentrationTurnUp)
            {
                NetLog.Log.d(new object[] { "Concentration Item -> (", APIConcentrationTurnUp.CurTicketNum, ")" });
                // Passes CurTicketNum from the reply to UseItem for the ticket's subcategory, then
                // redraws the count label.
                string lItemCategoryID = StatusAccessor.Status.Master.GetItemSubCategory("4", APIConcentrationGetCurrentSheet.TicketID);
                StatusAccessor.Status.MyStatus.UseItem("4", lItemCategoryID, APIConcentrationGetCurrentSheet.TicketID, APIConcentrationTurnUp.CurTicketNum);
                RedrawTicketCount();
                NetLog.Log.d(new object[] { "Concentration RedrawedTicketCount" });
                ConcentrationCard lTargetCard = ConcentrationCards[APIConcentrationTurnUp.CardIdx];
                NetLog.Log.d(new object[] { "Concentration targetCard:", lTargetCard });
				// Keeps input blocked while the front image loads; OnInitializedFrontCard
				// continues once the icon load reports back.
				Disabler.Show(false, false);
                lTargetCard.InitializeFrontCard(APIConcentrationTurnUp.CardId, APIConcentrationTurnUp.TypeID, APIConcentrationTurnUp.ItemID, APIConcentrationTurnUp.Num, OnInitializedFrontCard);
            }
        }
        else
        {
            // A failed sheet request closes the scene, because the board cannot be set up without
            // it.
            if(iSender is APIConcentrationGetCurrentSheet)
            {
                RamenPacket oPacket = new RamenPacket(string.Empty, null);
                RemoveSelf(oPacket);
            }
        }
    }

    /// <summary>
    /// Runs after the turned card's icon has loaded: it starts the flip, records the card and reads
    /// the reply status. The flags below are in place before OnOpenedCard fires, because that
    /// callback comes only at the end of the 0.6 second flip in ConcentrationCard.Update.
    /// </summary>
    private void OnInitializedFrontCard()
    {
        NetLog.Log.d(new object[] { "Concentration OnInitializedFrontCard:" });
        ConcentrationCard lTargetCard = ConcentrationCards[APIConcentrationTurnUp.CardIdx];
        lTargetCard.Open(true, OnOpenedCard);
        TurnUpedCards.Add(lTargetCard);
        lTargetCard = null;
        IsMatch = false;
        IsTurnup2Cards = true;
        switch (APIConcentrationTurnUp.Status)
        {
            // First card of a pair, so there is no pair to judge yet.
            case STATE_OPENED1:
                IsTurnup2Cards = false;
                break;

            // Mismatch: the state goes back to STATE_NONE, which clears IsStartedGame and
            // re-enables the turn-up button for the next turn.
            case STATE_NONE:
                SetState(STATE_NONE);
                break;

            // In the match cases, input stays blocked until OnShownMatchAnimation finishes, and
            // the status then picks what follows: continue, a new sheet, or full completion.
            case STATE_CONTINUE:
                IsMatch = true;
                Disabler.Show(false, false);
                break;

            case STATE_BLANK:
                IsMatch = true;
                Disabler.Show(false, false);
                break;
            
            case STATE_FINISHEDALL:
                IsMatch = true;
                Disabler.Show(false, false);
                break;
        }
    }

    /// <summary>
    /// Flips the two most recent cards face down and drops them from TurnUpedCards. It does nothing
    /// with fewer than two entries.
    /// </summary>
    private void CloseLast2Cards()
    {
        NetLog.Log.d(new object[] { "Concentration.CloseLast2Cards...", TurnUpedCards.Count });
        if (TurnUpedCards.Count >= 2)
        {
            for (int i = 0; i < 2; i++)
            {
                TurnUpedCards[TurnUpedCards.Count - i - 1].Close(true, OnClosedCard);
            }

            for (int i = 0; i < 2; i++)
            {
                TurnUpedCards.RemoveAt(TurnUpedCards.Count - 1);
            }
        }
    }
    #endregion

    /// <summary>
    /// Plays the match or mismatch animation on the last two turned cards, with one sound for the
    /// pair. Both cards report to OnShownMatchAnimation, and WaitCount is set to 2 first so that
    /// method can tell when both are done.
    /// </summary>
    private void ShowMatchOrMismatchLast2CardsAnimation(bool iIsMatch)
    {
        NetLog.Log.d(new object[] { "Concentration.ShowMatchOrMismatchLast2CardsAnimation...", TurnUpedCards.Count });
        if (TurnUpedCards.Count >= 2)
        {
            WaitCount = 2;
            for (int i = 0; i < 2; i++)
            {
                if(iIsMatch)
                {
                    TurnUpedCards[TurnUpedCards.Count - i - 1].ShowMatchAnimation(OnShownMatchAnimation);
                    if (i == 0)
                    {
                        SoundManager.PlaySE("se48");
                    }
                }
                else
                {
                    TurnUpedCards[TurnUpedCards.Count - i - 1].ShowMismatchAnimation(OnShownMatchAnimation);
                    if (i == 0)
                    {
                        SoundManager.PlaySE("se49");
                    }
                }
            }
        }
    }

    private void OnShownMatchAnimation(ConcentrationCard iConcentrationCard)
    {
        // On a mismatch each card closes itself, and OnClosedCard then brings back the turn-up
        // panel.
        if(!IsMatch)
        {
            iConcentrationCard.Close(true, OnClosedCard);
            return;
        }
        WaitCount--;
        if(WaitCount <= 0)
        {
			Disabler.Hide();
            // Opens one dialog for each item of each reward set in the reply.
            for (int j = 0; j < APIConcentrationTurnUp.RewardNum; j++)
            {
                APIConcentrationTurnUp.Reward lReward = APIConcentrationTurnUp.Rewards[j];
                
                for (int k = 0; k < lReward.RewardSetNum; k++)
                {
                    APIConcentrationTurnUp.RewardSetItem lRewardItem = lReward.RewardSetItems[k];

                    GameObject lDialog = Instantiater.Create("DialogGotConcentrationBonus");
                    DialogManager.Instance.Show(null, lDialog);

                    // A reward that needs all 10 pairs (half of the 20 cards) is passed as -1,
                    // which the bonus dialog shows as its Type1 layout. Any other count, say 3, is
                    // shown as a number.
                    int lCompCount = lReward.ReqSetNum;
                    if (lCompCount == ConcentrationCards.Length / 2)
                    {
                        lCompCount = -1;
                    }
                    lDialog.GetComponent<DialogGotConcentrationBonus>().
                        initialize(lRewardItem.TypeID, lRewardItem.ItemID, lRewardItem.Num, lCompCount);
                }
            }

            if (APIConcentrationTurnUp.Status == STATE_FINISHEDALL)
            {
                ShowFullComplete();
            }
            else if(APIConcentrationTurnUp.Status == STATE_BLANK)
            {
			    CloseAllCards();
                Disabler.Show(true, true);
                APIConcentrationGetCurrentSheet.Exec(this, StatusAccessor.Status.MyStatus.SelectedConcentrationEventId.ToString());
            }
        }
    }

    private void CloseAllCards()
    {
        for(int i = 0; i < ConcentrationCards.Length; i++)
        {
            // UnSelect(false) also hides the selection mark. The close has no callback, so nothing
            // runs after these flips.
            ConcentrationCards[i].UnSelect(false);
            ConcentrationCards[i].Close(true, null);
        }
    }

    private void ShowFullComplete()
    {
        SGUtils.FindRecursive(gameObject, "FullComplete").SetActive(true);
    }

    private void UnselectAll()
    {
        for (int i = 0; i < ConcentrationCards.Length; i++)
        {
            ConcentrationCards[i].UnSelect(false);
        }
    }

    private void SetState(int iState)
    {
		NetLog.Log.d(new object[] { "Concentration.SetState(", iState, ")" });
		State = iState;
        int lTicketCount = StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", APIConcentrationGetCurrentSheet.TicketID);
		// IsStartedGame is derived from the new state before the button is redrawn, because the
		// button's rule reads both.
		IsStartedGame = iState >= STATE_OPENED1;
		RedrawTurnupButton();
		switch(iState)
		{
		case STATE_BLANK:
		    // A blank sheet forgets the turn order.
		    TurnUpedCards.Clear();
			break;
		case STATE_NONE:
			break;
        case STATE_OPENED1:
            // 自分の開いたカードをSelect状態にする
            if (TurnUpedCards.Count > 0)
            {
                // Select(true) shows only the mark and leaves IsSelected false, so GetSelectedCard
                // does not return this card.
                TurnUpedCards[TurnUpedCards.Count - 1].Select(true);
            }
            break;
        case STATE_CONTINUE:
            break;
        case STATE_FINISHEDALL:
            break;
		}
	}
	
	private void RedrawTurnupButton()
	{
		NetLog.Log.d(new object[] { "Concentration.RedrawTurnupButton" });
        int lTicketCount = StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", APIConcentrationGetCurrentSheet.TicketID);
		// Enabled only before a game is started and while the state is STATE_BLANK or STATE_NONE.
		TurnUpButton.isEnabled = (State <= STATE_NONE) && !IsStartedGame;
	}
	
	public void OnClickRewardButton()
	{
		NetLog.Log.d(new object[] { "Concentration.OnClickRewardButton" });
		// Opens the reward dialog only when no other dialog is up, so repeated clicks do not stack
		// dialogs.
		if(!DialogManager.Instance.IsShow)
		{
		    GameObject lRewardDialog = Instantiate(Resources.Load("DialogConcentrationReward")) as GameObject;
		    DialogManager.Instance.Show(null, lRewardDialog);
		}
	}

	public void RedrawTicketCount()
	{
		NetLog.Log.d(new object[] { "Concentration.RedrawTicketCount" });
		UILabel lTicketCountLabel = SGUtils.FindRecursive(gameObject, "Label_TicketCount").GetComponent<UILabel>();
        int lTicketCount = StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", APIConcentrationGetCurrentSheet.TicketID);
		// A negative count is shown as 0. The label turns red when fewer than TicketNum tickets
		// are held, for example 2 held against a cost of 3.
		if(lTicketCount < 0)
		{
			lTicketCount = 0;
		}
		bool isEnough = lTicketCount >= APIConcentrationGetCurrentSheet.TicketNum;
		lTicketCountLabel.text = "x " + lTicketCount.ToString() + " 枚所持";
		lTicketCountLabel.color = isEnough ? Color.black : Color.red;
	}
	
	public void OnClickTurnUpButton()
	{
		NetLog.Log.d(new object[] { "Concentration.OnClickTurnUpButton", State, IsStartedGame });
		// Repeats the button's enable rule, then checks tickets. Nothing is deducted here; the
		// count changes only when a turn-up reply arrives.
		if(State <= STATE_NONE && !IsStartedGame)
		{
        	int lTicketCount = StatusAccessor.Status.MyStatus.ItemList.GetItemCount("4", APIConcentrationGetCurrentSheet.TicketID);
			if(lTicketCount >= APIConcentrationGetCurrentSheet.TicketNum)
			{
				StartGame();
			}
			else
			{
				string genericCardName = StatusAccessor.Status.Master.GetItemName("4", APIConcentrationGetCurrentSheet.TicketID);
				MessageDialog.ShowMessage(genericCardName + " が不足しています。\nめくるには " + APIConcentrationGetCurrentSheet.TicketNum + "枚必要です。", null);
			}
		}
	}

    public void OnClickedCard(ConcentrationCard iCard)
    {
        NetLog.Log.d(new object[] { "Concentration.OnClickedCard", IsStartedGame, iCard, iCard.IsOpened });
        // Card clicks are ignored until StartGame has run, and opened cards never react.
        if (!IsStartedGame)
            return;

        if(!iCard.IsOpened)
        {
            // Two-step pick: the first click selects a card, a click on the selected card sends
            // the turn-up request, and a click on another card moves the selection.
            ConcentrationCard lCurSelCard = GetSelectedCard();
            if(lCurSelCard == null)
            {
                iCard.Select();
            }
            else
            {
                if(lCurSelCard == iCard)
                {
                    // めくったカードを送信
                    Disabler.Show(true, true);
                    APIConcentrationTurnUp.Exec(this, StatusAccessor.Status.MyStatus.SelectedConcentrationEventId.ToString(), iCard.CardIndex);
                }
                else
                {
                    lCurSelCard.UnSelect();
                    lCurSelCard = iCard;
                    lCurSelCard.Select();
                }
            }
        }
    }

    /// <summary>
    /// Flip-finished callback for a turned card. A second card clears every selection mark and
    /// triggers the pair judgement; a first card just unlocks input.
    /// </summary>
    private void OnOpenedCard()
    {
        if(IsTurnup2Cards)
        {
			UnselectAll();
		    ShowMatchOrMismatchLast2CardsAnimation(IsMatch);
        }
        else
        {
            Disabler.Hide();
        }
    }

    /// <summary>
    /// Hides the disabler, and after a mismatch also reactivates the turn-up panel, so the next
    /// turn must be started through the button again.
    /// </summary>
    private void OnClosedCard()
    {
		Disabler.Hide();
        if (!IsMatch)
        {
            CardDisabler.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the first card with IsSelected set, or null; a mark-only selection does not count.
    /// </summary>
    private ConcentrationCard GetSelectedCard()
    {
        for(int i = 0; i < ConcentrationCards.Length; i++)
        {
            if (ConcentrationCards[i].IsSelected)
                return ConcentrationCards[i];            
        }
        return null;
    }
	
	private void StartGame()
	{
        NetLog.Log.d(new object[] { "Concentration.StartGame", IsStartedGame });
        // Repeated calls do nothing once a game has started.
        if (!IsStartedGame)
		{
            IsStartedGame = true;
            RedrawTurnupButton();
			CardDisabler.SetActive(false);
		}
	}
}
