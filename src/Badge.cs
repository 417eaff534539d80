/*
 * Shows a count badge: Show activates the object for a positive number, SetNumber writes the label
 * capped at MAX and turns the CirclePluse child on when capped, and a count of zero or less hides
 * the badge.
 */
using UnityEngine;

public class Badge : MonoBehaviour {

	GameObject circlePluse;
	UILabel label;
	private bool isShow = false;
	private bool initialized = false;

	static int MAX = 99;

	// Use this for initialization
	void Start () {
		this.initialize();
	}

	private void initialize(){
		if( this.initialized == false ){
			this.initialized = true;
			// Set to true first so the Hide call below passes its guard and actually deactivates
			// the badge.
			isShow = true;
			
			circlePluse = transform.FindChild("CirclePluse").gameObject;
			label = transform.FindChild("Label").gameObject.GetComponent<UILabel>();
			Hide();
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Show(int iNumber){
		this.initialize();
		if( isShow == false && iNumber > 0 ){
			isShow = true;
			gameObject.SetActive(true);
		}
		SetNumber(iNumber);
	}

	public void Hide(){
		if( isShow == true ){
			isShow = false;
			gameObject.SetActive(false);
		}
	}

	public void SetNumber(int iNumber){
		bool	bMax = false;
		if( iNumber > MAX ){
			bMax = true;
			iNumber = MAX;
		}
		label.text = iNumber.ToString();
		circlePluse.SetActive( bMax );
		if( isShow == true && iNumber <= 0 ) Hide();
	}

}
