using UnityEngine;

/// <summary>
/// 獲得したアイテムの表示パネル（サムネイル・名前・個数・カテゴリアイコン）
/// </summary>
public class ItemGetPanel : BasicItemUtils
{
	/// <summary>
	/// アイテムを表示する
	/// </summary>
	/// <param name="iCategoryId">カテゴリID</param>
	/// <param name="iItemId">アイテムID</param>
	/// <param name="iCount">獲得数</param>
	/// <param name="iIsNew">新着アイコンを出すか</param>
	/// <param name="iIsOldStyle">旧表示</param>
	/// <param name="iIsBlack">受け取り済みとして暗く表示するか</param>
	public void SetItemEx(string iCategoryId, string iItemId, int iCount, bool iIsNew = false, bool iIsOldStyle = false, bool iIsBlack = false)
	{
		// Set before SetItem, because the darkening happens when the thumbnail has loaded.
		isBlack = iIsBlack;
		SetItem(iCategoryId, iItemId, iIsOldStyle, iCount);
		CategoryIcon.SetIconActive(gameObject, iCategoryId, iItemId, iIsNew);
	}
}
