/*
 * Each LateUpdate, while Target is set, places the label at local (0, 6) with its z 0.1 less than
 * the target's local z.
 */
using UnityEngine;

public class OrderPopup : MonoBehaviour {
	public UILabel label;

	private Transform target_ = null;
	private Transform labelTrans_;

	public Transform Target {
		get { return target_; }
		set { target_ = value; }
	}

	void Start ()
	{
		labelTrans_ = label.transform;
	}

	void LateUpdate ()
	{
		if (target_ != null) {
			labelTrans_.localPosition = new Vector3(0.0f, 6.0f, target_.localPosition.z - 0.1f);
		}
	}
}
