using UnityEngine;

/// <summary>
/// Forwards its click to the root of the editor in use, with this button's type.
/// </summary>
public class RamenEditorButtonSendToRoot : MonoBehaviour
{
	public enum BUTTON_TYPE {
		QUIT,			// やめる
		DECIDE,			// 決定(販売・おもてなし・出前)
		OMAKASE,		// おまかせ
		TAB_SOUP,		// スープ一覧
		TAB_NOODLE,		// 麺一覧
		TAB_TOPPING,	// トッピング一覧
		COUNT_UP,		// 作る杯数を増やす
		COUNT_DOWN,		// 作る杯数を減らす
	};
	public BUTTON_TYPE buttonType;

	void OnClick()
	{
		switch (RamenEditorParam.usage) {
		case RamenEditorParam.USAGE.SAKUSEI:
			RamenEditorRoot.instance.buttonClicked(buttonType);
			break;
		case RamenEditorParam.USAGE.MOTENASHI:
			RamenEditorMotenashiRoot.instance.buttonClicked(buttonType);
			break;
		case RamenEditorParam.USAGE.DEMAE:
			RamenEditorDemaeRoot.instance.buttonClicked(buttonType);
			break;
		case RamenEditorParam.USAGE.TOWERNORMAL:
			RamenEditorTowerNormalRoot.instance.buttonClicked(buttonType);
			break;
		case RamenEditorParam.USAGE.TOWERBOSS:
			RamenEditorTowerBossRoot.instance.buttonClicked(buttonType);
			break;
		}
	}
}
