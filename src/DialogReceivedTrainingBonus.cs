using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the bonus items that came with one clear of APITrainingGetClearedSyugyoList, two to a
/// row. iKind picks the list of the run at iIndex: 0 the bonus of its cleared training iSubIndex,
/// 1 prefecture clear, 2 prefecture complete, 3 area clear, 4 area complete, 5 run clear, 6 run
/// complete. With no bonus nothing is shown.
/// </summary>
public class DialogReceivedTrainingBonus : BaseDialog
{
	public GameObject attachItems;

	public static void Show(int iKind, int iIndex, int iSubIndex)
	{
		APITrainingGetClearedSyugyoList.SyugyoItem item = APITrainingGetClearedSyugyoList.SyugyoItems[iIndex];
		List<Bonus> bonuses = new List<Bonus>();
		switch (iKind)
		{
			case 0:
				foreach (APITrainingGetClearedSyugyoList.TBonus b in item.ClearTItems[iSubIndex].TBonuss)
					bonuses.Add(new Bonus(b.TBonusTypeId, b.TBonusItemId, b.TBonusItemNum));
				break;
			case 1:
				foreach (APITrainingGetClearedSyugyoList.NomBonus b in item.NomBonuss)
					bonuses.Add(new Bonus(b.NomBonusTypeId, b.NomBonusItemId, b.NomBonusItemNum));
				break;
			case 2:
				foreach (APITrainingGetClearedSyugyoList.CmpBonus b in item.CmpBonuss)
					bonuses.Add(new Bonus(b.CmpBonusTypeId, b.CmpBonusItemId, b.CmpBonusItemNum));
				break;
			case 3:
				foreach (APITrainingGetClearedSyugyoList.AreaBonus b in item.AreaBonuss)
					bonuses.Add(new Bonus(b.AreaBonusTypeId, b.AreaBonusItemId, b.AreaBonusItemNum));
				break;
			case 4:
				foreach (APITrainingGetClearedSyugyoList.AreaCmpBonus b in item.AreaCmpBonuss)
					bonuses.Add(new Bonus(b.AreaCmpBonusTypeId, b.AreaCmpBonusItemId, b.AreaCmpBonusItemNum));
				break;
			case 5:
				foreach (APITrainingGetClearedSyugyoList.SeqBonus b in item.SeqBonuss)
					bonuses.Add(new Bonus(b.SeqBonusTypeId, b.SeqBonusItemId, b.SeqBonusItemNum));
				break;
			case 6:
				foreach (APITrainingGetClearedSyugyoList.SeqCmpBonus b in item.SeqCmpBonuss)
					bonuses.Add(new Bonus(b.SeqCmpBonusTypeId, b.SeqCmpBonusItemId, b.SeqCmpBonusItemNum));
				break;
		}
		if (bonuses.Count == 0)
		{
			return;
		}

		// A failed load returns null and no dialog is shown.
		GameObject dlg = Instantiater.Create("DialogReceivedTrainingBonus");
		if (dlg != null)
		{
			dlg.GetComponent<DialogReceivedTrainingBonus>().initializeDialog(bonuses);
			DialogManager.Instance.Show(null, dlg);
		}
	}

	private void initializeDialog(List<Bonus> iBonuses)
	{
		for (int i = 0; i < iBonuses.Count; i++)
		{
			// Left column at -150, right at 150, each row 240 lower.
			float x = (i % 2 == 0) ? -150f : 150f;
			float y = (i / 2) * -240f;
			ViewItemGachaItemN.Show(attachItems, x, y, iBonuses[i].TypeId, iBonuses[i].ItemId, iBonuses[i].Num, false);
		}
	}

	private void OnClickCloseButton()
	{
		DialogManager.Instance.Hide(this);
	}

	private struct Bonus
	{
		public string TypeId;
		public string ItemId;
		public int Num;

		public Bonus(string iTypeId, string iItemId, int iNum)
		{
			TypeId = iTypeId;
			ItemId = iItemId;
			Num = iNum;
		}
	}
}
