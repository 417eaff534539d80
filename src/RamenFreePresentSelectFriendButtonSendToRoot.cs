using UnityEngine;

public class RamenFreePresentSelectFriendButtonSendToRoot : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        QUIT,
        SELECT_ALL_FRIEND,
        SEND,
    }
    public BUTTON_TYPE buttonType;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnPress(bool b)
    {
        // Fires when the press is released, not when it begins.
        if (b==false)
        {
            RamenFreePresentSelectFriendRoot.instance.buttonClicked(buttonType);
        }
    }
}
