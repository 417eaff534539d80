/// <summary>
/// mastersp/check_upgrade マスターのハッシュ取得
/// </summary>
public class APIMasterspCheckUpgrade : APIBase
{
	/// <summary>
	/// Ten hash strings are replaced together on each response. APIMasterspGetAvatarMaster also
	/// reads its own AvatarHash, at the end of its list.
	/// </summary>
	public static string SoupHash { get; private set; }
	public static string NoodleHash { get; private set; }
	public static string ToppingHash { get; private set; }
	public static string AvatarHash { get; private set; }
	public static string LaborHash { get; private set; }
	public static string LaborSkillHash { get; private set; }
	public static string RamenNameHash { get; private set; }
	public static string ShopTemplateRightsHash { get; private set; }
	public static string LaborAbilityHash { get; private set; }
	public static string VoiceMasterHash { get; private set; }

	public static APIMasterspCheckUpgrade Exec(IAPIBaseEventHandler iHandler)
	{
		// The request has no parameters, so it is the same every time.
		return Create<APIMasterspCheckUpgrade>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/check_upgrade.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The ten strings arrive in this fixed order, soup first and voice last. A master added to
		// or moved in the response needs the same change here, or every later hash takes the wrong
		// value.
		SoupHash = GetStrParam();
		NoodleHash = GetStrParam();
		ToppingHash = GetStrParam();
		AvatarHash = GetStrParam();
		LaborHash = GetStrParam();
		LaborSkillHash = GetStrParam();
		RamenNameHash = GetStrParam();
		ShopTemplateRightsHash = GetStrParam();
		LaborAbilityHash = GetStrParam();
		VoiceMasterHash = GetStrParam();
	}
}
