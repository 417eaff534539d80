/*
 * Shows the frame rate on the attached UILabel, recomputed about every half second.
 */
using UnityEngine;

public class FPSLabel : MonoBehaviour
{
    /// <summary>計測時間</summary>
    const float INTERVAL = 0.5f;
    /// <summary>最後に計測した時間</summary>
    float lastTime ;
    /// <summary>フレーム数</summary>
    int frame ;
    /// <summary>フレームレート</summary>
    float frameRate ;
    /// <summary>表示用ラベル</summary>
    UILabel label_ ;

	// Use this for initialization
    void Start()
    {
        // realtimeSinceStartup is unaffected by timeScale, so slowing or pausing time does not
        // skew the reading.
        lastTime = Time.realtimeSinceStartup;
        label_ = gameObject.GetComponent<UILabel>();
    }
    
    // Update is called once per frame
    void Update()
    {
        frame ++;
        //現在の時間
        float time = Time.realtimeSinceStartup;
        
        //最後の更新時間と時間間隔から、フレームレートを計算
        float deltaTime = time - lastTime;
        // Frames are counted until at least INTERVAL seconds pass, then averaged: 30 frames over
        // 0.5 s gives 60.
        if (INTERVAL <= deltaTime )
        {
            frameRate = (float)frame / deltaTime;
            //frameRateをスクリーン上に描画
            if( label_) {
                label_.text = frameRate.ToString();
            }
            
            lastTime = time ;
            frame = 0;
        }
    }
}
