/// <summary>
/// mastersp/get_voice_master ボイスマスター取得
/// </summary>
public class APIMasterspGetVoiceMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct VoiceItem
	{
		public string PlaceId;
		public string VoiceId;
		public string ConditionId;
	}
	/// <summary>
	/// Only a count and the array are kept; unlike the other masters here, there is no hash
	/// property.
	/// </summary>
	public static int ListSize { get; private set; }
	public static APIMasterspGetVoiceMaster.VoiceItem[] VoiceItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetVoiceMaster() : base()
	{
	}

	public static APIMasterspGetVoiceMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		// Takes only the handler; no request parameters are given.
		return Create<APIMasterspGetVoiceMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_voice_master.api");
	}

	/// <summary>
	/// NeedEncoded
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// process
	/// </summary>
	protected override void process()
	{
		// result
		ListSize = GetIntParam();
		// A zero count leaves an empty array.
		VoiceItems = new APIMasterspGetVoiceMaster.VoiceItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			VoiceItem temp = new VoiceItem();
			// Each record is three strings: PlaceId, VoiceId and ConditionId, in that order.
			temp.PlaceId = GetStrParam();
			temp.VoiceId = GetStrParam();
			temp.ConditionId = GetStrParam();
			// After the last record, nothing further is read from the reply.
			VoiceItems[i] = temp;
		}
	}
}
