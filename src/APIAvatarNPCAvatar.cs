/// <summary>
/// avatar/npc_avatar 来店するお客さんのアバター取得
/// </summary>
public class APIAvatarNPCAvatar : APIBase
{
	/// <summary>
	/// Weight is the customer's share in the random pick.
	/// </summary>
	public struct AvatarItem
	{
		public string ItemId;
		public int Weight;
	}

	public static AvatarItem[] AvatarItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	public static APIAvatarNPCAvatar Exec(IAPIBaseEventHandler iHandler, string shop_id)
	{
		return Create<APIAvatarNPCAvatar>(iHandler, CreateParams("shop_id", shop_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/avatar/npc_avatar.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		int lCount = GetIntParam();
		AvatarItems = new AvatarItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			AvatarItem lItem = new AvatarItem();
			lItem.ItemId = GetStrParam();
			lItem.Weight = GetIntParam();
			AvatarItems[i] = lItem;
		}
	}
}
