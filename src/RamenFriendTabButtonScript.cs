/// <summary>
/// Plays a sound and passes ButtonIndex to tabs.TabClicked when the tab button is pressed down.
/// </summary>
public class RamenFriendTabButtonScript : UnityEngine.MonoBehaviour
{
	public int ButtonIndex;
	public RamenFriendTabScript tabs;
	void Start()
	{
	}

	void Update()
	{
	}

	private void OnPress(bool b)
	{
		if (b)
		{
			SoundManager.PlaySE("se28");
			tabs.TabClicked(ButtonIndex);
		}
	}
}
