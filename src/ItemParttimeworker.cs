/*
 * Obsolete subclass that adds nothing; its constructor passes the labor master record straight to
 * ItemLabor.
 */
using UnityEngine;

[System.Obsolete("\"ItemParttimeworker\" is Deprecated. use \"ItemLabor\"")]
public class ItemParttimeworker : ItemLabor
{
    /// <summary>
    /// コンストラクタ(マスタ情報から生成)
    /// </summary>
    /// <param name="item">バイトマスタの1件分の内容</param>
    public ItemParttimeworker(APIMasterspGetLaborMaster.LaborItem item)
        : base(item)
    {

    }
}
