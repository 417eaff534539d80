using System;

/// <summary>
/// Sends a list of IDs to the check_cleared_syugyo_list training endpoint as a single comma-joined
/// id parameter, and process reads nothing from the reply.
/// </summary>
public class APITrainingCheckClearedSyugyoList : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    /// <param name="id">ID一覧（「,」区切りで送信）</param>
    public static APITrainingCheckClearedSyugyoList Exec(IAPIBaseEventHandler iHandler, String[] id)
    {
        // The array is joined into one value before it is keyed, so an array of "a" and "b" is
        // sent as the id value "a,b".
        return Create<APITrainingCheckClearedSyugyoList>(iHandler, CreateParams("id", CreateMultiValueParams(id, ",")));
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/training/check_cleared_syugyo_list.api");
    }

    /// <summary>暗号化の必要性</summary>
    protected override bool NeedEncoded()
    {
        return false;
    }

    /// <summary>
    /// 受信データのパース
    /// </summary>
    protected override void process()
    {
    }
}
