/*
 * Confirmation that slides in from above, asking whether to return to the title or quit.
 * Initialize finds the lowest widget edge, places the dialog at 640 minus that value and tweens it
 * to y=0. Yes either flags the loader for a title return, clears the server connector and destroys
 * this object, or shows the end blocker and marks the game ended. No and back clear the end dialog
 * manager.
 */
using UnityEngine;

[RequireComponent(typeof(BaseDialog))]
public class DialogEndQuery : MonoBehaviour, Loader.PressBackEventHandler
{
	public UILabel mBaseLabel ;
	public enum TYPE {
		NONE,
		TITLE_BACK,
		END
	};
	public TYPE mType ;
	float bottom_;

	public void Initalize(TYPE type)
	{
		string text = string.Empty;
		// NONE leaves the label empty.
		if( type == TYPE.TITLE_BACK )
			text = "タイトルへ戻りますか？";
		else if( type == TYPE.END ) {
			text = "ゲームを終了しますか？";
		}

		CalcInitialBottom();
		mBaseLabel.text = text;
		mType = type;
		// A lowest edge of -200 starts the dialog at y=840, above its resting place.
		gameObject.transform.localPosition = new Vector3(0,640 - bottom_,gameObject.transform.localPosition.z);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "OnFinised"));
	}


	void OnPressYes()
	{
		if( mType == TYPE.TITLE_BACK )
		{
			Loader.Instance.PleaseClear = true;
			Loader.Instance.backTitle = true;
			ServerConnector.Instance.Clear();

			Transition.Hide(0); //白画面をなくす
			Destroy ( gameObject );
		}
		else if ( mType == TYPE.END )
		{
		    EndDialogManager.Instance.mEndDisabler.SetActive(true);
			Loader.Instance.Clear(false);
			Loader.Instance.GameEnd = true;
		}
	}

	void OnPressNo()
	{
		EndDialogManager.Instance.Clear();
	}

	public void PressBack()
	{
		OnPressNo ();
	}

	private void
	CalcInitialBottom()
	{
		// Treats localScale.y as widget height. Top pivots subtract the full height, bottom pivots
		// use y, and all others subtract half. The minimum over all widgets wins, and with no
		// widgets it is 0.
		UIWidget[] iWidgets = gameObject.GetComponentsInChildren<UIWidget>();
		var iCount = iWidgets.Length;
		bottom_ = iCount>0?float.MaxValue:0.0f;
		for(var i=0;i<iCount;i++)
		{
			var iWidget = iWidgets[i];
			var iPivot = iWidget.pivot;
			Transform iTransform = iWidget.transform;
			float iBottom;
			if(iPivot == UIWidget.Pivot.TopLeft || iPivot == UIWidget.Pivot.Top || iPivot == UIWidget.Pivot.TopRight)
				iBottom = iTransform.localPosition.y - iTransform.localScale.y;
			else if (iPivot == UIWidget.Pivot.BottomLeft || iPivot == UIWidget.Pivot.Bottom || iPivot == UIWidget.Pivot.BottomRight)
				iBottom = iTransform.localPosition.y;
			else
				iBottom = iTransform.localPosition.y - iTransform.localScale.y * 0.5f;
			if(iBottom < bottom_)
				bottom_ = iBottom;
		}
	}

};
