/*
 * Drives one ramen sales slot cell: its price and remaining-count labels, cook prompt, sold-out or
 * helping markers, and a rendered picture of the ramen. Assigning Ramen derives a Status (Waiting,
 * Selling or SoldOut), and the Status setter calls SetState to switch child objects on and off.
 * Taps arrive through DidPress. It first hands the tap to an OnSelect callback if one is
 * installed. In the selling scenes it broadcasts OnSelectCell to sibling cells so only the tapped
 * one keeps its frame. Otherwise it opens a dialog or pushes the SellingRamen scene. Rendering
 * draws the ramen through a temporary camera into a per-slot render texture.
 */
using UnityEngine;


public class RamenCell : BaseCell
{
	public bool	isTower;
	
	public UISprite		bgSprite;
	public UILabel 		priceLabel;
	public UILabel 		countLabel;
	public GameObject 	remainder;
	public GameObject 	priceBase;
	public GameObject 	letsCook;
	public GameObject 	soldOut;
	public GameObject 	helping;
	public UITexture 	texture;
	
	public UISprite		selectedFrame;
	
	private SlotItemRamen	ramen_ = null;
	private Status_t status_;
	
	public	bool	isMyShop = true;
	
	
	public delegate void OnSelectDelegate( RamenCell cell );
	private OnSelectDelegate _onSelect;
	
	
	private enum Status_t
	{
		Waiting = 1,
		Selling,
		SoldOut,
	}
	
	
	void Awake()
	{
		// status_ starts at 0, which no Status_t member uses, so this assignment always counts as
		// a change and applies the Waiting layout.
		Status = Status_t.Waiting;
		// Passing null clears selected_ and hides the selection frame.
		OnSelectCell( null );
	}
	
	
	/// <summary>
	/// Every sibling receives the broadcast from DidPress. The matching cell becomes selected and
	/// every other cell deselects itself.
	/// </summary>
	public void OnSelectCell( RamenCell cell )
	{
		if ( this == cell )
		{
			// The manager is told only when the cell goes from unselected to selected, so repeated
			// taps on the same cell do not call OnSelected again.
			if( !selected_ ){
				if ( manager_ != null ){
					( ( UIRamenSlot )manager_ ).OnSelected(this);
				}
				selected_ = true;
			}
		}
		else
		{
			selected_ = false;
		}
		
		if ( selectedFrame != null ){
			selectedFrame.gameObject.SetActive(selected_);
		}
	}
	
	
	public OnSelectDelegate OnSelect
	{
		get{ return _onSelect; }
		set{ _onSelect = value; }
	}
	
	
	/// <summary>
	/// Returns true only when a dialog or scene push was started. The checks run in a fixed order:
	/// installed callback, selling-scene selection, busy loader, helper shop, preparation state,
	/// then stock.
	/// </summary>
	protected override bool DidPress()
	{
		//タップした時のコールバックがセットされている場合はゲーム側の処理を行わずにコールバック
		if ( _onSelect != null )
		{
			_onSelect( this );
			return false;
		}
		
		//販売シーン中ならセルの選択のみ行う
        if ( Loader.Instance.CurrentScene.name == "SellingRamen" || 
			 Loader.Instance.CurrentScene.name == "TowerSellingRamen")
        {
			transform.parent.BroadcastMessage( "OnSelectCell" , this );
			return false;
        }

		if ( Loader.Instance.IsBusy )
		{
			return false;
		}

		if( !isMyShop ) // helperラーメンをタップした時の処理
		{
			DialogSelectRamen dsr = null;
			// Walks up the ancestors to the nearest DialogSelectRamen. If one is found, it is
			// hidden and its OnHidden is passed to the ramen dialog.
			for ( Transform t = transform.parent; t != null && dsr == null; t = t.parent )
			{
				dsr = t.GetComponent<DialogSelectRamen>();
			}
			if( dsr != null )
			{
				DialogRamen.Show( ramen_, false, dsr.OnHidden );
				dsr.Hide();
			}
			else
			{
				DialogRamen.Show( ramen_, false );
			}
			return true;
		}
		
		// Nothing happens until Main reports it is prepared.
		if( !Loader.Instance.Main.GetComponent<Main>().IsPrepared )
		{
			return false;
		}
		
		MyStatus status = StatusAccessor.Status.MyStatus;
		int soupCount   = status.ItemList.GetSoupCount();
		int noodleCount = status.ItemList.GetNoodleCount();
		// Soup is checked before noodles, so with both at zero only the soup dialog appears.
		if ( soupCount == 0 )
		{//スープがないとき
			// If a soup slot has finished soup, the dialog gets slot -1. Otherwise it gets the
			// index returned by GetEmptySlot.
			if( status.SoupSlot.HasCompleted )
			{
				DialogNoSoup.Show( true, -1 );
			}
			else
			{
				int slot = status.SoupSlot.GetEmptySlot();
				DialogNoSoup.Show( false, slot );
			}
		}
		else if ( noodleCount == 0 )
		{//麺がないとき
			DialogNoNoodle.Show();
		}
		else if ( ramen_ != null ) 
		{
			//制作ラーメンを手渡し(１個目)
			Loader.Instance.PushScene( "SellingRamen", new RamenPacket( "ramen_slot_no", SlotNo ) );
		}
		else 	//未制作ラーメンを選んで 手渡し
		{
			// Both branches push the same scene with this cell's slot number.
			Loader.Instance.PushScene( "SellingRamen", new RamenPacket( "ramen_slot_no", SlotNo ) );
		}
		return true;
    }
	
	
	
