/*
 * Forwards a click on this button to its owning dialog, tagged with the button's assigned type, so
 * one dialog can tell its buttons apart.
 */
using UnityEngine;


public class GlobalDialogButton : MonoBehaviour {

	public GlobalDialogBase dialog;

	public ButtonType buttonType;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Clicks are ignored while no dialog is assigned.
    /// </summary>
    void OnClick() {
        if (dialog != null) {
            dialog.DialogButtonClicked(buttonType);
        }
    }

	public enum ButtonType {
		CLOSE,
		BUY_GOLD,
		BUY_COIN,

		INPUT_BUYCOUNT,
		MAX_BUYCOUNT,

		SKIP_ANIMATION,
		NEXT_GET_ITEM,
		GET_FIRST_OMAKE,
		NEXT_OMAKE_ITEM,
		ONE_MORE_GACHA,

        SENDPRESENT_FRIEND,
        SENDPRESENT_DAREKANI,
        INPUT_SEND_AMOUNT,

        CONFIRM_QUIT,

        SELL,
        ALL_SELL
	};
}
