using UnityEngine;

public class RamenGachaButtonSendToRoot : MonoBehaviour {

	public enum BUTTON_TYPE{
		QUIT,
		OPEN_NOAH,
		TAB_SHUGYOU,
		TAB_GUEST,
		TAB_TEIBAN,
		TAB_SPECIAL
	}

	public BUTTON_TYPE buttonType;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		// Each button forwards only its inspector-set type, and the root decides what to do with
		// it.
		RamenGachaRoot.instance.buttonClicked(buttonType);
	}
}
