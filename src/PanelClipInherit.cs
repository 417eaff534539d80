/*
 * Every frame, copies the clip size of motoPanel onto each panel in toPanels as a soft clip with
 * zero softness. It shifts each clip centre so the child panels line up with motoPanel's clip
 * area, allowing for their own positions and this object's.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelClipInherit : MonoBehaviour
{
	public UIPanel motoPanel;
	public List<UIPanel> toPanels;

	public float offsetX;
	public float offsetY;
	public float offsetW;
	public float offsetH;

	void Start()
	{
	
	}

	void Update()
	{
		if(motoPanel != null) {
			Vector3 p = transform.localPosition;
			for(int i = 0; i < toPanels.Count; i++) {
				UIPanel panel = toPanels[i];
				if(panel != null)
				{
					panel.clipping = UIDrawCall.Clipping.SoftClip;
					panel.clipSoftness = Vector2.zero;

					Vector4 cr = motoPanel.gameObject.GetComponent<UIPanel>().clipRange;

					Vector3 cp = new Vector3(cr.x, cr.y, 0);
					Vector3 nPos = panel.transform.parent.localPosition;
					Vector3 rPos = panel.transform.localPosition;

					Vector3 kiri = new Vector3(rPos.x - nPos.x, rPos.y - nPos.y, rPos.z - nPos.z);
					Vector3 mi = -kiri + cp;

					// HIDARI WARIAI
					{
						// The x value is cr.x minus (panel local x minus parent local x) minus
						// this object's local x. For example, cr.x 0, panel 100, parent 20 and
						// this 10 give -90. y is fixed at 0, and the height gets 800 added on top
						// of offsetH.
						panel.clipRange = new Vector4(mi.x - p.x, 0, cr.z + offsetW, cr.w + offsetH + 800);
					}

				}
			}
		}
	}
}
