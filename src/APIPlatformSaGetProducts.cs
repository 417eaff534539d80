/// <summary>
/// ラーコインの商品一覧。The request is made by the platform's own class (APIPlatformSaAndroidGetProducts);
/// RacoinTM is what the player has spent this month, in yen, for the cap by age (DialogRacoinLimit).
/// </summary>
public class APIPlatformSaGetProducts : APIBase
{
	public struct Product
	{
		// ラーコインパターン
		public int PatternId;
		// ストアの SKU
		public string ProductId;
		public string ProductName;
		// 価格（円）
		public int Price;
		public string OptText;
		// 0 ならレベル上限なし
		public int MinLevel;
		public int MaxLevel;
		// 0 なら購入回数の上限なし
		public int MaxCount;
		public int CurCount;
		public long BeginDate;
		public long EndDate;
		public int OrderNum;
	}

	public static int MaxPatternId { get; private set; }
	public static int RacoinTM { get; private set; }
	public static bool IsOffer { get; private set; }
	public static int ProductNum { get; private set; }
	public static Product[] Products { get; private set; }

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		MaxPatternId = GetIntParam();
		RacoinTM = GetIntParam();
		IsOffer = GetBoolParam();
		ProductNum = GetIntParam();
		Products = new Product[ProductNum];
		for (int i = 0; i < ProductNum; i++)
		{
			Product lProduct = new Product();
			lProduct.PatternId = GetIntParam();
			lProduct.ProductId = GetStrParam();
			lProduct.ProductName = GetStrParam();
			lProduct.Price = GetIntParam();
			lProduct.OptText = GetStrParam();
			lProduct.MinLevel = GetIntParam();
			lProduct.MaxLevel = GetIntParam();
			lProduct.MaxCount = GetIntParam();
			lProduct.CurCount = GetIntParam();
			lProduct.BeginDate = GetLongParam();
			lProduct.EndDate = GetLongParam();
			lProduct.OrderNum = GetIntParam();
			Products[i] = lProduct;
		}
	}
}
