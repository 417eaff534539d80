/*
 * Animation helper for the topping scene. It stops its legacy Animation on start, makes the first
 * child's UISprite fully visible or hidden when that sprite exists, and forwards bubble creation
 * to the SynthTopping main object.
 */
using UnityEngine;

public class SynthToppingAnime : MonoBehaviour
{
    public SynthTopping main;
    
    void Start ()
    {
        animation.Stop ();
    }
    
    public void AlphaOn()
    {
        UISprite sprite = transform.GetChild (0).GetComponent<UISprite>();
        if( sprite != null)
        {
        transform.GetChild (0).GetComponent<UISprite>().alpha = 1;
        }
    }
    
    public void AlphaOff()
    {
        UISprite sprite = transform.GetChild (0).GetComponent<UISprite>();
        if( sprite != null)
        {
        transform.GetChild (0).GetComponent<UISprite>().alpha = 0;
        }
    }
    
    public void CreateBabble()
    {
        main.CreateBabble();
    }
    
    public void AnimeStop()
    {
        animation.Stop ();
    }
}
