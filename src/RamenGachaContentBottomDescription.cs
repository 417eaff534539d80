/*
 * Sizes a description block to its text: dispText measures the label, then stretches the backing
 * sprite, a drag panel and a bottom marker to that height and records it in panelHeight for the
 * caller.
 */
using UnityEngine;

public class RamenGachaContentBottomDescription : MonoBehaviour
{
	public UILabel textLabel;
	public UISprite textBaseSprite;
	
	public GameObject panelDrugObject;
	
	public GameObject bottomTarget;
	
	public float panelHeight;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	public void dispText(string txt){
		textLabel.text = txt.Replace("\\n","\n");
		float scale;
		Bounds orgSize = NGUIMath.CalculateRelativeWidgetBounds(textLabel.transform);
		// Evaluates as (lineWidth / extents.x) * extents.y; with 660, 330 and 100 the height is
		// 200, so the sprite becomes 240 high.
		scale = textLabel.lineWidth / orgSize.extents.x*orgSize.extents.y;
		
		textBaseSprite.transform.localScale = new Vector3(701.0f,scale + 40.0f,1.0f);
		
		panelDrugObject.transform.localPosition = new Vector3(355.0f,-(scale + 40.0f)/2.0f - 150.0f,-5.0f);
		panelDrugObject.transform.localScale = new Vector3(710.0f,scale + 40.0f + 300.0f,1.0f);
		
		bottomTarget.transform.localPosition = new Vector3(355.0f,-(scale + 40.0f) - 150.0f ,-5.0f);
		panelHeight = scale + 40.0f;
		
	}
}
