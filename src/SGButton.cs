/*
 * Makes a GameObject behave as a pressable button. Start sizes and centers the BoxCollider from
 * the sprite pivot, or from the child widgets' extents, and records the depth of every widget
 * beneath it. It also configures the sibling UIButton, SGButtonScale and UIButtonMessage
 * components. A press raises those depths and starts a hold timer, and release undoes both.
 * Buttons with a non-empty groupID share a static list, so selecting one deselects the others with
 * the same ID. A long press that barely moved sends the onHold message to target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region EditorButtonScale
[RequireComponent(typeof(BoxCollider))]
#endregion
[RequireComponent( typeof(SGButtonScale)) ]
[RequireComponent( typeof(UIButtonMessage)) ]
[RequireComponent( typeof(UIButton)) ]
public class SGButton : MonoBehaviour {
	
	/// <summary>
	/// On group button initialized.
	/// </summary>
	public delegate	void	OnInitialized(SGButton iButton);
	/// <summary>
	/// On press button.
	/// </summary>
	public	delegate	void	OnPressed();
	
	
	//Add Depth の値
	private const int ADD_DEPTH = 100;
	/// <summary>
	/// Receives the click message through UIButtonMessage and the onHold message through Send; when
	/// null, Send uses this object instead.
	/// </summary>
	public		GameObject		target;
	public		string			functionName;
	/// <summary>
	/// Message sent after a long press. When both this and functionName are set, a hold clears
	/// UIButtonMessage.functionName so the following release does not also click; the next press
	/// restores it.
	/// </summary>
	public		string			onHold;
	/// <summary>
	/// Seconds Hold waits before checking whether the press counts as long.
	/// </summary>
	private		float			duration = 0.6f;
	public		Badge			badge;
	public		bool			isAnchord;
	public		bool			isDraggable = true;
	/// <summary>
	/// A non-empty value registers the button in groups_; buttons sharing a value are mutually
	/// exclusive when selected.
	/// </summary>
	public		string			groupID;
	public		bool			neededSE	= true;
	/// <summary>
	/// On initialized group button.
	/// </summary>
	public		OnInitialized	onInitialized;
	/// <summary>
	/// On press button.
	/// </summary>
	public static	OnPressed		onPressed;
	
	//////////////////////////////
	// static
	//////////////////////////////
	private static List<SGButton>	groups_		= new List<SGButton>();
	
	//////////////////////////////
	// property
	//////////////////////////////
	
	private bool					isOver_;
	private bool					isSelected_;
	
	/// <summary>
	/// Cached direct children named Normal and Selected; the Selected child is shown or hidden only
	/// when both exist.
	/// </summary>
	private GameObject				normal_;
	private GameObject				selected_;
	
	private SGButtonScale			btnScale_;
	/// <summary>
	/// Original depth of every UIWidget on this object and its descendants, captured once in Start.
	/// Pressing adds ADD_DEPTH to each, and releasing writes the stored value back.
	/// </summary>
	private Dictionary<UIWidget, int>	depths_ = null;
	
	/// <summary>
	/// Touch positions at the start and end of the hold wait; they keep their previous values when
	/// no touch is active.
	/// </summary>
	private Vector2					basePos;
	private Vector2					endPos;
	
	public delegate void OnHoldDelegate();
	/// <summary>
	/// Static, so it fires after a long press on any SGButton.
	/// </summary>
	public static OnHoldDelegate OnHoldHandler { get; set; }
	
	
	
	#region call back method
	void Start() {
		// set pivot collider
		
		UISprite	uiSprite		= gameObject.GetComponent<UISprite>();
		BoxCollider				cBox			= gameObject.GetComponent<BoxCollider>();
		UIButton				uiButton		= gameObject.GetComponent<UIButton>();
		UIButtonScale			btnScl			= gameObject.GetComponent<UIButtonScale>();
		
		// Removes any UIButtonScale, leaving press scaling to SGButtonScale.
		if(btnScl != null)
		{
			Destroy(btnScl);
		}
		
		btnScale_	= gameObject.GetComponent<SGButtonScale>();
		if(btnScale_ == null)
		{
			btnScale_		= gameObject.AddComponent<SGButtonScale>();
		}
		
		UIButtonMessage	buttonMsg		= gameObject.GetComponent<UIButtonMessage>();
		
		var colScale=1f;
		if(uiSprite != null)
		{
			// Offsets are half a local unit away from the pivot side, e.g. TopLeft moves the
			// center +0.5 in x and -0.5 in y, Center leaves it at zero.
			switch(uiSprite.pivot)
			{
			case UIWidget.Pivot.TopLeft		: cBox.center = new Vector3(+0.5f, -0.5f, 0f);	break;
			case UIWidget.Pivot.Top			: cBox.center = new Vector3( 0f,   -0.5f, 0f); 	break;
			case UIWidget.Pivot.TopRight	: cBox.center = new Vector3(-0.5f, -0.5f, 0f); 	break;

			case UIWidget.Pivot.Left		: cBox.center = new Vector3(+0.5f, 0f, 0f);		break;
			case UIWidget.Pivot.Center		: cBox.center = Vector3.zero; 					break;
			case UIWidget.Pivot.Right		: cBox.center = new Vector3(-0.5f, 0f, 0f); 	break;

			case UIWidget.Pivot.BottomLeft	: cBox.center = new Vector3(+0.5f, +0.5f, 0f);	break;
			case UIWidget.Pivot.Bottom		: cBox.center = new Vector3(0f,	   +0.5f, 0f);	break;
			case UIWidget.Pivot.BottomRight	: cBox.center = new Vector3(-0.5f, +0.5f, 0f);	break;
			}
			
			// colScale is 1 here, so the collider size is unchanged.
			SetColScale(colScale);
			
			// Added only on the sprite path and only when missing.
			if(isDraggable && gameObject.GetComponent<UIDragPanelContents>() == null)
			{
				gameObject.AddComponent<UIDragPanelContents>();
			}
		}else
		{	// widgetが存在しない場合、子要素から計算する
			Transform		myTrans			= transform;
			int				childCount		= myTrans.childCount;
			if(0 == childCount)
			{
				cBox.size	= Vector3.one;
				cBox.center	= Vector3.zero;
			}else
			{
				// Bounding box of the direct children that carry a UIWidget, taking each child's
				// localScale as its size around its localPosition. For example, a child at (10,0)
				// with scale (40,20) spans x -10..30 and y -10..10. If no child has a widget,
				// complete stays false and the collider is left as it was.
				bool		complete		= false;
				float		left			= float.MaxValue;
				float		bottom			= float.MaxValue;
				float		right			= float.MinValue;
				float		top				= float.MinValue;
				
				for(int i=0; i<childCount; ++i)
				{
					UIWidget	widget			= myTrans.GetChild( i ).gameObject.GetComponent<UIWidget>();
					if(widget == null)	continue;
					
					Vector3		pos				= widget.transform.localPosition;
					Vector3		scl				= widget.transform.localScale;
					
					var val=pos.x - scl.x / 2;
					if(val < left)		left		= val;
					
					val				= pos.x + scl.x / 2;
					if(val > right)		right		= val;

					val				= pos.y - scl.y / 2;
					if(val < bottom)	bottom		= val;
					
					val				= pos.y + scl.y / 2;
					if(val > top)		top			= val;
					
					complete = true;
				}
				
				if(complete)
				{
					cBox.size				= new Vector3((right - left) * colScale, (top - bottom) * colScale, 0f);
					cBox.center				= new Vector3((left + right) / 2, (bottom + top) / 2, cBox.transform.localPosition.z);
				}
			}
		}
		
		// Snapshot taken after layout, before any press can raise depths.
		depths_ = SetDepth(transform, new Dictionary<UIWidget, int>());
		
		
		uiButton.tweenTarget			= gameObject;
		// Hover and pressed use the default color with duration 0, so only the disabled color
		// differs visibly.
		uiButton.hover					= NewDefColor();
		uiButton.pressed				= NewDefColor();
		uiButton.disabledColor			= NewDisableColor();
		uiButton.duration				= 0;
		uiButton.SetColor(NewDefColor());
		
		// Hover scale 1 means only pressing enlarges the button, by 20% over 0.15 s.
		btnScale_.hover					= new Vector3(1f, 1f, 1f);
		btnScale_.pressed				= new Vector3(1.2f, 1.2f, 1.2f);
		btnScale_.duration				= 0.15f;
		
		buttonMsg.trigger				= UIButtonMessage.Trigger.OnClick;
		buttonMsg.target				= target;
		buttonMsg.functionName			= functionName;
		
		
		if(isAnchord)
		{//アンカー指定
			// rt is the screen aspect times 1280/720. For example, a 1280x720 screen gives
			// 1280*1280/(720*720) ≈ 3.16, which multiplies the world x position.
			float			rt			= (float)(Screen.width * 1280) / (Screen.height * 720);
			Vector3			pos			= transform.position;
			transform.position			= new Vector3(pos.x * rt, pos.y, pos.z);
		}
		
		SetButtonState();
		// Registers a groupID set in the inspector; this must follow SetButtonState so that
		// selection can toggle the cached children.
		SetGroupID(groupID);
		
		// Runs last, after the collider, depths, components and group membership are set up.
		if(onInitialized != null)
		{
			onInitialized(this);
		}
	}
	
	/// <summary>
	/// Multiplies the current collider x and y and keeps z. Repeated calls compound, e.g. 1.5 twice
	/// gives 2.25 times the size.
	/// </summary>
	public void SetColScale(float iScale)
	{
		BoxCollider			cBox			= gameObject.GetComponent<BoxCollider>();
		Vector3 orgSize=cBox.size;
		cBox.size				= new Vector3(orgSize.x * iScale, orgSize.y * iScale, orgSize.z);
	}
	
	
	/// <summary>
	/// Depth-first walk that adds each widget's current depth to the dictionary passed in, then
	/// returns that same dictionary.
	/// </summary>
	Dictionary<UIWidget, int> SetDepth(Transform trans, Dictionary<UIWidget, int> depths)
	{
		UIWidget widget = trans.GetComponent<UIWidget>();
		if(widget != null)
		{
			depths.Add(widget, widget.depth);
		}
		
		for(int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			SetDepth(trans.GetChild(i), depths);
		}
		
		return depths;
	}
	
	/// <summary>
	/// An empty ID removes the button from the static groups_ list, so group members no longer
	/// reach it.
	/// </summary>
	void OnDestroy()
	{
		// remove from group
		SetGroupID(string.Empty);
	}
	#endregion
	
	#region method
	/// <summary>
	/// Hides Selected only when Normal also exists, so a button with only a Selected child keeps it
	/// visible.
	/// </summary>
	void SetButtonState()
	{
		// normalとselectedの適用
		Transform			trans		= transform.Find("Normal");
		if(trans != null)
		{
			normal_					= trans.gameObject;
		}
		
		trans		= transform.Find("Selected");
		if(trans != null)
		{
			selected_					= trans.gameObject;
			
			if(normal_!=null && selected_!=null)
			{
				selected_.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The Contains checks keep groups_ free of duplicates, and a null or empty ID removes the
	/// button.
	/// </summary>
	public void	SetGroupID(string gid)
	{
		groupID		= gid;
		if(string.IsNullOrEmpty(groupID))
		{// remove
			if(groups_.Contains(this))	groups_.Remove(this);
			
		}else
		{// add
			if(!groups_.Contains(this))	groups_.Add(this);
		}
	}
	
    /// <summary>
    /// The collider's enabled flag is the button's state, so a button without a collider reads as
    /// disabled and ignores writes. Colors update only when the flag actually changes.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            Collider col = collider;
            return col && col.enabled;
        }
        set
        {
            Collider col = collider;
            if (!col) return;

            if (col.enabled != value)
            {
                col.enabled = value;
                ColoringUtil.UpdateColor(gameObject, value);
            }
        }
    }
	
	/// <summary>
	/// create new default color.
	/// </summary>
	public virtual Color	NewDefColor()
	{
		return ColoringUtil.NewDefColor();
	}
	
	/// <summary>
	/// create new disable color.
	/// </summary>
	public virtual Color	NewDisableColor()
	{
		return ColoringUtil.NewDisableColor();
	}
	
	#endregion
	
	#region uibutton call back
	/// <summary>
	/// ボタンが経由されているか
	/// </summary>
	/// <param name="isOver">If set to <c>true</c> is over.</param>
	public void OnHover(bool isOver)
	{
		isOver_ = isOver;
	}
	
	/// <summary>
	/// ボタンが押されているか
	/// </summary>
	/// <param name="pressed">If set to <c>true</c> pressed.</param>
	public void OnPress(bool pressed)
	{
		// Checks the MonoBehaviour enabled flag, not isEnabled.
		if(!enabled)	return;
		if(pressed && neededSE) SoundManager.PlaySE("se1");
		
		if(pressed)
		{
			// Started by name so StopCoroutine on release can cancel it before duration elapses;
			// this is what separates a tap from a long press.
			StartCoroutine("Hold");
			if(btnScale_.enabled)
			{
				// Applies only while SGButtonScale is enabled, lifting the pressed button's
				// widgets ADD_DEPTH above their stored depths.
				foreach (var w in depths_.Keys)
				{
					if (w != null && depths_.ContainsKey (w))
						w.depth = depths_[w] + ADD_DEPTH;
				}
			}
		}else
		{
			StopCoroutine("Hold");
			if(btnScale_.enabled)
			{
				foreach (var w in depths_.Keys)
				{
					if (w != null && depths_.ContainsKey (w))
						w.depth = depths_[w];
				}
			}
		}
		
		// Restores the click message name that an earlier long press may have cleared in Hold.
		if(pressed && !string.IsNullOrEmpty(functionName))
		{
			UIButtonMessage		btn		= gameObject.GetComponent<UIButtonMessage>();
			if(btn != null)
			{
				btn.functionName		= functionName;
			}
		}
		// Static callback; it fires on both press and release of every button.
		if (onPressed != null)
		{
			onPressed();
		}
	}
	
    /// <summary>
    /// ボタンが選択されているか
    /// </summary>
    /// <param name="btn">Btn.</param>
	public void OnSelected(SGButton btn)
	{
		// Called by a newly selected group member on each other member that has the same groupID.
		if(btn == this)
			return;
		
		selected		= false;
	}
	
    /// <summary>
    /// 選択ボタンか
    /// </summary>
    /// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
    public bool selected
    {
        get
        {
            return !string.IsNullOrEmpty(groupID) && isSelected_;
        }
        set
        {
            // Ignored without a groupID or when the value is unchanged. Only a change to true
            // notifies the group, so deselecting never recurses and can leave the group with
            // nothing selected.
            if(!string.IsNullOrEmpty(groupID) && isSelected_ != value)
            {
                isSelected_			= value;
                if(isSelected_ == true)
				{
					foreach(SGButton btn in groups_)
					{
                        if (btn != this)
                        {
                            if (btn.groupID == groupID)
						    {
							    btn.OnSelected(this);
						    }
                        }
					}
				}
				
                // update UI
                if(normal_ != null && selected_ != null)
                {
                    selected_.SetActive(isSelected_);
                }
            }
		}
	}
	#endregion
	
	#region some method
    /// <summary>
    /// ボタンが長押しされたか
    /// </summary>
	private	IEnumerator Hold()
	{
		if(Input.touchCount > 0)
		{
			basePos = Input.GetTouch(0).position;
		}
		
		yield return new WaitForSeconds(duration);
		
		if(Input.touchCount > 0)
		{
			endPos = Input.GetTouch(0).position;
		}
		// Movement is measured as |(x0+y0)-(x1+y1)|. For example, (100,200) to (103,201) gives 4,
		// which is under the threshold of 5.
		float distance = basePos.x + basePos.y - (endPos.x + endPos.y);
		if(distance < 0)
			distance *= -1;
		
		// Clearing the name stops the release after a hold from also sending the click message.
		if(!string.IsNullOrEmpty(functionName) && !string.IsNullOrEmpty(onHold))
		{
			UIButtonMessage		btnMessage		= gameObject.GetComponent<UIButtonMessage>();
			if(btnMessage != null)
			{
				btnMessage.functionName			= null;
			}
		}
		
		if(distance < 5)
		{
			// During the tutorial only the onHold message is skipped; OnHoldHandler still fires.
			if (!V2Tutorial.IsTutorial)
				Send(target, onHold);

			if (OnHoldHandler != null)
			{
				OnHoldHandler();
			}
		}
	}
	
	/// <summary>
	/// Loads path onto the named direct child and returns early if there is none. On a successful
	/// load that yields a GameObject, the callback sets its UITexture depth, refreshes the button
	/// colors and caches Normal and Selected again.
	/// </summary>
	private void LoadImage(string path, string targetName, int depth = 0)
	{
		SGButton	self = this;
		Transform	trans		= transform.FindChild(targetName);
		GameObject	go = null;
		if (trans != null)
		{
			go = trans.gameObject;
		}
		
		if(go == null)	return;
		
		TextureLoader.LoadTexture(
			go,
			path,
			delegate(bool success, Object obj)
			{
				GameObject	obj_GameObject = obj as GameObject;
				if(success && obj_GameObject != null)
				{
					UITexture			uiTexture		= obj_GameObject.GetComponent<UITexture>();
					if(uiTexture != null)
					{
						uiTexture.depth		= depth;
					}
					
					ColoringUtil.UpdateSGButtonColor(self);
					
					SetButtonState();
				}
				return ;
			},
			1
		);
	}
	
	public void LoadNormalImage(string path)
	{
		// Normal gets depth 2 and Selected depth 1.
		LoadImage(path, "Normal", 2);
	}
	
	public void LoadSelectedlImage(string path)
	{
		LoadImage(path, "Selected", 1);
	}
	
	/// <summary>
	/// Returns false without sending when msg is empty. DontRequireReceiver means a missing handler
	/// is not an error.
	/// </summary>
	bool	Send(GameObject go, string msg)
	{
		if (string.IsNullOrEmpty(msg))	return false;
		
		if (go == null) go = gameObject;
		go.SendMessage(msg, gameObject, SendMessageOptions.DontRequireReceiver);
		
		return true;
	}
	#endregion
}
