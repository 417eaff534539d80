/*
 * Scrolls the first shop event's text right to left across the screen in a loop. It shows the
 * ticker only in the Main scene, and only when no ticker mission is returned.
 */
using UnityEngine;

public class InfomationTicker : MonoBehaviour
{
    public UILabel mLabel;
    public bool isAnimation = false;
    /// <summary>
    /// Converts pixels to units in which the screen height is 1280.
    /// </summary>
    private float screenRatio = 1280.0f / Screen.height;

    // Update is called once per frame
    void Update()
    {
        if (isAnimation) {
            // Moves 2 units left per frame, so the speed depends on the frame rate.
            mLabel.gameObject.transform.localPosition = new Vector3(mLabel.gameObject.transform.localPosition.x - 2,
                mLabel.gameObject.transform.localPosition.y, mLabel.gameObject.transform.localPosition.z);
            // Wraps once the label has passed the left edge by its x scale times its character
            // count; on a 720×1280 screen with scale 24 and 10 characters, it resets to 360 when x
            // drops below −600.
            if (mLabel.gameObject.transform.localPosition.x < -(Screen.width * 0.5f * screenRatio) - mLabel.gameObject.transform.localScale.x * mLabel.text.Length) {
                mLabel.gameObject.transform.localPosition = new Vector3(Screen.width * 0.5f * screenRatio,
                    mLabel.gameObject.transform.localPosition.y, mLabel.gameObject.transform.localPosition.z);
            }
        }
    }

    public void Initilalize(string bodyStr)
    {
        mLabel.text = bodyStr;
    }

    public void UpdateLabel()
    {
        // Deactivating only stops Update; the label text below is still refreshed.
        gameObject.SetActive(Mission.Instance.GetTickerItemMission() == null && Loader.Instance.CurrentScene == Loader.Instance.Main);
        APIInformationInformationShow.InformationItem[] info = StatusAccessor.Status.Information.ShopEvents;
        // Only a changed first event body restarts the scroll; the same text keeps its position.
        // With no event left, the label is emptied and stops.
        if (info != null && info.Length > 0 && mLabel.text.CompareTo(info[0].Body) != 0) {
            mLabel.text = info[0].Body;
            mLabel.gameObject.transform.localPosition = new Vector3(Screen.width * 0.5f * screenRatio, mLabel.gameObject.transform.localPosition.y, mLabel.gameObject.transform.localPosition.z);
            isAnimation = true;
        } else if (info != null && info.Length == 0) {
            mLabel.text = string.Empty;
            isAnimation = false;
        }
    }
}