	public SlotItemRamen Ramen
	{
		get
		{
			return ramen_;
		}
		set
		{
			ramen_ = value;
			
			// A null or empty ramen puts the cell in Waiting.
			if ( ramen_ != null && !ramen_.IsEmpty )
			{
				//価格表示
				long val = isTower ? ramen_.WorkingPoint : ramen_.SellPrice;
				priceLabel.text = val.ToString();
				if( val >= 9999L )
				{
					priceLabel.color = new Color( 1f, 0f, 0f );
					priceLabel.text = "9999";
				}
				else
				{
					priceLabel.color = new Color( 1f, 1f, 1f );
				}
				
				//残り個数を表示し、状態を切り替える。
				countLabel.text = ramen_.Count.ToString();
				// A count of zero switches the cell to SoldOut.
				if( ramen_.Count != 0 )
				{
					Status = Status_t.Selling;
				}
				else
				{
					Status = Status_t.SoldOut;
				}
				
				//ラーメン配下の再描画
				Rendering( ramen_ );
			}
			else
			{
				Status = Status_t.Waiting;
			}
			
			// The balloon is hidden after every assignment, whatever the value.
			if ( manager_ != null )
			{
				( manager_ as UIRamenSlot ).SetBalloon( false );
			}
		}
	}
	
	
	/// <summary>
	/// Refreshes only the count label, without re-rendering. It can move the cell to SoldOut but
	/// never back to Selling.
	/// </summary>
	public void SetCount()
	{
		if ( ramen_ != null )
		{
			countLabel.text = ramen_.Count.ToString();
			if ( ramen_.Count == 0 )
			{
				Status = Status_t.SoldOut;
				if ( manager_ != null )
				{
					( manager_ as UIRamenSlot ).SetBalloon( false );
				}
			}
		}
	}
	
	
	
//-----------------------------------------------------------------------------
//	以下は、外部クラスからは触らないでください
//-----------------------------------------------------------------------------
	
	
	void SetState( bool iLetsCook, bool iRemainder, bool iPrice, bool iCount, bool iSoldOut )
	{
		if ( letsCook != null )
		{
			// The cook prompt only appears in the player's own shop.
			letsCook.SetActive( iLetsCook && isMyShop );
		}
		
		if ( bgSprite != null )
		{
			bgSprite.gameObject.SetActive( iLetsCook );
		}
		
		if ( remainder != null )
		{
			// The remainder and count objects need the player's own shop and a count of zero or
			// more.
			remainder.SetActive( iRemainder && isMyShop && ramen_.Count >= 0);
		}
		
		if ( countLabel != null )
		{
			countLabel.gameObject.SetActive( iCount && isMyShop && ramen_.Count >= 0 );
		}
		
		if ( priceLabel != null )
		{
			priceLabel.gameObject.SetActive( iPrice );
		}
		
		if ( priceBase != null )
		{
			priceBase.SetActive( iPrice );
		}
		
		if ( soldOut != null )
		{
			// In a tower cell that has a helping object, the player's own shop shows helping and
			// other shops show soldOut. In a non-tower cell, soldOut only appears in the player's
			// own shop.
			if ( isTower && helping != null )
			{
				helping.SetActive( iSoldOut && isMyShop );
				soldOut.SetActive( iSoldOut && !isMyShop );
			} else {
				soldOut.SetActive( iSoldOut && isMyShop );
			}
		}
	}
	
	Status_t Status
	{
		get
		{
			return status_;
		}
		set
		{
			// SetState runs only on a real change, so assigning the same status again leaves the
			// visibility untouched.
			if ( status_ != value )
			{
				status_ = value;
				switch( Status )
				{
				case Status_t.Waiting:
					SetState( true, false, false, false, false );
					break;
				case Status_t.Selling:
					SetState( false, true, true, true, false );
					break;
				case Status_t.SoldOut:
					SetState( false, true, true, true, true );
					break;
				}
			}
		}
	}
	
	
	/*
	 * 販売スロットのラーメンを描画する。
	 */
	public void Rendering( SlotItemRamen slotItemRamen )
	{
	    RamenRenderer renderer = Loader.Instance.gameObject.GetComponent<RamenRenderer>();
	    if( renderer == null )
	    {
	        return;
	    }
		
		//描画先のRenderTextureを取得、なければ処理を抜ける
		RenderTexture renderTexture = renderer.GetRamenRenderTexture( slotItemRamen.SlotNo - 1 );
		if( renderTexture == null )
		{
			return;
		}
		
		//一時的な描画用のカメラを生成、細かい線を表示するために、1000単位で画面外に飛ぶ
		GameObject renderCameraPreHab = renderer.CreateRenderCamera( new Vector3( 1000 * slotItemRamen.SlotNo, 0, 0 ) );
		if( renderCameraPreHab == null )
		{
			return;
		}
		
		//ラーメンUIRootを取得、なければ処理を抜ける
		RamenUIRoot ramen = renderCameraPreHab.GetComponent<RamenUIRoot>();
		if( ramen == null )
		{
			return;
		}

		//ラーメンの更新
		ramen.mRamenBulder.SetData( slotItemRamen, false, delegate() {
			ramen.mCamera.targetTexture = renderTexture;
			RenderTexture.active = renderTexture;
			ramen.mCamera.Render();
			if (Screen.width < Screen.height) {
				ramen.mCamera.rect = new Rect(0, 0, (Screen.height / Screen.width), 1);
			} else {
				ramen.mCamera.rect = new Rect(0, 0, 1, (Screen.width / Screen.height));
			}
			if( texture != null )
			{
				texture.mainTexture = renderTexture;
			}
			Destroy( renderCameraPreHab );
		});
	}

}
