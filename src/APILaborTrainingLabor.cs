/// <summary>
/// labor/training_labor バイトの強化(素材バイトを消費)
/// </summary>
public class APILaborTrainingLabor : APIBase
{
	// 強化後の所持キンカ
	public static long Gold { get; private set; }
	/// <summary>
	/// IsLevelUp is read right after Gold. The three BL values come before AfterLevel and the three
	/// AL values after it.
	/// </summary>
	public static bool IsLevelUp { get; private set; }
	public static int BeforeLevel { get; private set; }
	public static int BLService { get; private set; }
	public static int BLMotenashi { get; private set; }
	public static int AfterLevel { get; private set; }
	public static int ALService { get; private set; }
	public static int ALMotenashi { get; private set; }
	// 強化後レベル内の経験値と、そのレベルの必要経験値
	public static long BaseExp { get; private set; }
	/// <summary>
	/// With BaseExp, this gives the progress bar. For example, BaseExp 30 and NextExp 120 means 30
	/// of the 120 points for the new level are held.
	/// </summary>
	public static long NextExp { get; private set; }
	public static bool IsMaxLevel { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iInstanceId">強化するバイトのインスタンスID</param>
	/// <param name="iMaterialIds">素材バイトのインスタンスID</param>
	public static APILaborTrainingLabor Exec(IAPIBaseEventHandler iHandler, string iInstanceId, string[] iMaterialIds)
	{
		// The material instance IDs go into the single material_ids value, with "," given as the
		// separator.
		return Create<APILaborTrainingLabor>(iHandler, CreateParams("instance_id", iInstanceId, "material_ids", CreateMultiValueParams(iMaterialIds, ",")));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/training_labor.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Eleven values are read in this fixed order: a long, a bool, six ints, two longs and a
		// bool. Each Get call takes the next value, so the order must match the response exactly.
		Gold = GetLongParam();
		IsLevelUp = GetBoolParam();
		BeforeLevel = GetIntParam();
		BLService = GetIntParam();
		BLMotenashi = GetIntParam();
		AfterLevel = GetIntParam();
		ALService = GetIntParam();
		ALMotenashi = GetIntParam();
		BaseExp = GetLongParam();
		NextExp = GetLongParam();
		IsMaxLevel = GetBoolParam();
	}
}
