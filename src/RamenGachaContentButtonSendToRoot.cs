/*
 * A UI button that, when clicked, hands its configured buttonType to the gacha content root
 * singleton for handling.
 */
using UnityEngine;

public class RamenGachaContentButtonSendToRoot : MonoBehaviour
{
    public enum BUTTON_TYPE
    {
        QUIT = 0, 
		OPEN_NOAH, 
    }
	
    /// <summary>
    /// ボタンのタイプ
    /// </summary>
    public BUTTON_TYPE buttonType;

    void Start()
    {
    }

    void Update()
    {	
    }
	
	private void OnClick()
	{
		RamenGachaContentRoot.instance.buttonClicked( buttonType );
		
	}
	
}
