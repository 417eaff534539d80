/// <summary>
/// Type ids (category ids) of the items as the server sends them.
/// </summary>
public class ItemType
{
	public const string TYPE_ID__SOUP_RECIPE  = "1";	// ラーメンスープレシピ
	public const string TYPE_ID__NOODLE       = "2";	// ラーメン麺
	public const string TYPE_ID__SOUP         = "3";	// ラーメンスープ
	public const string TYPE_ID__TOPPING      = "4";	// ラーメントッピング
	public const string TYPE_ID__LABOR        = "6";	// ラーメン工房労働力
	public const string TYPE_ID__AVATAR       = "7";	// ラーメンアバター
	public const string TYPE_ID__OUTSIDE_COIN = "99";	// 外部コイン (1:キンカ 2:名声pt 3:ラーコイン)
}
