/// <summary>
/// labor/evolution_branch バイトの進化先と必要素材の取得
/// </summary>
public class APILaborEvolutionBranch : APIBase
{
	/// <summary>
	/// LaborNum set against RequiredNum shows whether enough material workers are owned, e.g. 1
	/// owned of 3 required is short by 2.
	/// </summary>
	public struct Material
	{
		public string LaborId;
		public int RequiredNum;
		// 所持数
		public int LaborNum;
	}

	public struct Branch
	{
		public string EvolutionId;
		public string EvolvedLaborId;
		public int Cost;
		/// <summary>
		/// MaterialNum equals Materials.Length, since process sizes the array from it.
		/// </summary>
		public int MaterialNum;
		public Material[] Materials;
	}

	/// <summary>
	/// BranchNum and Branchs are static and overwritten together on each call.
	/// </summary>
	public static int BranchNum { get; private set; }
	public static Branch[] Branchs { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iInstanceId">進化させるバイトのインスタンスID</param>
	public static APILaborEvolutionBranch Exec(IAPIBaseEventHandler iHandler, string iInstanceId)
	{
		return Create<APILaborEvolutionBranch>(iHandler, CreateParams("instance_id", iInstanceId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/evolution_branch.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// A branch count; each branch ends with a material count and its materials.
	/// </summary>
	protected override void process()
	{
		BranchNum = GetIntParam();
		Branchs = new Branch[BranchNum];
		for (int i = 0; i < BranchNum; i++)
		{
			Branch lBranch = new Branch();
			lBranch.EvolutionId = GetStrParam();
			lBranch.EvolvedLaborId = GetStrParam();
			lBranch.Cost = GetIntParam();
			lBranch.MaterialNum = GetIntParam();
			lBranch.Materials = new Material[lBranch.MaterialNum];
			// A branch reads 2 strings and 2 ints, then 3 values per material: with MaterialNum 2,
			// that is 4 + 6 = 10 values.
			for (int j = 0; j < lBranch.MaterialNum; j++)
			{
				Material lMaterial = new Material();
				lMaterial.LaborId = GetStrParam();
				lMaterial.RequiredNum = GetIntParam();
				lMaterial.LaborNum = GetIntParam();
				lBranch.Materials[j] = lMaterial;
			}
			// The branch is stored after its materials are read; Materials is an array reference,
			// so the stored copy holds the same material list.
			Branchs[i] = lBranch;
		}
	}
}
