/*
 * Animates child UISprites that repeatedly grow and reset, stepping by frame count rather than
 * time. Every fourth frame the scale rises by 0.2; once past 1.5 it resets to 0.1 and each child's
 * depth returns to 200.
 */
using UnityEngine;

public class SynthToppingRainbow : MonoBehaviour
{
    int animeTime = 0;
    
    int loop = 0;
    
    void Start ()
    {
        for(int rCount = 0; transform.childCount > rCount ; rCount++) {
            // Depth shrinks as scale grows, so scale 1 gives 190; every child starts hidden.
            transform.GetChild (rCount).GetComponent<UISprite> ().depth = 200 - (int)(transform.localScale.x * 10);
            transform.GetChild (rCount).GetComponent<UISprite> ().alpha = 0.0f;
        }
    }
    
    void Update ()
    {
        
        animeTime += 1;
        
        if(animeTime == 4) {
            
            animeTime = 0;
            
            transform.localScale = new Vector3 (transform.localScale.x + 0.2f, transform.localScale.y + 0.2f);
            
            if(transform.localScale.x > 1.5f) {
                transform.localScale = new Vector3 (0.1f, 0.1f);
            
                transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -1f);
            
                for(int rCount = 0; transform.childCount > rCount ; rCount++) {
                    transform.GetChild (rCount).GetComponent<UISprite> ().depth = 200;
                    // loop rises once per child on each reset and stops at 7, so the alpha divisor
                    // 20 - loop * 2 falls from 20 to no lower than 6. At scale 1.5 with loop at 7,
                    // alpha is 0.25.
                    if(loop < 7) {
                        loop+=1;
                    }
                }
            }
            
            for(int rCount = 0; transform.childCount > rCount ; rCount++) {
                transform.GetChild (rCount).GetComponent<UISprite> ().depth -= 2;
                transform.GetChild (rCount).GetComponent<UISprite> ().alpha = transform.localScale.x / (20 - loop * 2);
            }
        }
    }
}
