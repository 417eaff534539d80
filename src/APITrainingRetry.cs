/*
 * Sends seq_id and pref_id to the retry endpoint through APIBase.Create. process reads nothing, so
 * no result values are stored.
 */
using System;

//リトライ
public class APITrainingRetry : APIBase
{
	public APITrainingRetry():base()
	{
	}

	public static APITrainingRetry Exec(APIBase.IAPIBaseEventHandler iHandler, string seq_id, string pref_id)
	{
		return APIBase.Create<APITrainingRetry>(iHandler, APIBase.CreateParams("seq_id", seq_id, "pref_id", pref_id));
	}
	
	protected override String GetUrl()
	{
		return URLs.AddHost("/ramen-game/training/retry.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
	
	protected override void process()
	{
	}
}
