/// <summary>
/// Values the server uses in its replies.
/// </summary>
public static class APIConstant
{
	/// <summary>
	/// Where a labor works, as bit flags; a labor can work in several places at once.
	/// </summary>
	public static class Labor_Status
	{
		public const int NONE          = 0;
		public const int WORK_SHOP     = 1;	// 酒場勤務中
		public const int WORK_SP_SHOP  = 2;	// ＳＰ酒場勤務中
		public const int WORK_TOWER    = 4;	// タワー勤務中
		public const int WORK_DELIVERY = 8;	// 出前勤務中
	}

	/// <summary>
	/// Delivery kinds.
	/// </summary>
	public static class DeliveryType
	{
		public const int LABOR_REVERTING = 3;	// 出前できるバイトが決められている
	}
}
