using UnityEngine;

public class RamenFreePresentButtonSendToRoot : MonoBehaviour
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

    /// <summary>
    /// Only QUIT is handled by the root; the other values do nothing there.
    /// </summary>
    void OnClick()
    {
        RamenFreePresentRoot.instance.buttonClicked(buttonType);
    }
}
