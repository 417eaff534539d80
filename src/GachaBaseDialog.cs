/*
 * Routes the back key on gacha dialogs to the same button handlers that the on-screen buttons use.
 * The onBackButton mode picks which button type is sent. It also picks which component on the same
 * GameObject supplies the messageReceiver: the completion component, the animation component or
 * the bonus completion component.
 */
using UnityEngine;

public class GachaBaseDialog : BaseDialog
{
    public ON_BACK_BUTTON onBackButton = ON_BACK_BUTTON.NORMAL;
    
    /// <summary>
    /// Most values name the gacha stage whose button the back key imitates. NORMAL sends CLOSE
    /// through the completion component, and NONE makes the back key do nothing.
    /// </summary>
    public enum ON_BACK_BUTTON {
        NORMAL,
        GACHA_ANIME_NEXT,
        GACHA_RESULT_NEXT,
        GACHA_RESULT_FIRST_OMAKE,
        GACHA_RESULT_NEXT_OMAKE,
        GACHA_RESULT_CLOSE,
        GACHA_RESULT_CLOSE_OMAKE,
        NONE,
    }

    public override void PressBack()
    {
        // While the completion or animation component has no receiver yet, the back key is
        // ignored, so the switch below is not reached with either of those receivers null.
        if (gameObject.GetComponent<GlobalDialogGachaComplete>() && gameObject.GetComponent<GlobalDialogGachaComplete>().messageReceiver == null)
        {
            // do Nothing
            return;
        }
        else if (gameObject.GetComponent<GlobalDialogGachaAnime>() && gameObject.GetComponent<GlobalDialogGachaAnime>().messageReceiver == null)
        {
            // do Nothing
            return;
        }
        
        switch(onBackButton)
        {
        case ON_BACK_BUTTON.NONE:
            break;

        case ON_BACK_BUTTON.NORMAL:
            gameObject.GetComponent<GlobalDialogGachaComplete>().messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.CLOSE);
            break;

        case ON_BACK_BUTTON.GACHA_ANIME_NEXT:
            gameObject.GetComponent<GlobalDialogGachaAnime>().messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.SKIP_ANIMATION);
            break;
            
        case ON_BACK_BUTTON.GACHA_RESULT_NEXT:
            gameObject.GetComponent<GlobalDialogGachaComplete>().messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.NEXT_GET_ITEM);
            break;

        case ON_BACK_BUTTON.GACHA_RESULT_FIRST_OMAKE:
            gameObject.GetComponent<GlobalDialogGachaComplete>().messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.GET_FIRST_OMAKE);
            break;

        case ON_BACK_BUTTON.GACHA_RESULT_NEXT_OMAKE:
            // The bonus variants read the receiver from the bonus completion component instead of
            // the plain completion component.
            gameObject.GetComponent<GlobalDialogOmakeGachaComplete>().messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.NEXT_OMAKE_ITEM);
            break;

        case ON_BACK_BUTTON.GACHA_RESULT_CLOSE:
            gameObject.GetComponent<GlobalDialogGachaComplete>().messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.CLOSE);
            break;

        case ON_BACK_BUTTON.GACHA_RESULT_CLOSE_OMAKE:
            gameObject.GetComponent<GlobalDialogOmakeGachaComplete>().messageReceiver.GlobalDialogButtonClicked(gameObject, GlobalDialogButton.ButtonType.CLOSE);
            break;
        }
    }

}
