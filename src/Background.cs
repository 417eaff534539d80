/*
 * Forwards press and release events to the assigned Map, and does nothing when none is set.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public Map map;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnPress(bool isPress)
    {
        // 送信！
        if (map != null) {
            map.OnPress(isPress);
        }
    }
}
