/// <summary>
/// labor/all_labor_info 所持バイト全員の取得
/// </summary>
public class APILaborAllLaborInfo : APIBase
{
	public struct LaborItem
	{
		public string LaborId;
		public string InstanceId;
		public int Level;
		public int Service;
		public int Motenashi;
		public long Exp;
		public long BaseExp;
		public long NextExp;
		public bool IsMaxLevel;
		public bool IsEvolvable;
		public bool IsWorkable;
		public int Attribute;
		public int Status;
	}

	public static LaborItem[] LaborItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iShopId">店舗ID</param>
	public static APILaborAllLaborInfo Exec(IAPIBaseEventHandler iHandler, string iShopId)
	{
		// The shop id is the only parameter; the reply lists the workers the user owns.
		return Create<APILaborAllLaborInfo>(iHandler, CreateParams("shop_id", iShopId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/all_labor_info.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Each worker takes 13 values: two strings, three ints, three longs, three bools and two
		// ints; 4 workers take 1 + 52 values.
		int lCount = GetIntParam();
		LaborItems = new LaborItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			LaborItem lLabor = new LaborItem();
			lLabor.LaborId = GetStrParam();
			lLabor.InstanceId = GetStrParam();
			lLabor.Level = GetIntParam();
			lLabor.Service = GetIntParam();
			lLabor.Motenashi = GetIntParam();
			lLabor.Exp = GetLongParam();
			lLabor.BaseExp = GetLongParam();
			lLabor.NextExp = GetLongParam();
			lLabor.IsMaxLevel = GetBoolParam();
			lLabor.IsEvolvable = GetBoolParam();
			lLabor.IsWorkable = GetBoolParam();
			lLabor.Attribute = GetIntParam();
			lLabor.Status = GetIntParam();
			// LaborItems is rebuilt on each call; each struct is built locally and copied into its
			// slot.
			LaborItems[i] = lLabor;
		}
	}
}
