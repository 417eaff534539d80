/*
 * UpdateLabel shows the current mission title. During the tutorial it uses the tutorial mission,
 * otherwise Mission's ticker mission. The ticker is visible only when there is a mission and the
 * loader's current scene is its Main object. It runs on Start and on every enable.
 */
using UnityEngine;

public class MissionTicker : MonoBehaviour {
	public UILabel 		label;
	public GameObject	beginner;

	void Start () {
		label.text = string.Empty;
	
		UpdateLabel ();
	}
	
	void OnEnable ()
	{
		UpdateLabel ();
	}
	
	public void UpdateLabel () 
	{
		ItemClientMission mission = V2Tutorial.IsTutorial ? V2Tutorial.MissionTickerItemClientMission : Mission.Instance.GetTickerItemMission();
		if (mission != null) {
			label.text = mission.Title;
		}
		gameObject.SetActive (mission != null && Loader.Instance.CurrentScene == Loader.Instance.Main);

		if (beginner != null) {
			UISprite sprite = beginner.GetComponent<UISprite> ();
			if (sprite != null) {
				// A null or unlimited mission uses the default icon; a limited one uses the
				// alternate icon.
				sprite.spriteName = mission == null || (mission.IsLimited == false) ? "main_mission_icon" : "main_mission_icon02";
			}
			beginner.SetActive(mission != null);
		}
	}
}
