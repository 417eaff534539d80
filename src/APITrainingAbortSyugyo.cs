/// <summary>
/// Sends a parameterless request to the abort_syugyo training endpoint, and process reads nothing
/// back, so no response values are kept.
/// </summary>
public class APITrainingAbortSyugyo : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    public static APITrainingAbortSyugyo Exec(IAPIBaseEventHandler iHandler)
    {
        // No parameters are passed, so the endpoint URL alone identifies the request.
        return Create<APITrainingAbortSyugyo>(iHandler, CreateParams());
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/training/abort_syugyo.api");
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
