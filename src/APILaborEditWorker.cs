/// <summary>
/// labor/edit_worker 勤務枠(酒場、おもてなし、タワー)のバイト設定
/// </summary>
public class APILaborEditWorker : APIBase
{
	/// <summary>
	/// One filled slot: the worker's LaborId and the InstanceId of the owned worker.
	/// </summary>
	public struct Instance
	{
		public string LaborId;
		public string InstanceId;
	}

	// 設定後の勤務バイト、枠順
	public static Instance[] Instances { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iShopId">店舗ID</param>
	/// <param name="iInstanceIds">勤務させるバイトのインスタンスID(カンマ区切り、枠順)</param>
	/// <param name="iDeckNo">0: 酒場、1: おもてなし、2: タワー</param>
	public static APILaborEditWorker Exec(IAPIBaseEventHandler iHandler, string iShopId, string iInstanceIds, string iDeckNo)
	{
		// iInstanceIds is one comma-separated string already in slot order, and iDeckNo goes as a
		// string, e.g. "2" for the tower.
		return Create<APILaborEditWorker>(iHandler, CreateParams("shop_id", iShopId, "instance_ids", iInstanceIds, "deck_no", iDeckNo));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/edit_worker.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The reply lists the slots after the change; Instances is replaced, and a count of 0
		// gives an empty array.
		int lCount = GetIntParam();
		Instances = new Instance[lCount];
		for (int i = 0; i < lCount; i++)
		{
			Instance lInstance = new Instance();
			lInstance.LaborId = GetStrParam();
			lInstance.InstanceId = GetStrParam();
			Instances[i] = lInstance;
		}
	}
}
