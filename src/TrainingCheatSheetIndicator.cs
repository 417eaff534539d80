/*
 * A loading indicator reached through a static instance. The first instance hides itself in Awake,
 * and the cheat sheet toggles it through SetActive.
 */
using UnityEngine;

public class TrainingCheatSheetIndicator : MonoBehaviour
{

    private static TrainingCheatSheetIndicator instance;

    public static TrainingCheatSheetIndicator Instance
    {
        get
        {
            return instance;
        }
    }

	void Awake ()
	{
	    if (instance == null)
	    {
            instance = this;
            gameObject.SetActive(false);
	    }
	}

    public void SetActive(bool active)
    {
        gameObject.SetActive (active);
    }
}
