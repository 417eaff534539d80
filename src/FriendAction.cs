/*
 * Drives the help and eat buttons shown while visiting a friend's shop. Start computes the point
 * cap from the true-friend count and server parameters and subscribes to status and help
 * notifications. OnChangeStatus shows the panel only for an accepted friend ("A") and refreshes
 * the points. A help press disables its button and sends an APIOperationActionDirect for a random
 * ramen behind the Disabler, and on success APIEventHandler applies the reward and posts Helped.
 */
using UnityEngine;

public class FriendAction : MonoBehaviour, APIBase.IAPIBaseEventHandler
{
    /// <summary>
    /// Notification name posted after each successful direct action.
    /// </summary>
    public const string Helped = "OnHelped"; // お手伝い完了

    public UIButton helpButton;
    public UIButton eatButton;
    public UILabel helpLabel;
    public UILabel eatLabel;

    public UILabel helpMaxLabel;
    public UILabel eatMaxLabel;

    public bool isFirst = false;

    private void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnChangeStatus");

        NotificationCenter.DefaultCenter.AddObserver(this, "OnHelpEnabled");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnHelpDisabled");

        MyStatus myStatus = StatusAccessor.Status.MyStatus;
        ServerStatus serverStatus = StatusAccessor.Status.ServerStatus;
        int count = myStatus.FriendList.GetTrueFriendCount();
        float mn = (float)serverStatus.GetInt("point_mul", 0);
        float dv = (float)serverStatus.GetInt("point_div", 0);
        float ini = (float)serverStatus.GetInt("point_ini", 0);

        // The cap is floor(count × point_mul / point_div + point_ini); 4 friends with 3, 2 and 5
        // give floor(6 + 5) = 11.
        int point = Mathf.FloorToInt((float)count * mn / dv + ini);

        helpMaxLabel.text = point.ToString();
        eatMaxLabel.text = point.ToString();

        // Makes the first OnChangeStatus start with help disabled; only an OnHelpEnabled
        // notification enables it again.
        isFirst = true;
        OnChangeStatus();
    }

    public void OnChangeStatus()
    {
        MyStatus myStatus = StatusAccessor.Status.MyStatus;
        FriendStatus friendStatus = StatusAccessor.Status.FriendStatus;

        if (friendStatus.Status == "A") {
            gameObject.SetActive(true);
            helpLabel.gameObject.SetActive(true);
            eatLabel.gameObject.SetActive(true);
            helpButton.gameObject.SetActive(true);
            eatButton.gameObject.SetActive(true);

            helpLabel.text = myStatus.HelpPoint.ToString();
            eatLabel.text = myStatus.EatingPoint.ToString();

            if (isFirst) {
                helpButton.isEnabled = false;
                isFirst = false;
            }

            // Eating needs at least one eating point and a ramen in the friend's slots.
            eatButton.isEnabled = myStatus.EatingPoint > 0 && 
                StatusAccessor.Status.FriendStatus.RamenSlot.HasRamen();
        } else {
            // Any other status hides the panel and all its labels and buttons.
            gameObject.SetActive(false);
            helpLabel.gameObject.SetActive(false);
            eatLabel.gameObject.SetActive(false);
            helpButton.gameObject.SetActive(false);
            eatButton.gameObject.SetActive(false);
        }
    }

    public void OnHelpEnabled()
    {
        // Enabled only while help points remain, so zero keeps it disabled.
        helpButton.isEnabled = StatusAccessor.Status.MyStatus.HelpPoint > 0;
    }

    public void OnHelpDisabled()
    {
        helpButton.isEnabled = false;
    }

    public void OnPressButton(System.Object value)
    {
        GameObject button = value as GameObject;
        if (button == helpButton.gameObject) {
            // Disabled before the request so repeated taps cannot send a second one; if DoHelp
            // finds no ramen the button stays disabled.
            helpButton.isEnabled = false;
            DoHelp();

        } else if (button == eatButton.gameObject) {
            if (StatusAccessor.Status.FriendStatus.RamenSlot.HasRamen()) {
                DialogSelectRamen.Show(null);

            } else {
                MessageDialog.ShowMessage("まだラーメンを作ってないみたいだよ");
            }
        }
    }

    private void DoHelp()
    {
        FriendStatus friend = StatusAccessor.Status.FriendStatus;
        // Without a ramen, no request is sent and the Disabler is not shown.
        SlotItemRamen ramen = friend.RamenSlot.GetRandomRamen();
        if (ramen != null) {
            Disabler.Show(true, true);
            APIOperationActionDirect.Exec(this, friend.FriendRId, 1,
                friend.ShopId, ramen.ItemId, ramen.SlotNo);
        }
    }

    /// <summary>
    /// Only a successful call updates gold and help points, following ActionType.
    /// </summary>
    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        // Hides the blocker on every result, including failure.
        Disabler.Hide();

        if (iSender is APIOperationActionDirect && iSuccess) {
            MyStatus mystatus = StatusAccessor.Status.MyStatus;
            // Only action type 1 shows the gold dialog, adds the gold and spends one help point;
            // the mission and the notification follow for any successful action.
            if (APIOperationActionDirect.ActionType == 1) {
                DialogHelp.Show(APIOperationActionDirect.GetGold);

                mystatus.Gold += APIOperationActionDirect.GetGold;
                mystatus.HelpPoint -= 1;
            }

            // ミッション：おてつだいした
            Mission.Instance.Helped();

            NotificationCenter.DefaultCenter.PostNotification(null, Helped);
        }
    }
}
