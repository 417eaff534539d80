/*
 * Turns a press-and-release on an event log name into opening that user: a release within 10
 * pixels of the press point on both axes counts as a tap and pops the scene with the user id.
 * Larger moves are treated as drags and ignored.
 */
using UnityEngine;

/// <summary>
/// イベントログの名前ボタン
/// </summary>
public class EventLogButton : MonoBehaviour ,APIBase.IAPIBaseEventHandler
{
    private Vector3 mouseStart;
    private bool pressFlag;

    public string userId;

    void Start()
    {

    }

    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
    }

    void OnPress(bool b)
    {
        if (b)
        {
            mouseStart = Input.mousePosition;
        }

        if (!b)
        {
            // Both axis checks are strict, so a movement of exactly 10 pixels is not a tap.
            if (mouseStart.y - 10 < Input.mousePosition.y && mouseStart.y + 10 > Input.mousePosition.y)
            {
                if (mouseStart.x - 10 < Input.mousePosition.x && mouseStart.x + 10 > Input.mousePosition.x)
                {
                    // Empty ids and system entries have no user to open.
                    if (userId != string.Empty && userId != "__SYSTEM__")
                    {
                        Loader.Instance.PopScene(new RamenPacket("friend_muid", userId));
                    }
                }
            }
        }
    }
}
