/// <summary>
/// Sub category ids of each item type.
/// </summary>
public class ItemCategory
{
	// しょうゆ、とんこつ、みそ、しお、ぎょかい、スペシャル
	public static readonly string[] SOUPRECIPETYPES = { "1", "2", "3", "4", "5", "6" };
	// 極太、太麺、細麺
	public static readonly string[] NOODLETYPES = { "1", "2", "3" };
	// 肉、魚介、野菜、薬味、スパイス、その他
	public static readonly string[] GUZAITYPES = { "1", "2", "3", "4", "5", "6" };
	// バイトはサブ種別なし
	public static readonly string[] PARTTIMEWORKERTYPES = { "0" };
}
