using UnityEngine;

// =============================================
// OperationCheckSlot
// =============================================
public class APIOperationCheckSlot : APIBase
{
	// =============================================

	public APIOperationCheckSlot()
	{
	}

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="slot_type">slot type to check, "-1" for all</param>
	public static APIOperationCheckSlot Exec(IAPIBaseEventHandler iHandler, string slot_type)
	{
		return Create<APIOperationCheckSlot>(iHandler, CreateParams(new string[]{ "slot_type", slot_type }));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/check_slot.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/* 読み出し専用フィールド */
	public static int			SlotTypeCount	{ get; private set; }
	public static SlotProp[]	SlotProps		{ get; private set; }

	/// <summary>
	/// One slot type (1 ramen, 2 soup, 3 topping): how many slots the level opened, and what the
	/// next one costs and needs.
	/// </summary>
	public struct SlotProp
	{
		public int		SlotType;
		public int		SlotDelta;
		public long		Gold;
		public int		Coin;
		public int		Level;
	}

	protected override void process()
	{
		SlotTypeCount = GetIntParam();

		SlotProps = new SlotProp[SlotTypeCount];
		for(int l_i=0; l_i<SlotTypeCount; l_i++)
		{
			SlotProp l_prop = new SlotProp();
			l_prop.SlotType = GetIntParam();
			l_prop.SlotDelta = GetIntParam();
			l_prop.Gold = GetLongParam();
			l_prop.Coin = GetIntParam();
			l_prop.Level = GetIntParam();
			SlotProps[l_i] = l_prop;
		}
	}
}
