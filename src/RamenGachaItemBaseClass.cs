using UnityEngine;

public class RamenGachaItemBaseClass : MonoBehaviour {

	/// <summary>
	/// Layout cursor and item height in local y, kept negative as it moves downward.
	/// </summary>
	public float posBufferY;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public virtual void reLayout(){

	}
}
