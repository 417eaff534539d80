/// <summary>
/// labor/evolve_labor バイトの進化
/// </summary>
public class APILaborEvolveLabor : APIBase
{
	// 進化後のバイトID
	public static string LaborId { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iInstanceId">進化させるバイトのインスタンスID</param>
	/// <param name="iEvolutionId">進化先(APILaborEvolutionBranch.Branch.EvolutionId)</param>
	public static APILaborEvolveLabor Exec(IAPIBaseEventHandler iHandler, string iInstanceId, string iEvolutionId)
	{
		// iEvolutionId takes an EvolutionId from an APILaborEvolutionBranch reply for this worker,
		// so that call comes first.
		return Create<APILaborEvolveLabor>(iHandler, CreateParams("instance_id", iInstanceId, "evolution_id", iEvolutionId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/evolve_labor.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The reply is one string, the worker id after evolving; LaborId keeps only the latest result.
	/// </summary>
	protected override void process()
	{
		LaborId = GetStrParam();
	}
}
