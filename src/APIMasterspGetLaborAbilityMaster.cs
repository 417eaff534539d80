/*
 * Fetches the labor ability master and keeps the decoded result in static properties that every
 * caller shares. Exec passes the handler to Create, GetUrl names the endpoint, and process reads
 * the reply as a count, then that many Ability records of one string and thirteen ints each, then
 * a hash string. Each reply that process decodes replaces the previous array and hash.
 */
using System;

/// <summary>
/// mastersp/get_labor_ability_master 労働力マスター(個別)取得
/// </summary>
public class APIMasterspGetLaborAbilityMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct Ability
	{
		public string LaborId;
		public int MaxLevel;
		public int Attribute;
		public int GrowingType;
		public int LevelId;
		public int ExpGain;
		public int Service;
		public int MaxService;
		public int Guts;
		public int MaxGuts;
		public int Motenashi;
		public int MaxMotanashi;
		public int Delivery;
		public int MaxDelivery;
	}
	public static int AbilityNum { get; private set; }
	public static string LaborAbilityHash { get; private set; }
	public static APIMasterspGetLaborAbilityMaster.Ability[] Abilitys { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetLaborAbilityMaster() : base()
	{
	}

	public static APIMasterspGetLaborAbilityMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetLaborAbilityMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_labor_ability_master.api");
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
		AbilityNum = GetIntParam();
		// A count of zero gives an empty array and skips the loop; a negative count makes this
		// allocation throw OverflowException.
		Abilitys = new Ability[AbilityNum];
		for (int i = 0; i < AbilityNum; i++)
		{
			Ability temp = new Ability();
			// The reads are positional, so this order must match the reply exactly; one skipped or
			// extra read shifts every later field.
			temp.LaborId = GetStrParam();
			temp.MaxLevel = GetIntParam();
			temp.Attribute = GetIntParam();
			temp.GrowingType = GetIntParam();
			temp.LevelId = GetIntParam();
			temp.ExpGain = GetIntParam();
			temp.Service = GetIntParam();
			temp.MaxService = GetIntParam();
			temp.Guts = GetIntParam();
			temp.MaxGuts = GetIntParam();
			temp.Motenashi = GetIntParam();
			temp.MaxMotanashi = GetIntParam();
			temp.Delivery = GetIntParam();
			temp.MaxDelivery = GetIntParam();
			Abilitys[i] = temp;
		}
		// Read after the last record, so this lands on the hash only when AbilityNum matched the
		// number of records sent.
		LaborAbilityHash = GetStrParam();
	}
}
