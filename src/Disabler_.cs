/*
 * Switches its own object off once it has stayed active for more than SHOW_COUNTER frames; Init
 * restarts the count.
 */
using UnityEngine;

public class Disabler_ : MonoBehaviour
{
	private const int SHOW_COUNTER=5;
	public int timer;
    void Start (){
        timer=0;
    }
    void Update (){
        if(gameObject.activeSelf){
            ++timer;
            // With a limit of 5 and the timer starting at 0, the sixth Update after Init turns the
            // object off.
            if(timer>SHOW_COUNTER){
                gameObject.SetActive(false);
            }
        }
    }
    public void Init (){
        timer=0;
    }
}
