using UnityEngine;

// =============================================
// SoupSoupStart
// =============================================
public class APISoupSoupStart : APIBase
{
	// =============================================

	public APISoupSoupStart()
	{
	}

	/// <summary>
	/// API実行: starts cooking a soup recipe in a soup slot
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APISoupSoupStart Exec(IAPIBaseEventHandler iHandler, string shop_id, int slot_no, string soup_recipe_id)
	{
		return Create<APISoupSoupStart>(iHandler, CreateParams(new string[]{ "shop_id", shop_id, "slot_no", slot_no.ToString(), "soup_recipe_id", soup_recipe_id }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/soup/soup_start.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
	}
}
