/// <summary>
/// synth/synth トッピング合成。2つの素材の残り数と、できたトッピングの数が返る。
/// </summary>
public class APISynthSynth : APIBase
{
	// 素材1(左)
	public static string TypeId1 { get; private set; }
	/// <summary>
	/// Every result is static, so each synth call overwrites the previous call's values for all
	/// readers.
	/// </summary>
	public static string CategoryId1 { get; private set; }
	public static string ItemId1 { get; private set; }
	public static int Num1 { get; private set; }
	// 素材2(右)
	public static string TypeId2 { get; private set; }
	public static string CategoryId2 { get; private set; }
	public static string ItemId2 { get; private set; }
	public static int Num2 { get; private set; }
	// 合成結果
	public static string TypeId { get; private set; }
	public static string CategoryId { get; private set; }
	public static string ItemId { get; private set; }
	public static int Num { get; private set; }
	/// <summary>
	/// The two flags close the reply, after the result's four fields.
	/// </summary>
	public static bool IsFirst { get; private set; }
	public static bool IsSpecial { get; private set; }

	/// <summary>
	/// Sends the synth id and both materials, each as type, category, item and count, with the
	/// counts as decimal strings.
	/// </summary>
	public static APISynthSynth Exec(IAPIBaseEventHandler iHandler, string iSynthId,
		string iTypeId1, string iCategoryId1, string iItemId1, int iNum1,
		string iTypeId2, string iCategoryId2, string iItemId2, int iNum2)
	{
		// Names ending in 1 carry the left material, names ending in 2 the right one, matching the
		// properties they come back into.
		return Create<APISynthSynth>(iHandler, CreateParams("synth_id", iSynthId,
			"type_id1", iTypeId1, "category_id1", iCategoryId1, "item_id1", iItemId1, "num1", iNum1.ToString(),
			"type_id2", iTypeId2, "category_id2", iCategoryId2, "item_id2", iItemId2, "num2", iNum2.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/synth/synth.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The reply mirrors the request: four fields for material 1, four for material 2, four for
		// the result and then two flags; each read depends on the one before, so this order must
		// stay as it is.
		TypeId1 = GetStrParam();
		CategoryId1 = GetStrParam();
		ItemId1 = GetStrParam();
		Num1 = GetIntParam();
		TypeId2 = GetStrParam();
		CategoryId2 = GetStrParam();
		ItemId2 = GetStrParam();
		Num2 = GetIntParam();
		TypeId = GetStrParam();
		CategoryId = GetStrParam();
		ItemId = GetStrParam();
		Num = GetIntParam();
		IsFirst = GetBoolParam();
		IsSpecial = GetBoolParam();
	}
}
