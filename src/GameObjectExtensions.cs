using UnityEngine;

/// <summary>
/// GameObject の拡張メソッド
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// 再帰探索による子供の検索.
	/// </summary>
	public static GameObject FindRecursive(this GameObject iGameObject, string iName)
	{
		return SGUtils.FindRecursive(iGameObject, iName);
	}
}
