/*
 * Fades a white UISprite in to full, calls main.AnimetionEnd, waits 0.5 s, then fades it out;
 * FadeStart begins the sequence. Each fade moves alpha by 0.05 per frame, so a full fade takes
 * about 20 frames.
 */
using UnityEngine;
using System.Collections;

public class SynthWhiteWall : MonoBehaviour
{
    
    public SynthTopping main;
    
    bool fadeIn;
    
    bool fadeOut;
    
    UISprite sprite;
    
    void Start ()
    {
        sprite = transform.GetComponent<UISprite> ();
    }
    
    void Update ()
    {
        
        if(fadeIn) {
            sprite.alpha += 0.05f;
            if(sprite.alpha >= 1.0f) {
                fadeIn = false;
                // The coroutine is started by name, so renaming FadeWait stops the fade-out from
                // starting.
                StartCoroutine ("FadeWait");
                main.AnimetionEnd();
            }
        }
        
        if(fadeOut) {
            sprite.alpha -= 0.05f;
            if(sprite.alpha <= 0.0f) {
                fadeOut = false;
            }
        }
    }
    
    public void FadeStart()
    {
        fadeIn = true;
    }
    
    IEnumerator FadeWait()
    {
        yield return new WaitForSeconds(0.5f);
        fadeOut = true;
    }
}
