using UnityEngine;

/// <summary>
/// イメージデータを保持するMapObjectのインターフェース
/// </summary>
public interface IMapObject
{
	/// <summary>画像データが準備されているか</summary>
	bool IsReady { get; }
	/// <summary>画像データ</summary>
	Sprite Sprite { get; }
	/// <summary>重要度</summary>
	float Priority { get; }
}
