/// <summary>
/// labor/delete_consumable_skill バイトが習得した消費スキルの削除
/// </summary>
public class APIDeleteConsumableSkill : APIBase
{
	// 削除したバイトのインスタンスID
	public static long InstanceId { get; private set; }
	// 削除したスキルのインスタンスID
	public static long CSkillInsId { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iInstanceId">バイトのインスタンスID</param>
	/// <param name="iCSkillInsId">スキルのインスタンスID</param>
	public static APIDeleteConsumableSkill Exec(IAPIBaseEventHandler iHandler, string iInstanceId, string iCSkillInsId)
	{
		return Create<APIDeleteConsumableSkill>(iHandler, CreateParams("instance_id", iInstanceId, "c_skill_ins_id", iCSkillInsId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/delete_consumable_skill.api");
	}

	/// <summary>
	/// Returns false, as every endpoint in this document does except APIDispatchMoveUser.
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The reply gives back the worker id and then the skill id, both read as longs even though
	/// Exec sends them as strings; swapping these reads would swap the two values.
	/// </summary>
	protected override void process()
	{
		InstanceId = GetLongParam();
		CSkillInsId = GetLongParam();
	}
}
