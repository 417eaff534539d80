/// <summary>
/// プレゼントの送り先候補となるフレンド１件を扱う
/// </summary>
public class UserItemFriendPresent
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UserItemFriendPresent(UserItemFriend iUserItemFriend)
    {
        // Every candidate starts unselected.
        this.UserItemFriend = iUserItemFriend;
        this.IsSelected = false;
    }

    /// <summary>
    /// 選択済みかどうか
    /// </summary>
    public bool IsSelected { get; set; }

    /// <summary>
    /// UserItemFriend
    /// </summary>
    public UserItemFriend UserItemFriend { get; set; }
}
