using UnityEngine;

/// <summary>
/// Types a scenario message into its label one character at a time; a colour tag ("[ff0000]",
/// "[-]") is put in whole. A tap while it types shows the whole text. Once the text is complete the
/// message has been read when no collision hole waits for the tap (the "Next" mark shows and the
/// next tap ends the animation); with a hole it counts as read at once and stays on screen until the
/// step is cleared. Reading it tells Scenario.StopScenarioAnimation (the hole and the objects that
/// wait for the message appear).
/// </summary>
public class ScenarioAnimationMessage : ScenarioAnimation
{
	/// <summary>
	/// Seconds per character.
	/// </summary>
	private const float CHAR_TIME = 0.05f;

	private UILabel label_;
	private string message_;
	private UISprite next_;
	private bool isTapToEnd_;
	private float waitTime_;
	private float time_;
	private int length_;
	private bool isCompleted_;

	public void Initialize(UILabel iLabel, string iMessage, UISprite iNext, bool iIsTapToEnd, bool iIsWaitZoom)
	{
		label_ = iLabel;
		message_ = iMessage;
		next_ = iNext;
		isTapToEnd_ = iIsTapToEnd;
		// With a zooming balloon the typing starts once the zoom is over.
		waitTime_ = iIsWaitZoom ? ScenarioAnimationBalloon.ZOOM_TIME : 0f;
		time_ = 0f;
		length_ = 0;
		isCompleted_ = false;
		if (next_ != null)
		{
			next_.gameObject.SetActive(false);
		}
	}

	public override void UpdateAnimation()
	{
		if (!IsStarted || isCompleted_)
		{
			return;
		}
		time_ += Time.deltaTime;
		int count = (int)((time_ - waitTime_) / CHAR_TIME);
		for (int i = 0; i < count && length_ < message_.Length; i++)
		{
			int close = message_.IndexOf(']', length_);
			length_ = (message_[length_] == '[' && close != -1) ? close + 1 : length_ + 1;
		}
		if (count > 0)
		{
			time_ = waitTime_ + (time_ - waitTime_) % CHAR_TIME;
		}
		label_.text = message_.Substring(0, length_);
		if (length_ >= message_.Length)
		{
			complete();
		}
	}

	public override void OnClickStage()
	{
		if (!isCompleted_)
		{
			complete();
		}
		else if (isTapToEnd_)
		{
			Scenario.StopScenarioAnimation(this);
			Scenario.RemoveScenarioAnimation(this);
		}
	}

	private void complete()
	{
		isCompleted_ = true;
		length_ = message_.Length;
		label_.text = message_;
		if (isTapToEnd_)
		{
			if (next_ != null)
			{
				next_.gameObject.SetActive(true);
			}
		}
		else
		{
			// Not removed here: Scenario.Update runs UpdateAnimation over a list whose length it
			// fixed beforehand.
			Scenario.StopScenarioAnimation(this);
		}
	}
}
