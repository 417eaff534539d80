/*
 * Holds render textures and a prefab, instantiating the prefab under this object and returning
 * textures by index.
 */
using UnityEngine;

/// <summary>
/// ラーメンの描画を受け持つクラス
/// </summary>
public class RamenRenderer : MonoBehaviour
{
    public RenderTexture[] renderTexture;
    public GameObject ramenPrefab;

    /// <summary>
    /// ラーメンオブジェクトと描画用カメラの生成
    /// </summary>
    public GameObject CreateRenderCamera(Vector3 pos)
    {
        // The new object is parented here at pos with unit scale; if the cast fails, null is
        // returned as is.
        GameObject obj = GameObject.Instantiate(ramenPrefab) as GameObject;
        if (obj != null) {
            obj.transform.parent = gameObject.transform;
            obj.transform.localPosition = pos;
            obj.transform.localScale = Vector3.one;
        }

        return obj;
    }

    /// <summary>
    /// レンダーテクスチャを取得
    /// </summary>
    public RenderTexture GetRamenRenderTexture(int index)
    {
        // The index must lie within the array, or IndexOutOfRangeException is thrown.
        return renderTexture[index];
    }
}
