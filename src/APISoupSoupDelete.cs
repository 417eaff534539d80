using UnityEngine;

// =============================================
// SoupSoupDelete
// =============================================
public class APISoupSoupDelete : APIBase
{
	// =============================================

	public APISoupSoupDelete()
	{
	}

	/// <summary>
	/// API実行: discards the soup in a soup slot
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APISoupSoupDelete Exec(IAPIBaseEventHandler iHandler, string shop_id, int slot_no)
	{
		return Create<APISoupSoupDelete>(iHandler, CreateParams(new string[]{ "shop_id", shop_id, "slot_no", slot_no.ToString() }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/soup/soup_delete.api");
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
