/// <summary>
/// concentration/get_current_sheet 神経衰弱の現在のシート取得
/// </summary>
public class APIConcentrationGetCurrentSheet : APIBase
{
	/// <summary>
	/// One card of the sheet, in board order. OpenNo is the turn in which it was opened, 0 while it
	/// lies face down.
	/// </summary>
	public struct Card
	{
		public int OpenNo;
		public int CardIdx;
		public string CardID;
		public string TypeID;
		public string ItemID;
		public int Num;
	}

	public static int SheetNo { get; private set; }
	public static int Status { get; private set; }
	// 背景色 "R:G:B"
	public static string ResourceOpt { get; private set; }
	// めくるのに使うチケットとその枚数
	public static string TicketID { get; private set; }
	public static int TicketNum { get; private set; }
	public static int CardNum { get; private set; }
	public static Card[] Cards { get; private set; }

	public static APIConcentrationGetCurrentSheet Exec(IAPIBaseEventHandler iHandler, string iConcId)
	{
		return Create<APIConcentrationGetCurrentSheet>(iHandler, CreateParams("conc_id", iConcId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/concentration/get_current_sheet.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		SheetNo = GetIntParam();
		Status = GetIntParam();
		ResourceOpt = GetStrParam();
		TicketID = GetStrParam();
		TicketNum = GetIntParam();
		CardNum = GetIntParam();
		Cards = new Card[CardNum];
		for (int i = 0; i < CardNum; i++)
		{
			Cards[i].OpenNo = GetIntParam();
			Cards[i].CardIdx = GetIntParam();
			Cards[i].CardID = GetStrParam();
			Cards[i].TypeID = GetStrParam();
			Cards[i].ItemID = GetStrParam();
			Cards[i].Num = GetIntParam();
		}
	}
}
