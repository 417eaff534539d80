/// <summary>
/// labor/worker_info 酒場で勤務中のバイト取得
/// </summary>
public class APILaborWorkerInfo : APIBase
{
	/// <summary>
	/// One working labor, holding two ID strings and then five int stats, in the order process
	/// reads them.
	/// </summary>
	public struct LaborItem
	{
		public string LaborId;
		public string InstanceId;
		public int Level;
		public int Service;
		public int Motenashi;
		public int Guts;
		public int Delivery;
	}

	/// <summary>
	/// Static, so the next response replaces it for every caller, and it is null before the first
	/// response.
	/// </summary>
	public static LaborItem[] LaborItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	public static APILaborWorkerInfo Exec(IAPIBaseEventHandler iHandler, string shop_id)
	{
		return Create<APILaborWorkerInfo>(iHandler, CreateParams("shop_id", shop_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/worker_info.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Each worker is two strings followed by five ints. Unlike APILaborWorkerInfoAll, no skill
		// count follows each worker, so the two response layouts cannot be read with each other's
		// parser.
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
			lLabor.Guts = GetIntParam();
			lLabor.Delivery = GetIntParam();
			LaborItems[i] = lLabor;
		}
	}
}
