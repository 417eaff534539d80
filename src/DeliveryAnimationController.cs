/*
 * Plays the two door clips on the attached Animation and passes named callbacks on to
 * DeliveryStage.Instance, a sound effect and voice lines.
 */
using UnityEngine;

public class DeliveryAnimationController : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
	}

	public void Show()
	{
		if (base.gameObject != null) {
			base.gameObject.GetComponent<Animation>().Play("DoorAnimation");
		}
	}
	
	public void StopAndHide()
	{
		if (base.gameObject != null) {
			base.gameObject.GetComponent<Animation>().Play("DoorHide");
		}
	}
	
	/// <summary>
	/// Plays sound effect se46 and the DELIVERY_START voice together.
	/// </summary>
	public void OnOpenDoor()
	{
		SoundManager.PlaySE("se46");
		
		Loader.Instance.voiceLoader.Play("DELIVERY_START");
	}

	public void OnOpenedDoor()
	{
		DeliveryStage.Instance.OnOpenedDoor();
	}

	public void OnFinish()
	{
		DeliveryStage.Instance.OnFinishDeliveryAnimation();
	}
	
	public void OnShownResultAnimation()
	{
		DeliveryStage.Instance.OnShownResultAnimation();
	}
	
	public void OnFinishJackpotAnimation()
	{
		DeliveryStage.Instance.OnFinishJackpotAnimation();
	}

	public void OnItadakimasu()
	{
		Loader.Instance.voiceLoader.Play("DELIVERY_ITADAKIMASU");
	}
}
