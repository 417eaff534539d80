/*
 * Shows another player's shop profile with the friend-request buttons that fit the current
 * relationship, and carries out those actions. A press either sends a request directly or opens a
 * confirmation dialog whose callback sends the accept or delete request. Each call shows the
 * Disabler, and APIEventHandler hides it, updates FriendStatus and the player's friend list,
 * adjusts the pending-request count, then refreshes FriendAction and this view. The status codes
 * used are empty or "N", "T", "A" and "R".
 */
using UnityEngine;

public class FriendInformation : MonoBehaviour, APIBase.IAPIBaseEventHandler
{
    public UILabel shopName;
    public UILabel friendName;
    public UILabel level;
    public UILabel grade;

    public FriendAction action;
    public GameObject apply;
    public GameObject cancel;
    public GameObject remove;
    public GameObject accept;
    public GameObject reject;

    public GameObject balloon;

    private void Start()
    {

    }

    public void UpdateContents()
    {
        FriendStatus friend = StatusAccessor.Status.FriendStatus;

        shopName.text = friend.ShopName;
        friendName.text = friend.FriendName;
        level.text = friend.UserLevel.ToString();
        grade.text = friend.UserGrade.ToString();

        // Each status shows its own buttons: empty or "N" shows apply, "T" cancel, "A" remove, and
        // "R" accept, reject and the balloon; any other value hides them all.
        apply.SetActive(string.IsNullOrEmpty(friend.Status) || friend.Status == "N");
        cancel.SetActive(friend.Status == "T");
        remove.SetActive(friend.Status == "A");
        accept.SetActive(friend.Status == "R");
        reject.SetActive(friend.Status == "R");

        balloon.SetActive(friend.Status == "R");
    }

    public void OnPressButton(System.Object value)
    {
        GameObject go = null;

        GameObject button = value as GameObject;
        FriendStatus friend = StatusAccessor.Status.FriendStatus;
        // Dispatches on the GameObject name, so buttons must be named exactly as the cases; an
        // unmatched name leaves go null and opens nothing.
        switch (button.name) {
            case "Apply":
                Disabler.Show(true, true);
                APIFriend2RequestFriend.Exec(this, friend.FriendRId);
                break;
            case "Cancel":
                go = DialogManager.Instance.CreateDialog("DialogDemandCancel");
                go.GetComponent<DialogDemandCancel>().SetData(friend.FriendName, friend.FriendRId, DeleteFriend);
                break;
            case "Remove":
                go = DialogManager.Instance.CreateDialog("DialogRemoveFriend");
                go.GetComponent<DialogRemoveFriend>().SetData(friend.FriendName, friend.FriendRId, DeleteFriend);
                break;
            case "Accept":
                go = DialogManager.Instance.CreateDialog("DialogDemandPermit");
                // Accept sends its request only after the dialog confirms; Cancel, Remove and
                // Reject all route to DeleteFriend.
                go.GetComponent<DialogDemandPermit>().SetData(friend.FriendName, friend.FriendRId, delegate() {
                    Disabler.Show(true, true);
                    APIFriend2AcceptFriend.Exec(this, friend.FriendRId);
                });
                break;
            case "Reject":
                go = DialogManager.Instance.CreateDialog("DialogDemandReject");
                go.GetComponent<DialogDemandReject>().SetData(friend.FriendName, friend.FriendRId, DeleteFriend);
                break;
        }

        // Dialogs are created in the switch but shown only here.
        if (go != null) {
            DialogManager.Instance.Show(null, go);
        }
    }

    public void DeleteFriend()
    {
        Disabler.Show(true, true);
        APIFriend2DeleteFriend.Exec(this, StatusAccessor.Status.FriendStatus.FriendRId);
    }

    public void APIEventHandler(APIBase iSender, bool iSuccess)
    {
        Disabler.Hide();

        // On failure the Disabler is gone, but no status or view changes.
        if (! iSuccess) { return; }

        MyStatus mystatus = StatusAccessor.Status.MyStatus;
        FriendStatus friend = StatusAccessor.Status.FriendStatus;
        // Makes sure a list entry exists so the branches below can update it; a new entry starts
        // as N.
        UserItemFriend item = mystatus.FriendList.GetFriend(friend.FriendRId);
        if (item == null) {
            item = new UserItemFriend(friend.FriendRId, friend.FriendName, UserItemFriend.RequestStatusType.N);
            mystatus.FriendList.Add(item);
        }

        if (iSender is APIFriend2RequestFriend) {
            GameObject go = DialogManager.Instance.CreateDialog("DialogDemandSent");
            go.GetComponent<DialogDemandSent>().SetData(friend.FriendName, friend.FriendRId, iSender.ResultCode);

            DialogManager.Instance.Show(null, go);

            // The new status comes from the request response, not from a fixed value.
            friend.Status = APIFriend2RequestFriend.FriendStatus;
            item.SetRequestStatus(APIFriend2RequestFriend.FriendStatus);

        } else if (iSender is APIFriend2AcceptFriend) {
            GameObject go = DialogManager.Instance.CreateDialog("DialogBecameFriend");
            go.GetComponent<DialogBecameFriend>().SetData(friend.FriendName, friend.FriendRId, iSender.ResultCode);

            DialogManager.Instance.Show(null, go);

            friend.Status = "A";
            item.SetRequestStatus("A");
            // Accepting uses up one incoming request.
            mystatus.FriendReqCount -= 1;

        } else if (iSender is APIFriend2DeleteFriend) {
            string message = string.Empty;
            // The message is chosen from the status before it is overwritten below; an unlisted
            // status shows an empty message.
            if (string.Compare(friend.Status, "A") == 0) {
                message = friend.FriendName + "さんとの\nラーともを解除したよ。";
            } else if (string.Compare(friend.Status, "T") == 0) {
                message = friend.FriendName + "さんへの\nラーとも申請を取り消したよ。";
            } else if (string.Compare(friend.Status, "R") == 0) {
                message = friend.FriendName + "さんからの\nラーとも申請を断ったよ。";
                // Rejecting also uses up one incoming request, while removing or cancelling does
                // not.
                mystatus.FriendReqCount -= 1;
            }

            friend.Status = APIFriend2DeleteFriend.FriendStatus;
            MessageDialog.ShowMessage(message, null, true, null);

            // Removes the entry, including one just created above.
            mystatus.FriendList.DeleteFriend(friend.FriendRId);
        }

        // action is optional, and the view itself is always refreshed.
        if (action != null) {
            action.OnChangeStatus();
        }
        UpdateContents();
    }
}
