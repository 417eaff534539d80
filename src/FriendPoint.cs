using UnityEngine;

public class FriendPoint : MonoBehaviour {

	public ActionType actionType;
	public UILabel remainderLabel;
	public UILabel maxLabel;

	private int remainderPoint;
	private int maxPoint;

	public void UpdateContents(){
		ServerStatus status = StatusAccessor.Status.ServerStatus;
		int friendCount = StatusAccessor.Status.MyStatus.FriendList.GetTrueFriendCount();
		
		// Integer arithmetic truncates before FloorToInt: for example, 5 friends, point_mul 3,
		// point_div 2 and point_ini 10 give 15/2 = 7, plus 10 = 17.
		maxPoint = Mathf.FloorToInt(friendCount * status.GetInt ("point_mul", 0) / status.GetInt ("point_div", 0))+ status.GetInt ("point_ini", 0);
		
		if (actionType == FriendPoint.ActionType.Help) {
			remainderPoint = StatusAccessor.Status.MyStatus.HelpPoint;
		} else if (actionType == FriendPoint.ActionType.Eat) {
			remainderPoint = StatusAccessor.Status.MyStatus.EatingPoint;
		}
		
		remainderLabel.text = remainderPoint.ToString ();
		maxLabel.text = maxPoint.ToString ();
	}

	public enum ActionType{
		Help,
		Eat
	}

	/// <summary>
	/// Reads the value cached by the last UpdateContents call; before any call it is still 0, so
	/// this returns false.
	/// </summary>
	public bool IsEnable{
		get{
			return remainderPoint > 0;
		}
	}
}
