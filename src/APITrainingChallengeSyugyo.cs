using System;

/// <summary>
/// Sends a seq_id and pref_id pair to the challenge_syugyo training endpoint, and process reads
/// nothing from the reply, so no result is stored.
/// </summary>
public class APITrainingChallengeSyugyo : APIBase
{
    /// <summary>
    /// APIの実行
    /// </summary>
    /// <param name="iHandler">イベントハンドル</param>
    /// <param name="seq_id">SEC_ID（32文字）</param>
    /// <param name="pref_id">PREF_ID（32文字）</param>
    public static APITrainingChallengeSyugyo Exec(IAPIBaseEventHandler iHandler, String seq_id, String pref_id)
    {
        // CreateParams is given alternating keys and values, so seq_id and pref_id are paired with
        // the caller's two strings in that order.
        return Create<APITrainingChallengeSyugyo>(iHandler, CreateParams("seq_id", seq_id, "pref_id", pref_id));
    }

    /// <summary>APIのエンドポイント</summary>
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/training/challenge_syugyo.api");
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
