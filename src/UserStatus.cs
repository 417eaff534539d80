using System.Collections.Generic;

/// <summary>
/// A user as the client keeps it: id, level, class, shop, ramen and soup slots, staff decks and
/// the avatar. MyStatus is the logged-in user.
/// </summary>
public class UserStatus
{
	// アバターの部位(パーツ番号)。AvatarParts はこの順
	private static readonly string[] AVATAR_PARTS = { "10", "11", "12", "13", "14", "15", "16", "17", "80", "90" };

	protected long level_;
	private Dictionary<string, string> avatarParts_ = new Dictionary<string, string>();

	public UserStatus()
	{
		ShopStatus = new ShopStatus();
		RamenSlot = new RamenSlot();
		SoupSlot = new SoupSlot();
		LaborWorkSlot = new LaborWorkSlot();
		SpLaborWorkSlot = new LaborWorkSlot();
		SpLaborWorkSlot.isSpDeck = true;
		TowerLaborWorkSlot = new LaborWorkSlot();
		TowerLaborWorkSlot.isTowerDeck = true;
	}

	// ユーザーID
	public string RID { get; set; }

	public virtual long Level
	{
		get { return level_; }
		set { level_ = value; }
	}

	// 期
	public int ClassOfYear { get; set; }

	public ShopStatus ShopStatus { get; private set; }

	public RamenSlot RamenSlot { get; private set; }

	public SoupSlot SoupSlot { get; private set; }

	// 出勤、おもてなし、五重塔のバイト
	public LaborWorkSlot LaborWorkSlot { get; private set; }
	public LaborWorkSlot SpLaborWorkSlot { get; private set; }
	public LaborWorkSlot TowerLaborWorkSlot { get; private set; }

	/// <summary>
	/// The part URLs of the avatar in part order (10, 11, 12, 13, 14, 15, 16, 17, 80, 90), a new
	/// list on each call.
	/// </summary>
	public List<string> AvatarParts
	{
		get {
			List<string> parts = new List<string>();
			foreach (string part in AVATAR_PARTS) {
				parts.Add(GetAvatarParts(part));
			}
			return parts;
		}
	}

	/// <summary>
	/// The URL of the avatar's part (URLs.GetAvatarURL); empty when the part is not set.
	/// </summary>
	public string GetAvatarParts(string iPart)
	{
		string url;
		if (avatarParts_.TryGetValue(iPart, out url)) {
			return url;
		}
		return string.Empty;
	}

	public void ChangeAvatarParts(string iPart, string iURL)
	{
		avatarParts_[iPart] = iURL;
	}

	/// <summary>
	/// Takes the avatar of APIAvatarUserAvatar: one item id per slot, hair (parts 10, 11, 12),
	/// brow, eye, nose, mouth, make-up, upper and lower body.
	/// </summary>
	public void SetUpAvatar()
	{
		string[] av = APIAvatarUserAvatar.AvatarData;
		ChangeAvatarParts("10", URLs.GetAvatarPath(av, 0, string.Empty));
		ChangeAvatarParts("11", URLs.GetAvatarPath(av, 0, "11"));
		ChangeAvatarParts("12", URLs.GetAvatarPath(av, 0, "12"));
		ChangeAvatarParts("13", URLs.GetAvatarPath(av, 1, string.Empty));
		ChangeAvatarParts("14", URLs.GetAvatarPath(av, 2, string.Empty));
		ChangeAvatarParts("15", URLs.GetAvatarPath(av, 3, string.Empty));
		ChangeAvatarParts("16", URLs.GetAvatarPath(av, 4, string.Empty));
		ChangeAvatarParts("17", URLs.GetAvatarPath(av, 5, string.Empty));
		ChangeAvatarParts("80", URLs.GetAvatarPath(av, 6, string.Empty));
		ChangeAvatarParts("90", URLs.GetAvatarPath(av, 7, string.Empty));
	}
}
