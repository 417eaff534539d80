/*
 * Keeps this UIPanel clipped to the same region as the nearest ancestor UIDraggablePanel.
 * LateUpdate searches for that panel every frame until one is found, then copies its clipping
 * mode. From then on, each frame it copies the panel's clip range and shifts it by this object's
 * accumulated local offset, so the region lines up in this panel's coordinates.
 */
using UnityEngine;


[RequireComponent (typeof(UIPanel))]
public class SGClipping : MonoBehaviour {
	
	private UIPanel clippingPanel_;
	private UIPanel panel_;
	
	
	void Awake()
	{
		panel_ = this.GetComponent<UIPanel>();
	}
	
	
	void LateUpdate()
	{
		if( clippingPanel_ == null )
		{
			UIDraggablePanel draggablePanel = FindDraggablePanel();
			if( draggablePanel != null )
			{
				clippingPanel_ = draggablePanel.GetComponent<UIPanel>();
				panel_.clipping = clippingPanel_.clipping;
				panel_.clipSoftness = Vector2.one;
			}
		}
		
		if( clippingPanel_ != null )
		{
			Vector2 offset = GetOffset( clippingPanel_.transform );
			Vector4 myRange = clippingPanel_.clipRange;
			myRange.x -= offset.x;
			myRange.y -= offset.y;
			panel_.clipRange = myRange;
        }
    }
	
	
	private Vector2 GetOffset( Transform trans )
	{
		Vector2 offset = Vector2.zero;
		
		// Sums local x and y from this transform upward, stopping before trans. For example, this
		// object at (10,5) under a parent at (0,20) whose parent is trans gives (10,25).
		Transform t = transform;
		do
		{
			offset += new Vector2( t.localPosition.x, t.localPosition.y );
			t = t.parent;
		}
		while( t != null && t != trans );
		
		return offset;
	}
	
	
    private UIDraggablePanel FindDraggablePanel()
    {
		UIDraggablePanel panel = null;
		for( Transform t = transform.parent; t != null; t = t.parent )
		{
			if( (panel = t.GetComponent<UIDraggablePanel>()) != null )
			{
				break;
			}
		}
		return panel;
    }
}
