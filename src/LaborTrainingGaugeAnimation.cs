using UnityEngine;

/// <summary>
/// Sits on the experience gauge of DialogLaborTrainingSuccess and receives the iTween oncomplete
/// messages of the gauge sweeps: a full sweep is a level up, the last sweep ends the animation.
/// </summary>
public class LaborTrainingGaugeAnimation : MonoBehaviour
{
	private GameObject mDialog;

	public void Initilalize(GameObject dialog)
	{
		mDialog = dialog;
	}

	private void OnLevelUp()
	{
		mDialog.GetComponent<DialogLaborTrainingSuccess>().LevelUp();
	}

	private void OnFinised()
	{
		mDialog.GetComponent<DialogLaborTrainingSuccess>().AnimationEnd();
	}
}
