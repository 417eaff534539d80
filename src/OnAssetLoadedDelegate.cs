using System;
using UnityEngine;



/// <summary>
/// アセットロードデリゲート
/// </summary>
/// <param name="success">アセットの読み込みの成否</param>
/// <param name="obj">読み込んだアセットオブジェクト、失敗時はnullで呼ばれる</param>
public delegate void OnAssetLoadedDelegate(bool success, UnityEngine.Object obj);
