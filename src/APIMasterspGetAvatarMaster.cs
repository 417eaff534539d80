/// <summary>
/// mastersp/get_avatar_master アバターマスター取得
/// </summary>
public class APIMasterspGetAvatarMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct AvatarItem
	{
		public string ItemId;
		public string TypeId;
		public string CategoryId;
		public string ItemName;
		public string Description;
		public int Rarity;
		public int PriceType;
		public int GoldPrice;
		public int CoinPrice;
		public int Level;
		public int PresentLevel;
		public bool PresentFlag;
		public long PublishDate;
	}

	/// <summary>
	/// This equals the length of AvatarItems after each parse, because the array is sized from it.
	/// </summary>
	public static int ListSize { get; private set; }
	public static string AvatarHash { get; private set; }
	public static APIMasterspGetAvatarMaster.AvatarItem[] AvatarItems { get; private set; }

	/// <summary>
	/// The request has no parameters, and the whole avatar master comes back in one response.
	/// </summary>
	public static APIMasterspGetAvatarMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetAvatarMaster>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_avatar_master.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// A count, the items, then the hash, as in the other masters.
	/// </summary>
	protected override void process()
	{
		// Each item is thirteen values: five strings, six ints, a bool and a long, in the order of
		// the struct's fields.
		ListSize = GetIntParam();
		AvatarItems = new APIMasterspGetAvatarMaster.AvatarItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			AvatarItem temp = new AvatarItem();
			temp.ItemId = GetStrParam();
			temp.TypeId = GetStrParam();
			temp.CategoryId = GetStrParam();
			temp.ItemName = GetStrParam();
			temp.Description = GetStrParam();
			temp.Rarity = GetIntParam();
			temp.PriceType = GetIntParam();
			temp.GoldPrice = GetIntParam();
			temp.CoinPrice = GetIntParam();
			temp.Level = GetIntParam();
			temp.PresentLevel = GetIntParam();
			temp.PresentFlag = GetBoolParam();
			temp.PublishDate = GetLongParam();
			AvatarItems[i] = temp;
		}
		// The hash comes after the last item, so it can only be read once the whole list has been
		// consumed. With a count of zero it is the second value in the response.
		AvatarHash = GetStrParam();
	}
}
