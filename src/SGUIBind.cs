/*
 * Keeps a widget's, or a clipped panel's, horizontal edges at fixed gaps from the edges of a
 * container widget, or of the screen when there is no container. Start records the gap on each
 * bound side and the container width, then calls Bind. Bind recomputes the edges, scaling a gap by
 * the container's width change when keepRatio includes that side, and writes back a rounded x
 * position and width. With only one side bound, the current width is kept and the other edge
 * follows.
 */
using UnityEngine;

public class SGUIBind : MonoBehaviour {
	/// <summary>
	/// Used as bit flags: 3 binds both edges and 0 disables the component.
	/// </summary>
	public	enum	Side{
		Left	= 1,
		Right	= 2
	}
	
	public	Side		side;
	public	Side		keepRatio;
	public	UIWidget	widgetContainer;
	
	private	Transform	transform_;
	/// <summary>
	/// Distances from the container's left and right edges to this object's edges, measured once in
	/// Start.
	/// </summary>
	private	float		left_;
	private	float		right_;
	/// <summary>
	/// Container width at Start; Bind divides the current width by it.
	/// </summary>
	private	float		baseWidth_;
	
	private	UIWidget	widget_;
	private	UIPanel		panel_;
	
	void	Awake()
	{
		transform_		= transform;
	}
	
	void Start()
	{
		if(side == 0)		return;
		
		float		left;
		float		right;
		
		if(widgetContainer != null)
		{
			Transform		trans			= widgetContainer.transform;
			Vector3 pos = trans.localPosition;
			Vector3 scale = trans.localScale;
			// The container's localScale.x is taken as its width, centered on its localPosition.
			left			= pos.x - scale.x * 0.5f;
			right			= pos.x + scale.x * 0.5f;

		}else
		{
			left			= -Screen.width  * 0.5f;
			right			= +Screen.width  * 0.5f;
		}
		
		widget_				= gameObject.GetComponent<UIWidget>();
		panel_				= gameObject.GetComponent<UIPanel>();
		
		if(widget_ != null)
		{
			if((side & Side.Left) != 0)
			{
				// For example, an object at x=-300 with scale 200 on a 1280-wide screen has its
				// left edge at -400, a gap of 240 from -640.
				left_		= transform_.localPosition.x - transform_.localScale.x * 0.5f - left;
			}
			if((side & Side.Right) != 0)
			{
				right_		= right - (transform_.localPosition.x + transform_.localScale.x * 0.5f);
			}
		}else if(panel_ != null)
		{
			// clipRange.x is the clip center and z its width; panels without clipping record no
			// gaps.
			if(panel_.clipping != UIDrawCall.Clipping.None)
			{
				Vector4	clipRange		= panel_.clipRange;
				if((side & Side.Left) != 0)
				{
					left_		= clipRange.x - clipRange.z * 0.5f  - left;
				}
				if((side & Side.Right) != 0)
				{
					right_		= right - (clipRange.x + clipRange.z * 0.5f);
				}
			}
		}
		
		baseWidth_			= right - left;
		
		Bind();
	}
	
	
	void Update()
	{
	}
	
	/// <summary>
	/// スケーリングの調整
	/// </summary>
	void	Bind()
	{
		if(side == 0)		return;
		
		float		left;
		float		right;
		
		if(widgetContainer != null)
		{
			Transform		trans			= widgetContainer.transform;
			Vector3 pos = trans.localPosition;
			Vector3 scale = trans.localScale;
			left			= pos.x - scale.x * 0.5f;
			right			= pos.x + scale.x * 0.5f;
			
		}else
		{
			left			= -Screen.width  * 0.5f;
			right			= +Screen.width  * 0.5f;
		}
		
		// For example, a container grown from 1280 to 1600 gives 1.25, so a 240 gap with keepRatio
		// set on that side becomes 300.
		float		scaleProc		= (right - left) / baseWidth_;
		
		float		screen_left		= 0f;
		float		screen_right	= 0f;
		
		// A panel without a widget measures its width by clip width, anything else by
		// localScale.x.
		float		cur_width		= (widget_ == null && panel_ != null) ? panel_.clipRange.z : transform_.localScale.x;
		
		if(((side & Side.Left) != 0) && ((side & Side.Right) != 0))
		{
			screen_left			= left  + left_							* ((keepRatio & Side.Left)   == 0 ? 1f : scaleProc);
			screen_right		= right - right_						* ((keepRatio & Side.Right)  == 0 ? 1f : scaleProc);
		}else if((side & Side.Left) != 0)
		{
			screen_left			= left  + left_							* ((keepRatio & Side.Left)   == 0 ? 1f : scaleProc);
			screen_right		= screen_left + cur_width;
		}else if((side & Side.Right) != 0)
		{
			screen_right		= right - right_						* ((keepRatio & Side.Right)  == 0 ? 1f : scaleProc);
			screen_left			= screen_right - cur_width;
		}

		// Values are rounded to whole units.
		float		pos_x			= Mathf.Round((screen_left + screen_right) / 2);
		float		scale_x			= Mathf.Round(screen_right - screen_left);

		
		if(widget_ != null)
		{
			// Writes only on change, so the transform is not touched when nothing moved.
			if(transform_.localScale.x != scale_x)
			{
				transform_.localScale	= new Vector3(scale_x, transform_.localScale.y, transform_.localScale.z);
			}
			
			if(transform_.localPosition.x != pos_x)
			{
				transform_.localPosition	= new Vector3(pos_x, transform_.localPosition.y, transform_.localPosition.z);
			}
		}else if(panel_ != null)
		{
			if(panel_.clipping != UIDrawCall.Clipping.None)
			{
				Vector4	clipRange		= panel_.clipRange;
				
				if(clipRange.x != pos_x || clipRange.z != scale_x)
				{
					panel_.clipRange		= new Vector4(pos_x, clipRange.y, scale_x, clipRange.w);
				}
			}
		}
	}
}
