/*
 * Slides a dialog prefab in from above when it is shown and runs completion callbacks. Show
 * measures the lowest child widget and reparents the dialog under the given parent. It places the
 * dialog so that widget sits at y 640, then tweens it toward y 0. iTween then calls OnFinised,
 * which fires the per-instance callback and then the shared static one. Hide invokes the hidden
 * callback first, then destroys the object without waiting for any animation, and PressBack sends
 * the back button to DialogManager unless pressBackFlag is off.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// ダイアログの基本構造を提供するクラス
/// </summary>
public class BaseDialog : MonoBehaviour, Loader.PressBackEventHandler
{
    public string PrefabName { get; set; }

    public GameObject Parent { get; set; }
    
    public bool hasRibbon { get; set; }
    
    private Transform trans_;               //!< プレファブの変形要素
    
    /// <summary>
    /// プレファブの一番下の座標
    /// </summary>
    protected float Bottom
    {
        get { return bottom_; }
    }
    
    /// <summary>
    /// Lowest local y reached by any child widget, set by CalcInitialBottom, or 0 when there are no
    /// widgets; it is the offset for the start position.
    /// </summary>
    private float bottom_;                  //!< プレファブの一番下
    
    private int priority_;                  //!< 表示優先度
    
    /// <summary>
    /// ダイアログ表示完了時に共通で呼ばれるコールバック
    /// </summary>
    public static OnShownDialogStaticDelegate OnShownDialogStatic { get; set; }

	/// <summary>
	/// 使っているSE名で、継承先でオーバーライドする
	/// </summary>
	protected virtual string GetSEName()
	{
		return "se7";
	}
	
	/// <summary>
	/// 一番下の座標を計算しておく
	/// </summary>
	private void CalcInitialBottom()
	{
		trans_	=	this.transform;

		UIWidget[] widgets	=	this.gameObject.GetComponentsInChildren<UIWidget>();		
		int length	=	widgets.Length;
		
		// Starting at float.MaxValue lets the first widget's value win the minimum.
		bottom_	=	length > 0 ? float.MaxValue : 0.0f;
		
		for( int i = 0; i < length; ++i )
		{
			UIWidget	widget	=	widgets[i];
			var		pivot		=	widget.pivot;
			Transform	trans	=	widget.transform;
			
			float bottom;
			// Widget height is taken from localScale.y. Example: a Top pivot at y 100 with scale
			// 40 ends at 60, and a centered widget at y 0 with scale 200 ends at -100, so bottom_
			// becomes -100.
			if( pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopRight )
				bottom		=	trans.localPosition.y - trans.localScale.y;
			else if( pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight )
				bottom		=	trans.localPosition.y;
			else
				bottom		=	trans.localPosition.y - trans.localScale.y * 0.5f;
			
		
			if( bottom < bottom_ )
				bottom_		=	bottom;		
		}
	}
	
	/// <summary>
	///  ダイアログのCallback
	/// </summary>
	public OnShownDialogDelegate OnShownDialog
	{
		get { return onShownDialog_; }
		set { onShownDialog_ = value; }
	}
	
	public DialogManager.DialogManagerDelegate OnHidden
	{
		get { return onHiddenCallback_; }
		set { onHiddenCallback_ = value; }
	}
	
    /// <summary>
    /// ダイアログを表示する
    /// </summary>
    /// <param name="parent">親要素</param>
    public virtual void Show(GameObject parent)
    {
        CalcInitialBottom();
		Vector3 pos		=	trans_.localPosition;
        
        Parent = parent;
        if (Parent != null)
        {
            this.transform.parent = parent.transform;

            // Front dialogs get their own UIPanel and a z that grows more negative with each open
            // dialog: with two open it is -900.
            if(isFront)
            {
                pos.z = -300*(DialogManager.Instance.DialogCount+1);
                this.gameObject.AddComponent<UIPanel>();
            }
            else
            {
                trans_.localPosition = Vector3.zero;
            }
            
            transform.localScale  = Vector3.one;
        }

		// The start position puts the lowest widget at y 640, so with bottom_ at -100 the dialog
		// starts at y 740. z keeps the value read before reparenting, or the front-dialog value.
		trans_.localPosition = new Vector3( 0f, 640f - bottom_, pos.z );
		
		// ダイアログをアニメーションさせる
		iTween.MoveTo(this.gameObject, iTween.Hash("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "OnFinised"));
		
		// SEを鳴らす
		SoundManager.PlaySE(this.GetSEName());

        if (hasRibbon)
        {

            DialogManager.Instance.ShowRibbon();
        }
    }

    /// <summary>
    /// 表示アニメーション終了時の処理
    /// </summary>
	public void OnFinised()
	{
        if (onShownDialog_ != null)
        {
            onShownDialog_();
        }

        if (OnShownDialogStatic != null)
        {
            OnShownDialogStatic();
        }
	}

    /// <summary>
    /// ダイアログを隠す（一番下の座標まで移動する）
    /// </summary>
    /// <param name="iSender">呼んでいるオブジェクト</param>
    /// <param name="aData">渡すデータ</param>
    public virtual void Hide(Component iSender, Hashtable aData)
    {
		// The hidden callback runs before destruction, so it still gets a live sender along with
		// its data.
		if( onHiddenCallback_ != null )
			onHiddenCallback_( iSender, aData );

		Vector3	pos		=	trans_.localPosition;
		trans_.localPosition = new Vector3( pos.x, 640f - bottom_, pos.z );

        //アニメーションが終了していなくてもDialogはDestroyしてしまおう
        UnityEngine.Object.Destroy(gameObject);
    }

    public delegate void OnShownDialogDelegate();
	public delegate void OnShownDialogStaticDelegate();

    /// <summary>
    /// 表示優先度
    /// </summary>
    public int Priority
	{
		get { return priority_; }
		set { priority_ = value; }
	}

	private DialogManager.DialogManagerDelegate onHiddenCallback_;	// ダイアログが戻るときのコールバック	
	private OnShownDialogDelegate onShownDialog_;					// ダイアログが戻ってきたときのコールバック
    private GameObject basePanel;
    
    public Vector3 pos = Vector3.zero;

    /// <summary>
    /// 前方に表示するのかどうか
    /// </summary>
    public bool isFront = false;

    /// <summary>
    /// 戻るボタンの動作をするかどうかを管理するフラグ
    /// </summary>
    public bool pressBackFlag = true;

    public void OnPress(bool pressed)
    {

    }

    public void OnClick()
    {
        
    }

    public virtual void PressBack()
    {
        // DialogApiProcessing clears this flag so the back button cannot close it.
        if (pressBackFlag)
        {
            DialogManager.Instance.Hide(this, null);
        }
    }
}
